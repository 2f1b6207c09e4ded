/*
 * Moves a set of bars through the Animator bool "closed" and plays a creak or spike sound when
 * they move. In the tutorial, Start closes the bars at once. Update lowers them the first time the
 * player, already holding hasAncientArmor, presses the key bound to spell 1, and
 * tutorialBarsLowered keeps this to one time.
 */
using UnityEngine;
using System.Collections;

public class BossBars : MonoBehaviour {

	public bool closed;
	public GameObject narrationManager;
	public GameObject soundManager;

	private SoundManager soundManagerScript;
	private SetupLevelGen levelSetupScript;
	private SpellManager spellManagerScript;
	private Remapper remapperScript;

	bool addedSource;

	AudioClip openSound;
	AudioClip closeSound;

	AudioSource openSource;

	public bool tutorialBarsLowered;

	public Animator anim;

	// Use this for initialization
	void Start () 
	{
		narrationManager = GameObject.Find("xNarrationManager");
		soundManager = GameObject.Find("xSoundManager");

		soundManagerScript = soundManager.GetComponent<SoundManager>();
		levelSetupScript = GameObject.Find("xManager").GetComponent<SetupLevelGen>();

		spellManagerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<SpellManager>();

		remapperScript = GameObject.Find("BindCanvas").GetComponent<Remapper>();

		openSound = (AudioClip)Resources.Load("sounds/MetalCreak_SOUND", typeof(AudioClip));
		closeSound = (AudioClip)Resources.Load("sounds/Spikes_SOUND", typeof(AudioClip));

		anim = GetComponent<Animator>();

		if(levelSetupScript.inTutorial)
		{
			CloseBars();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(levelSetupScript.inTutorial && spellManagerScript.hasAncientArmor)
		{
			if(Input.GetKeyDown(remapperScript.kcSpell1) && !tutorialBarsLowered)
			{
				tutorialBarsLowered = true;

				LowerBars();
				StartCoroutine("BarAudio");

			}
		}
	}

	public void CloseBars()
	{
		// Only sets the state; unlike LowerBars it starts no sound.
		anim.SetBool("closed", true);
		closed = true;
	}

	public void LowerBars()
	{
		anim.SetBool("closed", false);
		closed = false;
		StartCoroutine("BarAudio");
	}
	
	/// <summary>
	/// The clip is chosen from closed at the moment of the call. While a clip plays, addedSource
	/// makes further calls return with no sound.
	/// </summary>
	public IEnumerator BarAudio()
	{
		if(!addedSource)
		{
			addedSource = true;
			AudioSource newOpenSource = gameObject.AddComponent<AudioSource>();
			
			if(!closed)
			{
				newOpenSource.clip = openSound;
			}

			if(closed)
			{
				newOpenSource.clip = closeSound;

				// The closing sound starts 0.25 s after the call.
				yield return new WaitForSeconds(0.25f);
			}
			
			soundManagerScript.ChangeVolume();

			newOpenSource.Play();
			openSource = newOpenSource;
			
			yield return new WaitForSeconds(openSource.clip.length);
			openSource.clip = null;
			Destroy(openSource);
			addedSource = false;
		}
	}
}
