/*
 * Plays sword sounds: a random swing clip on the object's own AudioSource, and each hit clip on a
 * temporary AudioSource added for that play. The coroutines rely on Start having loaded the clips
 * and found the SoundManager. A flag per sound kind drops new requests of that kind while one
 * plays; after the clip's length the added source is destroyed and the flag cleared.
 * ClearAddedAudiosources removes the sword, metal, soft and boss sources early.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SwordAudio : MonoBehaviour {

	/// <summary>
	/// SwordSwingAudio picks one at random; an empty array makes that index out of range.
	/// </summary>
	public AudioClip[] swordSwingSounds;
	public AudioClip[] swordSwingHitSounds;
	public AudioSource swordHitSource;
	public AudioSource metalSource;
	public AudioSource softHitSource;
	public AudioSource bbHitSource;
	public AudioSource bossSource;
	public bool addedSwordHitSource = false;
	public bool addedMetalSource = false;
	public bool addedSoftHitSource = false;
	public bool addedBBhitSource = false;
	public bool addedBossHitSource = false;
	public AudioClip swordHitSound;
	public AudioClip metalHitSound;
	public AudioClip metalHitSound2;
	public AudioClip softHitSound;
	public AudioClip bbHitSound;
	public bool audioPlaying = false;
	private SoundManager soundManagerScript;

	/// <summary>
	/// Start appends five metal and two boss variants; the hit coroutines index them with int
	/// Random.Range, whose upper bound is exclusive, so every entry can be chosen.
	/// </summary>
	public List<AudioClip> metalHits = new List<AudioClip>();
	public List<AudioClip> bossHits = new List<AudioClip>();

	// Use this for initialization
	void Start () {
		swordHitSound = (AudioClip) Resources.Load("sounds/Woodhit5_SOUND", typeof(AudioClip));
		metalHitSound = (AudioClip) Resources.Load("sounds/MetalHit1_SOUND", typeof(AudioClip));
		metalHitSound2 = (AudioClip) Resources.Load("sounds/MetalHit2_SOUND", typeof(AudioClip));
		softHitSound = (AudioClip) Resources.Load("sounds/SoftHit1_SOUND", typeof(AudioClip));
		bbHitSound = (AudioClip) Resources.Load("sounds/BarbaricHit", typeof(AudioClip));
		soundManagerScript = GameObject.Find("xSoundManager").GetComponent<SoundManager>();


		metalHits.Add((AudioClip) Resources.Load("sounds/MetalHit1", typeof(AudioClip)));
		metalHits.Add((AudioClip) Resources.Load("sounds/MetalHit2", typeof(AudioClip)));
		metalHits.Add((AudioClip) Resources.Load("sounds/MetalHit3", typeof(AudioClip)));
		metalHits.Add((AudioClip) Resources.Load("sounds/MetalHit4", typeof(AudioClip)));
		metalHits.Add((AudioClip) Resources.Load("sounds/MetalHit5", typeof(AudioClip)));
		bossHits.Add((AudioClip) Resources.Load("sounds/BossHit1", typeof(AudioClip)));
		bossHits.Add((AudioClip) Resources.Load("sounds/BossHit2", typeof(AudioClip)));
	}

	public IEnumerator SwordSwingAudio(){
		// Calls that arrive mid-swing are dropped rather than restarting the clip; the flag clears
		// only after the full clip length.
		if (!audioPlaying) {
			audioPlaying = true;
			audio.clip = swordSwingSounds[UnityEngine.Random.Range(0, swordSwingSounds.Length)];
			soundManagerScript.ChangeVolume();
			audio.Play();
			yield return new WaitForSeconds(audio.clip.length);
			audioPlaying = false;
			audio.clip = null;
		}
	}

	public IEnumerator SwordHitAudio(){
		// Each hit gets its own added AudioSource, so it can overlap the swing or other hit kinds;
		// only a second hit of this kind is dropped.
		if (!addedSwordHitSource) {
			addedSwordHitSource = true;
			AudioSource newswordHitSource = gameObject.AddComponent<AudioSource>();
			newswordHitSource.clip = swordHitSound;
			// Random pitch between 0.8 and 0.9 plays the clip slightly low and varies it per hit.
			newswordHitSource.pitch = UnityEngine.Random.Range(0.8f, 0.9f);
			soundManagerScript.ChangeVolume();
			newswordHitSource.Play();
			// Kept in the field so ClearAddedAudiosources can destroy it before the wait ends.
			swordHitSource = newswordHitSource;
			yield return new WaitForSeconds(swordHitSource.clip.length);
			swordHitSource.clip = null;
			// Destroys only the added component, not the GameObject.
			Destroy(swordHitSource);
			addedSwordHitSource = false;
		}
	}

	public IEnumerator MetalHitAudio(){
		if (!addedMetalSource) {
			addedMetalSource = true;
			AudioSource newMetalSource = gameObject.AddComponent<AudioSource>();
			// With the five clips from Start this yields index 0 to 4.
			int metalHitRand = UnityEngine.Random.Range(0, metalHits.Count);
			newMetalSource.clip = metalHits[metalHitRand];
			newMetalSource.pitch = UnityEngine.Random.Range(0.9f, 1.2f);
			soundManagerScript.ChangeVolume();
			newMetalSource.Play();
			metalSource = newMetalSource;
			yield return new WaitForSeconds(metalSource.clip.length);
			metalSource.clip = null;
			Destroy(metalSource);
			addedMetalSource = false;
		}
	}

	public IEnumerator SoftHitAudio(){
		if (!addedSoftHitSource) {
			addedSoftHitSource = true;
			AudioSource newSoftHitSource = gameObject.AddComponent<AudioSource>();
			newSoftHitSource.clip = softHitSound;
			newSoftHitSource.pitch = UnityEngine.Random.Range(0.9f, 0.95f);
			soundManagerScript.ChangeVolume();
			newSoftHitSource.Play();
			softHitSource = newSoftHitSource;
			yield return new WaitForSeconds(softHitSource.clip.length);
			softHitSource.clip = null;
			Destroy(softHitSource);
			addedSoftHitSource = false;
		}
	}

	public IEnumerator BBHitAudio(){
		if (!addedBBhitSource) {
			addedBBhitSource = true;
			AudioSource newBBhitSource = gameObject.AddComponent<AudioSource>();
			newBBhitSource.clip = bbHitSound;
			newBBhitSource.pitch = UnityEngine.Random.Range(0.9f, 0.95f);
			soundManagerScript.ChangeVolume();
			newBBhitSource.Play();
			bbHitSource = newBBhitSource;
			yield return new WaitForSeconds(bbHitSource.clip.length);
			bbHitSource.clip = null;
			Destroy(bbHitSource);
			addedBBhitSource = false;
		}
	}

	public IEnumerator BossHitAudio(){
		if (!addedBossHitSource) {
			addedBossHitSource = true;
			AudioSource newBossSource = gameObject.AddComponent<AudioSource>();
			int bossHitRand = UnityEngine.Random.Range(0, bossHits.Count);
			newBossSource.clip = bossHits[bossHitRand];
			// Range 0.85 to 1.15 can pitch the boss hit either below or above the clip's own
			// pitch.
			newBossSource.pitch = UnityEngine.Random.Range(0.85f, 1.15f);
			soundManagerScript.ChangeVolume();
			newBossSource.Play();
			bossSource = newBossSource;
			yield return new WaitForSeconds(bossSource.clip.length);
			bossSource.clip = null;
			Destroy(bossSource);
			addedBossHitSource = false;
		}
	}

	public void ClearAddedAudiosources(){
		// Only empties the swing clip; audioPlaying is untouched, so a running SwordSwingAudio
		// still clears it when its wait ends.
		audio.clip = null;

		if (swordHitSource != null) {
			Destroy (swordHitSource);
		}
		if (metalSource != null) {
			Destroy (metalSource);
		}
		if (softHitSource != null) {
			Destroy (softHitSource);
		}
		if (bossSource != null) {
			Destroy(bossSource);
		}

		// Clearing the flags lets the next hit of each kind add a fresh source straight away.
		addedSwordHitSource = false;
		addedMetalSource = false;
		addedSoftHitSource = false;
		addedBossHitSource = false;
	}

}
