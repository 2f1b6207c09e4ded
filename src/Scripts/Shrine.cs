/*
 * A lootable shrine. On its first activation it lights up, swaps its material, plays an activation
 * animation and a pickup effect, refills the player's HP and MP to their maximums and redraws the
 * vital circle. Start caches the player, its vital scripts and the sound manager, and loads the
 * effect and the sound from Resources; Shrining relies on all of these being set. The MyAudio
 * coroutine adds a temporary AudioSource, has the sound manager set its volume, plays the clip and
 * then removes the source.
 */
using UnityEngine;
using System.Collections;

public class Shrine : MonoBehaviour {

    public GameObject		myLight1;
	public GameObject		myLight2;
	public GameObject		shrineObject;
	public GameObject       objectWithAnimator;
	public GameObject		takeEffect;
    public Material         mat1;
    public Material         mat2;
    private Animator		anim;

    public bool shrineActivated;
 
	private VitalManager				playerVitalScript;
	private VitalCircle					playerVitalCircleScript;
	private GameObject 					player;

    //SOUND
    private bool        addedSource;
    public AudioClip    mySound;
    private AudioSource mySource;
    private SoundManager soundManagerScript;
    //SOUND
	
	// Use this for initialization
	void Start ()
    {
		anim = objectWithAnimator.GetComponent<Animator>();
        player =                    GameObject.FindGameObjectWithTag ("Player");
        playerVitalScript =         GameObject.FindGameObjectWithTag("Player").GetComponent <VitalManager>();
		playerVitalCircleScript = 	GameObject.FindGameObjectWithTag("Player").GetComponent <PlayerMain>().circle.GetComponent <VitalCircle>();
        myLight1.SetActive(false);
        myLight2.SetActive(false);
        shrineObject.renderer.material = mat1;
        // These are assigned here, so any effect or clip set on the public fields in the Inspector
        // is replaced by the Resources asset.
        takeEffect                      = (GameObject) Resources.Load("effects/ShrineEffect", typeof(GameObject));
        soundManagerScript              = GameObject.Find("xSoundManager").GetComponent <SoundManager>();
        mySound                         = (AudioClip) Resources.Load("sounds/SOrbBig", typeof(AudioClip));
	}

	//Function called when looted
	public void Shrining() 
	{
	    // shrineActivated limits the loot to a single run per shrine, and the box collider is also
	    // turned off below.
	    if (!shrineActivated)
        {
        shrineActivated = true;
        myLight1.SetActive(true);
        myLight2.SetActive(true);
        shrineObject.renderer.material = mat2;
		anim.SetBool("activated", true);
		GetComponent<Barrel>().circleImage.enabled = false;
        Instantiate(takeEffect, player.transform.position, Quaternion.identity);
        StartCoroutine("MyAudio");
		GetComponent<BoxCollider>().enabled = false;
		playerVitalScript.curHP = playerVitalScript.maxHP;
        playerVitalScript.curMP = playerVitalScript.maxMP;
		playerVitalCircleScript.UpdateVitalCircle();
        }
    }

    public IEnumerator MyAudio()
    {
        if (!addedSource)
        {
            addedSource = true;
            AudioSource newMySource = gameObject.AddComponent<AudioSource>();
            newMySource.clip = mySound;
            // This is called after AddComponent so that the new source is among the sources the
            // sound manager finds and sets from the options slider.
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
