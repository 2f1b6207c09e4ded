/*
 * Plays attack and death sounds, each on an AudioSource added for that clip and destroyed after
 * the clip's length has passed. Start loads three clips from Resources and finds the sound
 * manager. ExplosionAudio and AttackAudio share the addedSource flag and the source field, so
 * while either is playing, a call to the other is skipped. AttackAudio2 has its own flag and
 * field, so the wind clip can overlap them.
 */
using UnityEngine; 
using System.Collections; 
using System.Collections.Generic; 
using System; 

public class SpinnerAudio : MonoBehaviour
{
	public AudioClip attackSound1;
	public AudioClip attackSound2;
	public AudioClip finalExplosionSound;
	public bool audioPlaying;
	public bool addedSource;
	public bool addedSource2;
	public AudioSource source;
	public AudioSource source2;
	private SoundManager soundManagerScript;
	public bool finalBoom;

	void Start()
	{
		soundManagerScript = GameObject.Find("xSoundManager").GetComponent<SoundManager>();
		attackSound1 = (AudioClip)Resources.Load("sounds/SpinnerAttack", typeof(AudioClip));
		attackSound2 = (AudioClip)Resources.Load("sounds/WindStorm", typeof(AudioClip));
		finalExplosionSound = (AudioClip)Resources.Load("sounds/BoomerDeath_SOUND", typeof(AudioClip));
		finalBoom = false;
	}

	public IEnumerator ExplosionAudio()
	{
		if(!addedSource)
		{
			addedSource = true;

			AudioSource newSource = gameObject.AddComponent<AudioSource>();

			newSource.clip = finalExplosionSound;

			newSource.pitch = UnityEngine.Random.Range(.95f, 1.05f);

			//set volume by options
			soundManagerScript.ChangeVolume();

			newSource.Play();

			source = newSource;
			yield return new WaitForSeconds(source.clip.length);

			source.clip = null;

			// Removing the component and clearing the flag below lets the next ExplosionAudio or
			// AttackAudio call add a fresh source.
			Destroy(source);
			source = null;
			addedSource = false;
		}
	}

	public IEnumerator AttackAudio()
	{
		if(!addedSource)
		{
			addedSource = true;

			AudioSource newSource = gameObject.AddComponent<AudioSource>();
			
			// No pitch is set here, so the attack clip plays at the new source's default pitch of
			// 1.
			newSource.clip = attackSound1;
			
			//set volume by options
			soundManagerScript.ChangeVolume();

			newSource.Play();

			source = newSource;
			yield return new WaitForSeconds(source.clip.length);

			source.clip = null;

			Destroy(source);
			source = null;
			addedSource = false;
		}
	}

	public IEnumerator AttackAudio2()
	{
		if(!addedSource2)
		{
			addedSource2 = true;

			// This second source is tracked apart from source, so both can exist on the object at
			// once.
			AudioSource newSource2 = gameObject.AddComponent<AudioSource>();
			
			newSource2.clip = attackSound2;
			
			//set volume by options
			soundManagerScript.ChangeVolume();

			newSource2.Play();

			source2 = newSource2;
			yield return new WaitForSeconds(source2.clip.length);

			source2.clip = null;

			Destroy(source2);
			source2 = null;
			addedSource2 = false;
		}
	}
}
