/*
 * A pickup orb. When the player enters its trigger it restores stamina (curHP) or magic (curMP): a
 * mega orb fills the value to max and any other orb adds one. It then plays a clip, spawns a take
 * effect, refreshes the vital UI and the circle, and removes itself after a delay. Start loads the
 * effects and clips and finds the player and GameStats, and OnTriggerEnter relies on those
 * references. gaveVitality limits each orb to a single grant.
 */
using UnityEngine;
using System.Collections;

public class Orb : MonoBehaviour 
{
	public GameObject player;
	public VitalManager playerVitalScript;
	VitalUI playerVitalUIScript;
	VitalCircle playerVitalCircleScript;
	public bool thisIsStaminaOrb;
	public bool thisIsMagicOrb;
	public bool thisIsMegaOrb;
	public GameObject spOrbTakeEffect;
	public GameObject spOrbTakeEffectBig;
	public GameObject mpOrbTakeEffect;
	public GameObject mpOrbTakeEffectBig;

	public AudioClip spSound;
	public AudioClip mpSound;
	public AudioClip megaSPSound;
	public AudioClip megaMPSound;
	public AudioClip orbSound;

	/// <summary>
	/// Set after the first grant, so a later trigger entry gives nothing. In the same call it also
	/// stops the magic block from running after the stamina block has run.
	/// </summary>
	public bool gaveVitality;
	public bool audioPlaying;

	//STATS
	public GameStats statScript;
	/// <summary>
	/// Lets orbsCollected count this orb once, on the first player contact, even if the orb is not
	/// consumed because the vital is already full.
	/// </summary>
	public bool changedStats;
	
	void Start()
	{
		spOrbTakeEffect = (GameObject) Resources.Load("effects/SP_Orb_Take_Effect", typeof(GameObject));
		mpOrbTakeEffect = (GameObject) Resources.Load("effects/MP_Orb_Take_Effect", typeof(GameObject));
		spOrbTakeEffectBig = (GameObject) Resources.Load("effects/SP_Orb_Take_Effect_Big", typeof(GameObject));
		mpOrbTakeEffectBig = (GameObject) Resources.Load("effects/MP_Orb_Take_Effect_Big", typeof(GameObject));
		
		spSound = (AudioClip)Resources.Load("sounds/SOrb1_SOUND", typeof(AudioClip));
		mpSound = (AudioClip)Resources.Load("sounds/MOrb1_SOUND", typeof(AudioClip));
		megaSPSound = (AudioClip)Resources.Load("sounds/OrbBigStam", typeof(AudioClip));
		megaMPSound = (AudioClip)Resources.Load("sounds/OrbBigMag", typeof(AudioClip));

		player = GameObject.FindGameObjectWithTag("Player");
		
		statScript = GameObject.Find("StatsCanvas").GetComponent<GameStats>();
	}

	void OnTriggerEnter(Collider other) 
	{
		if(other.tag == "Player")
		{
			playerVitalScript = other.GetComponent<VitalManager>();
			playerVitalUIScript = playerVitalScript.vitalCanvas.GetComponent<VitalUI>();
			playerVitalCircleScript = other.GetComponent<PlayerMain>().circle.GetComponent<VitalCircle>();

			//STATS
			if(!changedStats)
			{
				changedStats = true;
				statScript.orbsCollected++;
			}

			// An orb is only taken when the vital is below max; a full player leaves it in place
			// for a later touch. For example, curHP 3 of maxHP 5 becomes 4, or 5 for a mega orb.
			if (thisIsStaminaOrb && !gaveVitality && playerVitalScript.curHP < playerVitalScript.maxHP) 
			{
				StartCoroutine("OrbAudio");

				if(thisIsMegaOrb)
				{
					playerVitalScript.curHP = playerVitalScript.maxHP;
					Instantiate(spOrbTakeEffectBig, player.transform.position, Quaternion.identity);
				}
					
				if (!thisIsMegaOrb) 
				{
					playerVitalScript.curHP += 1;
					Instantiate(spOrbTakeEffect, this.transform.position, Quaternion.identity);
				}
				
				playerVitalUIScript.UpdateVitals();
				playerVitalUIScript.StartCoroutine("UpdateVitals2");
				playerVitalCircleScript.UpdateVitalCircle();
				gaveVitality = true;
				StartCoroutine(DestroyThis());
			}
			if (thisIsMagicOrb && !gaveVitality && playerVitalScript.curMP < playerVitalScript.maxMP) 
			{
				StartCoroutine("OrbAudio");

				if(thisIsMegaOrb)
				{
					playerVitalScript.curMP = playerVitalScript.maxMP;
					Instantiate(mpOrbTakeEffectBig, player.transform.position, Quaternion.identity);
				}
					
				if (!thisIsMegaOrb)
				{
					playerVitalScript.curMP += 1;
					Instantiate(mpOrbTakeEffect, this.transform.position, Quaternion.identity);
				}
					
				playerVitalUIScript.UpdateVitals();
				playerVitalUIScript.StartCoroutine("UpdateVitals2");
				playerVitalCircleScript.UpdateVitalCircle();
				gaveVitality = true;
				StartCoroutine(DestroyThis());
			}
		}
	}


	/// <summary>
	/// The audioPlaying flag keeps overlapping calls from restarting the clip. An orb without the
	/// stamina flag falls into the else branch and uses the magic clips.
	/// </summary>
	public IEnumerator OrbAudio()
	{
		if(!audioPlaying)
		{
			audioPlaying = true;

			if(thisIsStaminaOrb)
			{
				if(!thisIsMegaOrb)
					audio.clip = spSound;
				if(thisIsMegaOrb)
					audio.clip = megaSPSound;
			}
			else
			{
				if(!thisIsMegaOrb)
					audio.clip = mpSound;

				if(thisIsMegaOrb)
					audio.clip = megaMPSound;
			}
			
			// The small random pitch range, 0.95 to 1.0, varies repeated pickups slightly.
			audio.pitch = Random.Range(0.95f, 1.0f);
			audio.Play();
			yield return new WaitForSeconds(audio.clip.length);
			audioPlaying = false;
			audio.clip = null;
		}
	}

	/// <summary>
	/// Particle systems are removed at once so the orb stops showing. The parent is kept for 1 s,
	/// or 3.5 s for a mega orb, so the audio source on this object survives while the clip plays.
	/// </summary>
	IEnumerator DestroyThis()
	{
		Destroy(GetComponent<ParticleSystem>());

		// Iterating a Transform visits direct children only, so deeper particle systems keep
		// running until the parent is destroyed.
		foreach (Transform child in transform) 
		{
			Destroy(child.GetComponent<ParticleSystem>());
		}
		if(!thisIsMegaOrb)
			yield return new WaitForSeconds(1.0f);
		if(thisIsMegaOrb)
			yield return new WaitForSeconds(3.5f);
		// The orb must sit under a parent object, because the parent is what gets destroyed.
		Destroy(transform.parent.gameObject);
	}
}
