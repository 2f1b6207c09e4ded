/*
 * Plays repeating ambient sound effects on this object. Update starts PlayMyAudio whenever
 * audioCanPlayAgain is set. PlayMyAudio clears the flag, launches MyAudio and sets the flag again
 * after a random wait. MyAudio adds a temporary AudioSource, plays a drip or wind clip through it
 * and removes the source once the clip ends. The addedSource flag keeps this to one source at a
 * time, so triggers that arrive while a clip is still playing are skipped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AmbientAudio : MonoBehaviour {

	/// <summary>
	/// True while MyAudio owns a live AudioSource; MyAudio checks it so that overlapping calls add
	/// no second source.
	/// </summary>
	private bool addedSource;

	public AudioClip mySound;
	private AudioSource mySource;
	public bool audioCanPlayAgain = true;
	public float audioCanPlayAgainWaitTime;

	private SoundManager soundManagerScript;

	/// <summary>
	/// Start appends thirteen drip clips to this list, and MyAudio picks one of them uniformly at
	/// random when drip is set.
	/// </summary>
	public List<AudioClip> dripSounds = new List<AudioClip>();

	public AudioClip ambientWind;

	public bool drip;
	public bool wind;

	// Use this for initialization
	void Start () 
	{
		// Looked up by object name, so a scene object called xSoundManager carrying a SoundManager
		// must exist when Start runs, or the GetComponent call on a null result throws.
		soundManagerScript = GameObject.Find("xSoundManager").GetComponent<SoundManager>();

		ambientWind = (AudioClip)Resources.Load("sounds/AmbientWind", typeof(AudioClip));

		dripSounds.Add((AudioClip)Resources.Load("sounds/Drip1", typeof(AudioClip)));
		dripSounds.Add((AudioClip)Resources.Load("sounds/Drip2", typeof(AudioClip)));
		dripSounds.Add((AudioClip)Resources.Load("sounds/Drip3", typeof(AudioClip)));
		dripSounds.Add((AudioClip)Resources.Load("sounds/Drip4", typeof(AudioClip)));
		dripSounds.Add((AudioClip)Resources.Load("sounds/Drip5", typeof(AudioClip)));
		dripSounds.Add((AudioClip)Resources.Load("sounds/Drip6", typeof(AudioClip)));
		dripSounds.Add((AudioClip)Resources.Load("sounds/Drip7", typeof(AudioClip)));
		dripSounds.Add((AudioClip)Resources.Load("sounds/Drip8", typeof(AudioClip)));
		dripSounds.Add((AudioClip)Resources.Load("sounds/DripS1", typeof(AudioClip)));
		dripSounds.Add((AudioClip)Resources.Load("sounds/DripS2", typeof(AudioClip)));
		dripSounds.Add((AudioClip)Resources.Load("sounds/DripS3", typeof(AudioClip)));
		dripSounds.Add((AudioClip)Resources.Load("sounds/DripS4", typeof(AudioClip)));
		dripSounds.Add((AudioClip)Resources.Load("sounds/Drips5", typeof(AudioClip)));

		audioCanPlayAgain = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// PlayMyAudio clears the flag before its first yield, so Update launches one coroutine per
		// cycle rather than one per frame.
		if(audioCanPlayAgain)
		{
			StartCoroutine("PlayMyAudio");
		}
	}

	IEnumerator PlayMyAudio()
	{
		audioCanPlayAgain = false;
		StartCoroutine("MyAudio");
		// If both drip and wind are set, the wind range applies because it is assigned second:
		// drip alone gives 0.1–1 s between attempts, wind 0.1–0.5 s.
		if(drip)
		{
			audioCanPlayAgainWaitTime = Random.Range(0.1f, 1f);
		}

		if(wind)
		{
			audioCanPlayAgainWaitTime = Random.Range(0.1f, 0.5f);
		}
		// The wait measures the gap between attempts, not between sounds: if the previous clip is
		// still playing, MyAudio does nothing and that attempt stays silent.
		yield return new WaitForSeconds(audioCanPlayAgainWaitTime);
		audioCanPlayAgain = true;
	}

	public IEnumerator MyAudio()
	{
		if(!addedSource)
		{
			addedSource = true;
			AudioSource newMySource = gameObject.AddComponent<AudioSource>();

			if(drip)
			{
				int dripRand = Random.Range(0, dripSounds.Count);

				mySound = dripSounds[dripRand];
			}

			// Checked after drip, so a wind clip replaces any drip clip chosen above.
			if(wind)
			{
				mySound = ambientWind;
			}

			newMySource.clip = mySound;

			soundManagerScript.ChangeVolume();

			newMySource.Play();
			mySource = newMySource;

			// Holds the source until the clip has played once, then strips and destroys it and
			// clears addedSource so the next trigger can add a fresh source.
			yield return new WaitForSeconds(mySource.clip.length);
			mySource.clip = null;
			Destroy(mySource);
			addedSource = false;
		}
	}
}
