/*
 * Opens and closes a door through the animator's "opened" bool while objects tagged Player or
 * Enemy are inside its trigger, unless the door is locked. A door named "BossRoomDoor" stays shut
 * while a Boss-tagged object exists and any enemy has noticed the player. The enter handler also
 * plays the door sound. The stay handler repeats the check each physics step, so a held door opens
 * as soon as the condition clears, but without sound. Any tagged object leaving closes an unlocked
 * door.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Door : MonoBehaviour {

	public bool locked;
	
	public bool onTrigger;
	
	private Animator anim;
	
	private bool addedSource;
	public AudioSource source;
	public AudioClip doorSound;
	private SoundManager soundManagerScript;
	
	public GameObject[] allEnemies;
	
	public bool dontOpen;
	
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		
		// Loaded from a Resources folder, so the clip must exist under that path in the build.
		doorSound = (AudioClip)Resources.Load("sounds/StoneDoor1_SOUND", typeof(AudioClip));
		
		soundManagerScript = GameObject.Find("xSoundManager").GetComponent<SoundManager>();
	}
	
	/// <summary>
	/// Closes the door before locking it, because a locked door ignores every trigger handler.
	/// </summary>
	public void LockThis() {
		anim.SetBool("opened", false);
		locked = true;
	}
	
	public void UnlockThis() {
		locked = false;
	}
	
	/// <summary>
	/// Adds a temporary AudioSource with a pitch between 0.90 and 1.05 and removes it after the
	/// clip length. addedSource blocks a second sound from starting while one is still playing.
	/// </summary>
	public IEnumerator DoorAudio() {
		if (!addedSource) {
			addedSource = true;
			var newSource = this.gameObject.AddComponent<AudioSource> ();
			newSource.clip = doorSound;
			newSource.pitch = Random.Range (0.90f, 1.05f);
			
			soundManagerScript.ChangeVolume();
			
			newSource.Play ();
			source = newSource;
			yield return new WaitForSeconds (source.clip.length);
			source.clip = null;
			Destroy (source);
			addedSource = false;
		}
	}
	
	void OnTriggerStay(Collider other) {
		if (other.gameObject.tag == "Player" || other.gameObject.tag == "Enemy") {
			
			onTrigger = true;
			
			if (!locked) {
				// The door's name decides whether the boss rule applies.
				if (this.name == "BossRoomDoor") {
					
					dontOpen = false;
					
					if (GameObject.FindGameObjectWithTag("Boss")) {
						
						allEnemies = GameObject.FindGameObjectsWithTag("Enemy");
						
						foreach (GameObject enemy in allEnemies) {
							// Every Enemy-tagged object is expected to carry EnemyMain. Noticing
							// by any one of them keeps the door shut.
							if (enemy.GetComponent<EnemyMain>().playerNoticed) {
								dontOpen = true;
							}
						}
					}
					
					if  (!dontOpen) {
						anim.SetBool("opened", true);
					}
					
					
				} else {
				
					anim.SetBool("opened", true);
				
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player" || other.gameObject.tag == "Enemy") {
			onTrigger = true;
			
			if (!locked) {
				if (this.name == "BossRoomDoor") {
					
					dontOpen = false;
					
					if (GameObject.FindGameObjectWithTag("Boss")) {
						
						allEnemies = GameObject.FindGameObjectsWithTag("Enemy");
						
						foreach (GameObject enemy in allEnemies) {
							if (enemy.GetComponent<EnemyMain>().playerNoticed) {
								dontOpen = true;
							}
						}
					}
					
					if  (!dontOpen) {
						anim.SetBool("opened", true);
						StartCoroutine("DoorAudio");
					}
					
					
				} else {
				
					anim.SetBool("opened", true);
					StartCoroutine("DoorAudio");
				
				}
			}
		}
	}
	
	/// <summary>
	/// Closes the door when any single tagged object leaves, even if others remain. If one is still
	/// inside, OnTriggerStay reopens the door on the next physics step.
	/// </summary>
	void OnTriggerExit(Collider other) {
		if (other.gameObject.tag == "Player" || other.gameObject.tag == "Enemy") {
			onTrigger = false;
			
			if (!locked) {
				anim.SetBool("opened", false);
			}
		}
	}
				
}
