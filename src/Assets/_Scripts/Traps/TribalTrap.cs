/*
 * Runs a one-shot trap: Start loads its sound, finds the SoundManager and schedules the trap's
 * appearance. The first Enemy-tagged collider that enters the trigger, unless it is a non-ghost
 * still waking, raises the wall and is held as trapped for five seconds, then this GameObject
 * destroys itself.
 */
using UnityEngine;
using System.Collections;

public class TribalTrap : MonoBehaviour {

	public GameObject wall;
	public GameObject trap;
	public GameObject trappedEnemy;
	public bool trapSprung = false;
	public AudioClip trapSound;
	public bool addedTrapSource = false;
	public AudioSource trapSource;
	public AIPath enemyPathScript;
	public EnemyMain enemyScript;
	public Ghost ghostScript;
	private SoundManager soundManagerScript;

	// Use this for initialization
	void Start () {
		trapSound = (AudioClip) Resources.Load("sounds/Spell_Ancient_Armor_Hit1_SOUND", typeof(AudioClip));
		soundManagerScript = GameObject.Find("xSoundManager").GetComponent<SoundManager>();
		StartCoroutine("TrapStart");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider other){
		// trapSprung is set in the same call, so any later enemy entering the trigger is ignored.
		if (other.tag == "Enemy" && !trapSprung) {
			if(other.gameObject.name == "Ghost" || other.gameObject.name == "Ghost2"){
				wall.SetActive(true);
				trappedEnemy = other.gameObject;
				ghostScript = trappedEnemy.GetComponent<Ghost>();
				StartCoroutine("Trap");
				trapSprung = true;
			} else if(!other.GetComponent<EnemyMain>().waking){
				wall.SetActive(true);
				trappedEnemy = other.gameObject;
				enemyPathScript = trappedEnemy.GetComponent<AIPath>();
				enemyScript = trappedEnemy.GetComponent<EnemyMain>();
				StartCoroutine("Trap");
				trapSprung = true;
			}
		}
	}

	IEnumerator Trap(){
		StartCoroutine ("TrapAudio");
		if (trappedEnemy.name == "Ghost" || trappedEnemy.name == "Ghost2") {
			ghostScript.trapped = true;
			yield return new WaitForSeconds(5);
			ghostScript.trapped = false;
			yield return new WaitForSeconds(0.1f);
			// Destroying this GameObject ends the trap for good.
			Destroy (this.gameObject);
		} else {
			// Marks the player as noticed and points the enemy's AIPath at the trap object while
			// trapped holds it.
			enemyScript.playerNoticed = true;
			enemyPathScript.trapped = true;
			enemyPathScript.target = this.trap.transform;
			yield return new WaitForSeconds(5);
			enemyPathScript.trapped = false;
			yield return new WaitForSeconds(0.1f);
			Destroy (this.gameObject);
		}
	}

	IEnumerator TrapStart(){
		// The trap appears 0.4 s after spawn and starts rotating 0.1 s later.
		yield return new WaitForSeconds(0.4f);
		trap.SetActive (true);
		yield return new WaitForSeconds(0.1f);
		trap.GetComponent<Rotate>().enabled = true;
	}

	IEnumerator TrapAudio(){
		if (!addedTrapSource) {
			addedTrapSource = true;
			AudioSource newTrapSource = gameObject.AddComponent<AudioSource>();
			newTrapSource.clip = trapSound;
			soundManagerScript.ChangeVolume();
			newTrapSource.Play();
			trapSource = newTrapSource;
			yield return new WaitForSeconds(trapSource.clip.length);
			trapSource.clip = null;
			Destroy(trapSource);
			addedTrapSource = false;
		}
	}
}
