/*
 * Loads the area and ending tracks from Resources and changes music by cross-fading: each change
 * adds a new looping AudioSource that fades in while the first AudioSource on the object fades out
 * and is then destroyed. Volume comes from the options menu's music slider times 0.1. During a
 * fade, musicOn mutes or unmutes every source.
 */
using UnityEngine;
using System.Collections;

public class MusicManager : MonoBehaviour 
{
	public AudioClip dungeonMusic;
	public AudioClip castleMusic;
	public AudioClip woodsMusic;
	public AudioClip minesMusic;
	public AudioClip snowMusic;
	public AudioClip bossMusic;

	public AudioClip endMusic1;
	public AudioClip endMusic2;

	public AudioSource[] sources;

	public bool musicOn = true;

	public Canvas optionsCanvas;
	OptionsMenu optionsScript;

	void Start () 
	{
		optionsScript = optionsCanvas.GetComponent<OptionsMenu>();

		sources = GetComponents<AudioSource>();

		dungeonMusic = (AudioClip)Resources.Load("music/ASIW1loopedComp", typeof(AudioClip));
		castleMusic = (AudioClip)Resources.Load("music/ASIW2loopedComp", typeof(AudioClip));
		woodsMusic = (AudioClip)Resources.Load("music/ASIW3loopedComp", typeof(AudioClip));
		minesMusic = (AudioClip)Resources.Load("music/ASIW4loopedComp", typeof(AudioClip));
		snowMusic = (AudioClip)Resources.Load("music/ASIW5loopedComp", typeof(AudioClip));
		bossMusic = (AudioClip)Resources.Load("music/ASIWbossloopedComp", typeof(AudioClip));

		endMusic1 = (AudioClip)Resources.Load("music/ASIWEnd1", typeof(AudioClip));
		endMusic2 = (AudioClip)Resources.Load("music/ASIWEnd2", typeof(AudioClip));

		ChangeVolume();
		CrossFadeMusic(dungeonMusic);
	}

	void Update () 
	{
		// Refreshed each frame so the mute and volume loops also reach sources that CrossFadeMusic
		// adds.
		sources = GetComponents<AudioSource>();

		if(Input.GetKeyDown(KeyCode.M)==true)
		{
		
		}
	}

	public void MuteAllSources()
	{
		foreach(var theAudioSource in sources)
		{
			theAudioSource.mute = true;
		}
	}

	public void UnMuteAllSources()
	{
		foreach(var theAudioSource in sources)
		{
			theAudioSource.mute = false;
		}
	}

	public void ChangeVolume()
	{
		foreach(var theAudioSource in sources)
		{
			// The slider value counts tenths of full volume, so a value of 5 gives 0.5.
			theAudioSource.volume = optionsScript.musicSlider.value * 0.1f;
		}
	}

	public void CrossFadeMusic(AudioClip newTrack, float fadeTime = 1.0f)
	{
		StopAllCoroutines();
		
		if(GetComponents<AudioSource>().Length > 1)
		{
			Destroy(audio);
		}
		
		AudioSource source = gameObject.AddComponent<AudioSource>();
		// Starts silent so ActuallyCrossFadeMusic can raise the volume from zero.
		source.volume = 0;
		
		source.clip = newTrack;
		source.loop = true;
		source.Play();
		
		StartCoroutine(ActuallyCrossFadeMusic(source, fadeTime));
	}
	
	private IEnumerator ActuallyCrossFadeMusic(AudioSource newSource, float fadeTime)
	{
		float t = 0f;

		// audio is the first AudioSource on the object, which is the one being faded out.
		float initialVolume = audio.volume;
		
		while(t < fadeTime)
		{

			if(musicOn == true)
			{
				UnMuteAllSources();
			}

			if(musicOn == false)
			{
				MuteAllSources();
			}

			audio.volume = Mathf.Lerp(initialVolume, 0, t/fadeTime);

			// Boss music is held to 65% of the slider volume: a slider of 10 fades it up to 1.0 ×
			// 0.65 = 0.65.
			if(newSource.clip == bossMusic)
			{
				newSource.volume = Mathf.Lerp(0, (optionsScript.musicSlider.value * 0.1f)*0.65f, t/fadeTime);
			}

			if(newSource.clip != bossMusic)
			{
				newSource.volume = Mathf.Lerp(0, optionsScript.musicSlider.value * 0.1f, t/fadeTime);
			}
			
			// t counts seconds, so the default fadeTime of 1 spans about one second of frames.
			// t/fadeTime stays short of 1 inside the loop, so the code after the loop sets the
			// exact target volume.
			t += Time.deltaTime;
			
			yield return null;
		}

		if(newSource.clip == bossMusic)
		{
			newSource.volume = (optionsScript.musicSlider.value * 0.1f)*0.65f;
		}

		if(newSource.clip != bossMusic)
		{
			newSource.volume = (optionsScript.musicSlider.value * 0.1f);
		}

		// Removes the faded-out first source, which leaves the new track's source playing.
		Destroy(audio);
	}
}
