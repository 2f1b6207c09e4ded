/*
 * Plays an explosion sound on a temporary AudioSource, choosing the final death clip when
 * finalBoom is set.
 */
using UnityEngine;
using System.Collections;

public class DrillerAudio : MonoBehaviour {
	public AudioClip explosionSound; public AudioClip finalExplosionSound;
	public bool audioPlaying;
	public bool addedSource;
	public AudioSource source;
	private SoundManager soundManagerScript;
	public bool finalBoom;



	void Start () {
		soundManagerScript = GameObject.Find("xSoundManager").GetComponent<SoundManager>();
		explosionSound = (AudioClip)Resources.Load("sounds/Explosion1_SOUND", typeof(AudioClip));
		finalExplosionSound = (AudioClip)Resources.Load("sounds/BoomerDeath_SOUND", typeof(AudioClip));
		finalBoom = false;
	}
	
	public IEnumerator ExplosionAudio () {
		// addedSource makes calls do nothing while a sound plays; the source is destroyed after
		// the clip's length.
		if (!addedSource) {
			addedSource = true;
			AudioSource newSource = gameObject.AddComponent<AudioSource> ();
			
			if (!finalBoom) {newSource.clip = explosionSound;}
			if (finalBoom) {newSource.clip = finalExplosionSound;}
			
			// A random pitch between 0.95 and 1.05 varies repeated explosions.
			newSource.pitch = UnityEngine.Random.Range (0.95f, 1.05f);
			soundManagerScript.ChangeVolume(); newSource.Play ();
			source = newSource;

			yield return new WaitForSeconds (source.clip.length);
			source.clip = null; Destroy (source); source = null;
			addedSource = false;
		}
	}

}
