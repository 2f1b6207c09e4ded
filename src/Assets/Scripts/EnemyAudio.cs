/*
 * Plays an enemy's hurt sound on a temporary AudioSource. Start finds the scene's SoundManager and
 * loads the clips from Resources. HurtAudio adds a source, plays the clip, waits for its length
 * and destroys the source. Only objects named Ghost or CastleGuard produce a sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyAudio : MonoBehaviour {
    public List<AudioClip> guardHurtSounds = new List<AudioClip>();
    public AudioClip ghostHurtSound;
    public AudioClip ghostAttackSound;
    public AudioClip mySound;
    private AudioSource mySource;
    public bool audioPlaying;
    public SoundManager soundManagerScript;
    /// <summary>
    /// Held while a temporary source exists, so overlapping HurtAudio calls play nothing rather
    /// than stacking sources.
    /// </summary>
    private bool addedSource;

	// Use this for initialization
	void Start () {
        soundManagerScript = GameObject.Find("xSoundManager").GetComponent<SoundManager>();

        guardHurtSounds.Add(Resources.Load("sounds/GetHit1", typeof(AudioClip)) as AudioClip);
        guardHurtSounds.Add(Resources.Load("sounds/GetHit2", typeof(AudioClip)) as AudioClip);

        ghostHurtSound = Resources.Load("sounds/GhostDie1", typeof(AudioClip)) as AudioClip;
    }

    public IEnumerator HurtAudio()
    {
        if (this.name == "Ghost" && addedSource == false)
        {
            addedSource = true;
            AudioSource newMySource = this.gameObject.AddComponent<AudioSource>();
            mySound = ghostHurtSound;
            newMySource.clip = mySound;
            // Called after the new source is added and before it plays.
            soundManagerScript.ChangeVolume();
            newMySource.Play();
            mySource = newMySource;
            yield return new WaitForSeconds(mySource.clip.length);
            mySource.clip = null;
            Destroy(mySource);
            addedSource = false;

        }
        if (this.name == "CastleGuard" && addedSource == false)
        {
            addedSource = true;
            AudioSource newMySource = this.gameObject.AddComponent<AudioSource>();
            // Picks either loaded guard clip with equal chance, since the int Range excludes
            // Count.
            int guardHurtRand = Random.Range(0, guardHurtSounds.Count);
            mySound = guardHurtSounds[guardHurtRand];
            newMySource.clip = mySound;
            soundManagerScript.ChangeVolume();
            newMySource.Play();
            mySource = newMySource;
            yield return new WaitForSeconds(mySource.clip.length);
            mySource.clip = null;
            Destroy(mySource);
            addedSource = false;

        }
    }
	
}
