/*
 * Keeps the player's Animator bool parameters and a matching set of public mode flags in step, so
 * that right after a mode call exactly one of running, sneaking, attacking, idling, rolling or
 * fainted is set. Each mode method clears every other flag and animator bool, including gotToEnd,
 * before raising its own, and every mode method except Fainted does nothing once fainted is set.
 * Footstep, roll and faint sounds are added as AudioSource components when needed, and Update
 * destroys the footstep and roll sources once their mode ends. Coroutines time the attack lock,
 * the roll's speed burst and cooldown, and the dust effect. Start must run first, since it caches
 * the components and scene objects the other methods use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PlayerAnimations : MonoBehaviour
{
    Animator anim;

    VitalManager vitalScript;
    PlayerPath pathScript;
	
	/// <summary>
	/// These flags mirror the animator bools and are read by other components, for example
	/// FootprintSpawner reads running and rolling to decide which prints to spawn.
	/// </summary>
	public bool running = false;
	public bool rolling = false;
	public bool sneaking = false;
	public bool attacking = false;
	public bool idling = false;
	public bool waking = false;
	public bool fainted = false;
	
	/// <summary>
	/// RollWait clears this for 1.05 s from the start of a roll (0.1 + 0.55 + 0.4), but Roll itself
	/// never reads it.
	/// </summary>
	public bool canRoll = true;
	
	public GameObject rollDust;
	
	public GameObject swordCone;
	
	public bool attackWaiting = false;
	
	
	public AudioClip footStepSound;
	public bool addedFootStepSource = false;
	public AudioSource footStepSource;
	
	public AudioClip rollSound;
	public bool addedRollSource = false;
	public AudioSource rollSource;
	
	public AudioClip faintSound;
	public bool addedFaintSource = false;
	public AudioSource faintSource;
	
	SoundManager soundManagerScript;
	MainMenu mainMenuScript;
	
	PauseMenu pauseMenuScript;
	
    void Start()
    {
        anim = GetComponent<Animator>();
		
        pathScript = GetComponent<PlayerPath>();
		
		// Both assets are loaded by path from a Resources folder, so any value set for these two
		// fields in the inspector is replaced here.
		rollDust = (GameObject)Resources.Load ("effects/RollDust_Effect", typeof(GameObject));
		faintSound = (AudioClip)Resources.Load ("sounds/faint_SOUND", typeof(AudioClip));
		
		mainMenuScript = GameObject.Find ("MainMenuCanvas").GetComponent<MainMenu> (); 
		pauseMenuScript = GameObject.Find ("PauseMenuCanvas").GetComponent<PauseMenu> (); 
		
		soundManagerScript = GameObject.Find ("xSoundManager").GetComponent<SoundManager> (); 
    }
	
	void Update()
	{
	
		
		
		// The source is destroyed and the flag reset whenever the player is not running or the
		// main menu disallows footsteps, so the next Run call adds a fresh source and starts the
		// clip again.
		if(!running || !mainMenuScript.canPlayFootStepSound)
		{
			addedFootStepSource = false;
			Destroy(footStepSource);
		}
		
		// RollWait clears rolling 0.65 s after the roll starts, so the roll sound is cut off at
		// that moment if it is still playing.
		if(!rolling)
		{
			addedRollSource = false;
			Destroy(rollSource);
		}
		
	}

    public void Run()
    {
		if(!fainted)
		{
		
			// At most one footstep source exists at a time, and none is added while paused. Loop
			// is not set, so the clip plays once per source and restarts only after Update has
			// removed the source.
			if(!addedFootStepSource && !pauseMenuScript.gamePaused)
			{
				addedFootStepSource = true;
				var newFootStepSource = gameObject.AddComponent<AudioSource>();
				newFootStepSource.volume = 0.5f;
				newFootStepSource.clip = footStepSound;
				
				
				soundManagerScript.ChangeVolume();
				
				newFootStepSource.Play();
				
				footStepSource = newFootStepSource;
			}
			
			
			
			
			sneaking = false;
			attacking = false;
			idling = false;
			waking = false;
			rolling = false;
			fainted = false;
			
			running = true;
			
			anim.SetBool ("attacking", false);
			anim.SetBool ("idle", false);
			anim.SetBool ("sneaking", false);
			anim.SetBool ("rolling", false);
			anim.SetBool ("fainted", false);
			anim.SetBool ("gotToEnd", false);
			
			anim.SetBool ("running", true);
		}
	}

    public void Sneak()
    {
		if(!fainted)
		{
		
			running = false;
			attacking = false;
			idling = false;
			waking = false;
			rolling = false;
			fainted = false;
			
			sneaking = true;
			
			
			
			anim.SetBool ("attacking", false);
			anim.SetBool ("running", false);
			anim.SetBool ("rolling", false);
			anim.SetBool ("idle", false);
			anim.SetBool ("fainted", false);
			anim.SetBool ("gotToEnd", false);
			
			anim.SetBool ("sneaking", true);
			
			// Sneak is the only mode here that sets the path speed directly. Run and Idling leave
			// whatever speed was set before.
			pathScript.speed = 1.5f;
		}
    }

    public void Attack()
    {
		// The attacking check blocks a retrigger until AttackWait clears the flag 0.05 s later.
		// The animator's attacking bool stays true until another mode call clears it.
		if(!attacking && !fainted)
		{
		
			running = false;
			sneaking = false;
			idling = false;
			waking = false;
			rolling = false;
			fainted = false;
			
			attacking = true;
						
			anim.SetBool ("running", false);
			anim.SetBool ("rolling", false);
			anim.SetBool ("sneaking", false);
			anim.SetBool ("idle", false);
			anim.SetBool ("fainted", false);
			anim.SetBool ("gotToEnd", false);
			
			anim.SetBool ("attacking", true);
			
			
			StartCoroutine("AttackWait");
		
		}
    }
	
	IEnumerator AttackWait() 
    {
        attackWaiting = true;
        yield return new WaitForSeconds(0.05f);
        attackWaiting = false;
		attacking = false;
    }

    public void Idling()
    {
		if(!fainted)
		{
		
			running = false;
			sneaking = false;
			waking = false;
			attacking = false;
			rolling = false;
			fainted = false;
			
			idling= true;
						
			anim.SetBool ("running", false);
			anim.SetBool ("rolling", false);
			anim.SetBool ("sneaking", false);
			anim.SetBool ("attacking", false);
			anim.SetBool ("fainted", false);
			anim.SetBool ("gotToEnd", false);
			
			anim.SetBool ("idle", true);
		}
    }
	
	/// <summary>
	/// Fainted has no guard, so it always takes effect. After it runs, the other mode methods are
	/// locked out, because nothing in this class clears fainted again.
	/// </summary>
	public void Fainted()
    {
	
		running = false;
		sneaking = false;
		idling = false;
		waking = false;
		attacking = false;
		rolling = false;
		fainted = true;
		
		anim.SetBool ("running", false);
		anim.SetBool ("rolling", false);
		anim.SetBool ("sneaking", false);
		anim.SetBool ("attacking", false);
		anim.SetBool ("idle", false);
		anim.SetBool ("gotToEnd", false);
		
		anim.SetBool ("fainted", true);
    }

    public void Roll()
    {
		if(!fainted)
		{
		
			sneaking = false;
			attacking = false;
			idling = false;
			waking = false;
			
			running = false;
			fainted = false;
			rolling = true;
			
			anim.SetBool ("attacking", false);
			anim.SetBool ("idle", false);
			anim.SetBool ("sneaking", false);
			anim.SetBool ("running", false);
			anim.SetBool ("fainted", false);
			anim.SetBool ("gotToEnd", false);
			
			anim.SetBool ("rolling", true);
			
			StartCoroutine("RollWait");
			StartCoroutine("RollDust");
		}
    }
	
	/// <summary>
	/// Timeline from the Roll call: 0.1 s in, the roll sound starts and path speed becomes 8. At
	/// 0.65 s, speed returns to moveSpeed and rolling is cleared. At 1.05 s, canRoll is set again.
	/// </summary>
	IEnumerator RollWait()
	{
	    
		canRoll = false;
		
		yield return new WaitForSeconds(0.1f);
		
		if(!addedRollSource)
		{
			addedRollSource = true;
			var newRollSource = gameObject.AddComponent<AudioSource>();
			newRollSource.clip = rollSound;
			
			
			soundManagerScript.ChangeVolume();
			
			newRollSource.Play();
			
			rollSource = newRollSource;
		}
	    
		pathScript.speed = 8;
		
		yield return new WaitForSeconds(0.55f);
		
		pathScript.speed = pathScript.moveSpeed;
		
		rolling = false;
		
		yield return new WaitForSeconds(0.4f);
		
		canRoll = true;
	}
	
	/// <summary>
	/// The 0.65 s delay matches the moment RollWait ends the speed burst, so the dust appears where
	/// the roll finishes. Height is pinned at 0.3 whatever the player's y is.
	/// </summary>
	IEnumerator RollDust() 
    {
		yield return new WaitForSeconds(0.65f);
		
        Vector3 temp = transform.position;
		temp.x = transform.position.x;
        temp.y = 0.3f;
		temp.z = transform.position.z;
		
		Instantiate(rollDust, temp, Quaternion.identity);
    }
	
	/// <summary>
	/// This must be started with StartCoroutine by another component. Nothing here resets
	/// addedFaintSource, so it plays at most once per lifetime of this component. The pitch is
	/// drawn between 0.9 and 0.95, and playback starts 2.9 s after the call.
	/// </summary>
	public IEnumerator FaintAudio() 
    {
		if(!addedFaintSource)
		{
			addedFaintSource = true;
			
			var newFaintSource = gameObject.AddComponent<AudioSource>();
			newFaintSource.clip = faintSound;
			newFaintSource.pitch = UnityEngine.Random.Range(0.9f,0.95f);
			
			yield return new WaitForSeconds(2.9f);
			
			soundManagerScript.ChangeVolume();
			
			newFaintSource.Play();
			
			faintSource = newFaintSource;
			
			// After waiting the clip's full length, the source is cleared and destroyed. If
			// faintSound failed to load, the clip is null and the source stays on the object.
			if(faintSource.clip != null)
			{
			
				yield return new WaitForSeconds(faintSource.clip.length);
				
				faintSource.clip = null;
				Destroy(faintSource);
			}
		}
    }

}
