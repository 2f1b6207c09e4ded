using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioSource[]    allAudioSources;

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
        foreach (AudioSource audioS in allAudioSources) {
            audioS.Pause();
        }
    }

    public void PauseAllSounds() {
        allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource audioS in allAudioSources) {
            if (audioS.gameObject.name != "xMusicManager" 
                && audioS.gameObject.name != "MainMenuCanvas"
                && audioS.gameObject.name != "PauseMenuCanvas"
                && audioS.gameObject.name != "OptionsCanvas")
            {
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
            if (audioS.gameObject.tag != "Orb" && audioS.gameObject.name != "xMusicManager") {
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
            audioS.volume = optionsScript.soundSlider.value * 0.1f;
            }
        }
    }
}
