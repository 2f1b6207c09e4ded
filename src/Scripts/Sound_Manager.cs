/*
 * Pauses, resumes, clears and sets the volume of AudioSources across the scene. Every call fetches
 * all AudioSources again, so sources added at runtime are included. The pause methods record which
 * sources were playing in pausedSources, and UnPauseAllAudio resumes only those, so a pause call
 * has to come first; each pause call also wipes the previous record. PauseAllSounds and
 * ClearAllAudio skip the music manager and the menu canvases by object name.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {

	public AudioSource[]    allAudioSources;
	/// <summary>
	/// The pause methods fill this list and UnPauseAllAudio reads it. Resuming does not clear it,
	/// so a second resume plays the same sources again.
	/// </summary>
	List<AudioSource>       pausedSources = new List<AudioSource>();

    public Canvas               optionsCanvas;        
    private OptionsMenu         optionsScript;

    public float        volumeInOptions;
	
	// Use this for initialization
	void Start ()
    {
        optionsScript = optionsCanvas.GetComponent <OptionsMenu>();
	}

    public void PauseAllAudio() {
        allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        pausedSources.Clear();
        foreach (AudioSource audioS in allAudioSources) {
            if (audioS.isPlaying) pausedSources.Add(audioS);
            audioS.Pause();
        }
    }

    public void PauseAllSounds() {
        allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        pausedSources.Clear();
        foreach (AudioSource audioS in allAudioSources) {
            if (audioS.gameObject.name != "xMusicManager" 
                && audioS.gameObject.name != "MainMenuCanvas"
                && audioS.gameObject.name != "PauseMenuCanvas"
                && audioS.gameObject.name != "OptionsCanvas")
            {
                if (audioS.isPlaying) pausedSources.Add(audioS);
                audioS.Pause();        
            }
        }
    }

    public void ClearAllAudio() {
        allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource audioS in allAudioSources) {
            if (audioS.gameObject.name != "xMusicManager"
                && audioS.gameObject.name != "MainMenuCanvas"
                && audioS.gameObject.name != "PauseMenuCanvas"
                && audioS.gameObject.name != "OptionsCanvas") {
                audioS.clip = null;
            }
        }
    }

    public void UnPauseAllAudio() {
        allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource audioS in allAudioSources) {
            // Orb-tagged sources stay paused even when they were recorded as playing.
            if (audioS.gameObject.tag != "Orb" && audioS.gameObject.name != "xMusicManager" && pausedSources.Contains(audioS)) {
                audioS.Play();
            }
        }
    }
	
	// Update is called once per frame
	void Update () {	
	}

    public void ChangeVolume() {
        allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource audioS in allAudioSources) {

            if (audioS.gameObject.name != "xMusicManager") {
            // The slider value is scaled by 0.1, so a slider at 5 gives a volume of 0.5. The music
            // manager's source keeps its own volume.
            audioS.volume = optionsScript.soundSlider.value * 0.1f;
            }
        }
    }
}
