/*
 * Gives the player one shield piece when walked into, while fewer than four are held. On pickup it
 * raises the ShielderParent count and calls UpdateShielders to show the new piece, plays a sound
 * through a temporary AudioSource, spawns a take effect, and hides itself before destroying its
 * parent object 3.5 seconds later.
 */
using UnityEngine;
using System.Collections;

public class ShielderPickup : MonoBehaviour
{

	public GameObject player;
	public GameObject shielderParent;
	public ShielderParent shielderParentScript;
	public GameStats statScript;
	public bool changedStats;
	public Renderer myRenderer;
	public bool pickedUp;
	public GameObject effect;
	public GameObject takeEffect;

	private bool addedSource;
	public AudioClip mySound;
    private AudioSource mySource;
	private SoundManager soundManagerScript;

	// Use this for initialization
	void Start ()
	{
		player = GameObject.FindGameObjectWithTag ("Player");
		statScript = GameObject.Find ("StatsCanvas").GetComponent<GameStats> ();
		shielderParent = GameObject.Find ("ShielderParent");
		shielderParentScript = shielderParent.GetComponent<ShielderParent> ();

		myRenderer = GetComponent<Renderer> ();

		soundManagerScript = GameObject.Find ("xSoundManager").GetComponent<SoundManager>();

		mySound = (AudioClip)Resources.Load("sounds/MOrb1_SOUND",typeof(AudioClip));
		takeEffect = (GameObject)Resources.Load ("effects/Shielder_Take_Effect", typeof(GameObject));


	}
	
	void OnTriggerEnter (Collider other)
	{
		// pickedUp stops another trigger during the hidden delay from granting a second piece; at
		// four pieces the pickup stays in place for later.
		if (other.tag == "Player" && pickedUp == false && shielderParentScript.shielderAmount < 4) {
			pickedUp = true;
			shielderParentScript.shielderAmount += 1;
			shielderParentScript.UpdateShielders();
			StartCoroutine("MyAudio");
			StartCoroutine (DestroyThis ());

			Instantiate(takeEffect, transform.position, Quaternion.identity);
		}

	}
	
	public IEnumerator MyAudio() {
		if (!addedSource) {
			addedSource = true;
			AudioSource newMySource = gameObject.AddComponent<AudioSource>(); 
			newMySource.clip = mySound;
			soundManagerScript.ChangeVolume();
			newMySource.Play();
			mySource = newMySource;
			yield return new WaitForSeconds(mySource.clip.length);
			mySource.clip = null;
			Destroy (mySource);
			addedSource = false;
		}
	}

	/// <summary>
	/// Destroying the parent also destroys this object, which stops MyAudio if its clip is still
	/// playing.
	/// </summary>
	private IEnumerator DestroyThis ()
	{
		myRenderer.enabled = false;
		effect.SetActive (false);
		yield return new WaitForSeconds (3.5f);
		Destroy (transform.parent.gameObject);
	}

}
