/*
 * Plays one randomly chosen hurt clip, at a pitch varied by up to 2%, on an AudioSource added for
 * that play and destroyed when it ends; while addedSource is set, further calls play nothing.
 */
using UnityEngine;
using System.Collections;

public class BoyAudio : MonoBehaviour {
	
	public AudioClip[] boyHurtSounds;
	public bool audioPlaying;
	public bool addedSource;
	public AudioSource source;
	private SoundManager soundManagerScript;
	
	
	void Start () {
		soundManagerScript = GameObject.Find("xSoundManager").GetComponent<SoundManager>();
	}
	
	public IEnumerator PlayerGotHitAudio() {
		if(!addedSource){
			addedSource = true;
			AudioSource newSource = gameObject.AddComponent<AudioSource>();
			newSource.clip = boyHurtSounds[Random.Range (0, boyHurtSounds.Length)];
			newSource.pitch = Random.Range (0.98f, 1.02f);
			soundManagerScript.ChangeVolume();
			newSource.Play();
			source = newSource;
			// Waits for the full clip length before the temporary source is removed.
			yield return new WaitForSeconds(source.clip.length);
			source.clip = null;
			Destroy(source);
			addedSource = false;
		}	
	}
}
