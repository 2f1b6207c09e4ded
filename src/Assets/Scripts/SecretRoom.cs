/*
 * Keeps a secret room hidden until the player touches this trigger, then reveals it once and
 * credits the find to the game stats. Start shows the room and reveal effect, loads the hit effect
 * and sound, and looks up managers by scene object name. HideRoom turns the room and effect off
 * one second later and leaves the hint visible. The first player contact sets activated, runs
 * RevealRoom and MyAudio as coroutines and, guarded by changedStats, removes this room's letter
 * from the stats list.
 */
using UnityEngine;
using System.Collections;

public class SecretRoom : MonoBehaviour {
	
	public GameObject actualRoom;
	
	public GameObject revealEffect;
	public GameObject secretHint;
	public GameObject wallhitEffect;
	
	bool addedSource;//true after a sound source is added until destroyed
	public AudioClip mySound;
	AudioSource mySource;

	SoundManager soundManagerScript;
    NarrationManager narrationScript;
	
	public bool activated;
	
	public string secretLetter;
    public GameStats statScript;
    public bool changedStats;

	
	void Start () {

        actualRoom.SetActive(true);
		
		revealEffect.SetActive(true);
		secretHint.SetActive(true);
		StartCoroutine("HideRoom");
		
		wallhitEffect = (GameObject)Resources.Load("effects/WallHit1", typeof(GameObject));
		
		soundManagerScript = GameObject.Find("xSoundManager").GetComponent<SoundManager>();
		mySound = (AudioClip)Resources.Load("sounds/MOrbBig", typeof(AudioClip));

        narrationScript = GameObject.Find("xNarrationManager").GetComponent<NarrationManager>();

        statScript = GameObject.Find("StatsCanvas").GetComponent<GameStats>();
		
	}
	
	IEnumerator HideRoom(){
	
		yield return new WaitForSeconds(1);
		actualRoom.SetActive(false);
		revealEffect.SetActive(false);
		
	}
	
	
	void OnTriggerEnter (Collider other) {
		
		// activated is never cleared here, so later entries by the player do nothing.
		if(other.tag == "Player" && !activated){//revealed
			
			Instantiate(wallhitEffect, GameObject.FindGameObjectWithTag("Player").transform.position, Quaternion.identity);

            activated = true;
			StartCoroutine("RevealRoom");
            StartCoroutine("MyAudio");

            if (!changedStats)
            {
                changedStats = true;

                for (int i = 0; i < statScript.secretLetters.Count; i++)
                {
                    // A match bumps secretsFound and adds the letter to uniqueSecretsFound only if
                    // it is absent, so that list holds each letter once.
                    if (statScript.secretLetters[i] == secretLetter)
                    {
                        statScript.secretLetters.RemoveAt(i);
                        statScript.secretsFound++;
                        if (!statScript.uniqueSecretsFound.Contains(secretLetter))
                        {
                            statScript.uniqueSecretsFound.Add(secretLetter);
                        }
                    }
                }
            }

		}
		
	}

	
	
	IEnumerator RevealRoom(){
		

		// renderer is this object's own renderer, so hiding it removes the wall from view while
		// its trigger collider stays in place.
		renderer.enabled = false;//wall
		revealEffect.SetActive(true);
		secretHint.SetActive(false);//question mark

		yield return new WaitForSeconds(0.5f);

        narrationScript.SecretLines();
        actualRoom.SetActive(true);
		
	}
	
	
		public IEnumerator MyAudio() {

			// addedSource blocks a second AudioSource while one is playing; it is reset only after
			// the clip's length has passed and the component is destroyed.
			if(!addedSource){

                addedSource = true;
                AudioSource newMySource = gameObject.AddComponent<AudioSource>();
				newMySource.clip = mySound;
				
				soundManagerScript.ChangeVolume();
				newMySource.Play();
				mySource = newMySource;
				
			    //yield until the audio source stops playing sound
				yield return new WaitForSeconds(mySource.clip.length);
                    mySource.clip = null;
                    Destroy(mySource);
                addedSource = false;

            }//added
		}//audio
	
	

	
}
