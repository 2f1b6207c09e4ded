using UnityEngine;
using System;
using System.Collections;

public class Bullet : MonoBehaviour {
	
	// VARIABLES
	
	// Speed is the basic speed
	float speed;
	public float normalSpeed;
	public float randomSpeed1;
	public float randomSpeed2;
	
	// Random speed
	public bool randomSpeed;
	
	// Bombs
	public bool thisIsGasBomb; public bool thisIsFireBomb;
	
	// Whether or not impact effect have been instantiated
	public bool impactEffectInstantiated;
	
	// We instantiate the prefab, effect that is called when bombs are shot
	public GameObject gasExplosion1; public GameObject fireExplosion1;

	public GameObject player;

	// How much time has passed & how much time it has before it desappears
	public float time;
	public float destroyTime;
	
	// GUI effect for when the player gets hit
	public Texture hurtEffect;
	public float hurtDisplayTime;
	
	// Audio when we get hurt
	public AudioClip audio_hurt;
	
	// Gun audio
	public AudioClip audio_gun;
	
	// Whether or not the audio is currently playing
	public bool audioPlaying;
	
	// The two sprites
	public GameObject bulletSprite;
	public GameObject hitSprite;
	
	public bool hitSomething;
	
	// Amount of damage this will kill the player
	public int damage;
	
	// Use this for initialization
	void Start () {
		
		// Resources
		gasExplosion1 = (GameObject)Resources.Load("effects/GasExplosion_Small", typeof(GameObject));
		fireExplosion1 = (GameObject)Resources.Load("effects/FireExplosion_Small", typeof(GameObject));
		
		// Player
		player = GameObject.FindGameObjectWithTag ("Player");
		
		
		// The speed randomly changes if randomSpeed variable = true.
		// Assigns randomSpeed1 or randomSpeed2, randomly
		if (randomSpeed) {
			// The integer Range excludes the max, so act is 0 or 1 with equal odds.
			int act = UnityEngine.Random.Range (0, 2);
			if (act == 0) {
				speed = randomSpeed1;
			}
			if (act == 1) {
				speed = randomSpeed2;
			}
		}
		// Otherwise, for normal turrets, it's just normalSpeed
		if (!randomSpeed) { speed = normalSpeed;}
	}
	
	// Update is called once per frame
	void Update () {
		// EXISTENCE
		// Counts how much time passes
		time += Time.deltaTime;
		
		// Destroys itself and parent (the instantiated prefab) if time passes destroyTime
		if (time > destroyTime) {
			Destroy (transform.parent.gameObject);
			Destroy(gameObject);
		}
		
		// MOVEMENT IN FORWARD DIRECION BSED ON SPEED
		transform.Translate (Vector3.forward * speed * Time.deltaTime, Space.Self);
	}
	
	void OnTriggerEnter (Collider other) {

		
		// Makes the bullet disappear shortly after impact
		// It's just prettiness, so the player sees it happen
			if (other.tag != "PlayerAttackCone" && other.tag != "Spell" && other.tag != "LevelGate") {
			StartCoroutine ("WaitAndDestroy");
			
			// Impact effect
			if (thisIsGasBomb & !impactEffectInstantiated) {
				Instantiate (gasExplosion1, transform.position, Quaternion.identity);
				impactEffectInstantiated = true;
			}
			
			if (thisIsFireBomb & !impactEffectInstantiated) {
				Instantiate (fireExplosion1, transform.position, Quaternion.identity);
				impactEffectInstantiated = true;
			}
		}
		
		}
	
	// Coroutines
	IEnumerator WaitAndDestroy () {
		yield return new WaitForSeconds (0.1f);
			Destroy (transform.parent.gameObject);
			Destroy(gameObject);

	}
}
