/*
 * Damages the player on entering this trigger, at most once per entry: hasDamagedPlayer is set on
 * the hit and cleared in OnTriggerExit. A normal hit flashes the player, plays the hurt audio,
 * takes 1 HP (2 with the double-damage deal) and refreshes the vital circle. With ancient armour
 * active, the armour is hit instead. A killing hit is recorded in the game stats, and
 * TurretDmgAudio plays a one-off hit sound on a temporary AudioSource.
 */
using UnityEngine;
using System.Collections;

public class DmgTrigger : MonoBehaviour {

	public GameObject player;

	private Animator anim;
	private VitalManager playerVitalScript; public VitalUI playerVitalUIScript; 
	private VitalCircle playerVitalCircleScript; private SpellManager spellScript; private DealManager dealScript;
	private SoundManager soundManagerScript;
	
	public bool hasDamagedPlayer;
	public GameObject hitEffect;
	public bool addedDmgSource;
	public AudioSource dmgSource;
	public AudioClip dmgSound;
	public bool thisIsOrangeBeam;
	public GameStats statScript;
	public bool changedStats;

	void Start (){
		addedDmgSource = false;
		soundManagerScript = GameObject.Find("xSoundManager").GetComponent<SoundManager>();
		if (thisIsOrangeBeam) {hitEffect = (GameObject)Resources.Load("effects/HitByBeamBlue", typeof(GameObject));}
		dmgSound = (AudioClip)Resources.Load("sounds/Spell_Ancient_Armor_Hit1_SOUND", typeof(AudioClip));
		dealScript = GameObject.Find ("DealCanvas").GetComponent<DealManager> ();
		// player and spellScript are only set when an object named Player exists at Start;
		// OnTriggerEnter reads spellScript on every player entry.
		if (GameObject.Find ("Player") != null) {
		player = GameObject.FindGameObjectWithTag("Player");
		spellScript = player.GetComponent<SpellManager>();
		}
		statScript = GameObject.Find("StatsCanvas").GetComponent<GameStats>();
	}

	
	// Function if something's inside the trigger
	void OnTriggerEnter (Collider other) {	
		
		// Light legged: the player doesn't trigger traps
		if (other.tag == "Player" && other.GetComponent<PassiveManager>().hasLightLegged && (name == "TrapTrigger" || name == "Trap1Effect(Clone)" || name == "Trap1DoubleEffect(Clone)")) return;
		// Switched off (BossDriller does it while staggering): Unity still sends the message, so it must not hurt
		if (!enabled) return;
		// The player and things to manage that knowledge
		if (other.tag == "Player") {
				
					// These scripts are looked up again on each player entry.
					playerVitalScript = other.GetComponent<VitalManager>();
					playerVitalUIScript = playerVitalScript.vitalCanvas.GetComponent<VitalUI>();
					playerVitalCircleScript = other.GetComponent<PlayerMain>().circle.GetComponent<VitalCircle>();
				 
				if (!playerVitalScript.invincible && !spellScript.aaOn && !hasDamagedPlayer) {
					if (thisIsOrangeBeam) {Instantiate(hitEffect, player.transform.position, Quaternion.identity);}
					hasDamagedPlayer = true;
					
					// The flash and hurt audio play only if HP is above zero before this hit; e.g.
					// at 1 HP the player flashes and then drops to 0, or to -1 with double damage.
					if (playerVitalScript.curHP > 0){
					playerVitalScript.StartCoroutine("Flash");
					player.GetComponent<BoyAudio>().StartCoroutine("PlayerGotHitAudio");}
					
					if (!dealScript.hasDoubleDmg)
					{playerVitalScript.curHP--;}
				
					if (dealScript.hasDoubleDmg)
					{playerVitalScript.curHP = playerVitalScript.curHP - 2;}
					
					playerVitalCircleScript.UpdateVitalCircle();
				}
				
				// AncientArmor damage
				if (!hasDamagedPlayer && spellScript.aaOn) {

					spellScript.AncientArmorD();
					hasDamagedPlayer = true;
				}

				
					
				// A death is counted once per trigger through changedStats and once overall
				// through deathByAdded; trigger names not listed set the flag without adding to
				// any category.
				if (playerVitalScript.curHP <= 0 && !changedStats && !statScript.deathByAdded) {
					{statScript.deathByAdded = true;
						changedStats = true;
						if (name == "GuardianEffect" || name == "Cone") { 
							statScript.deathsByGuardian++;
							statScript.lastDeathBy = "one of those metal guardians";
						}
						if (name == "TrapTrigger" || name == "Trap1Effect(Clone)" || name == "Trap1DoubleEffect(Clone)") {
							statScript.deathsByTraps++;
							statScript.lastDeathBy = "a trap of some sort";
						}
					}}
		}
	}
	
		
	void OnTriggerExit (Collider other) {
		if (other.tag == "Player") {
			hasDamagedPlayer = false;
		}
	}

	/// <summary>
	/// addedDmgSource stops overlapping plays, and the source is removed after the clip's length.
	/// </summary>
	public IEnumerator TurretDmgAudio () {
		if (!addedDmgSource) {
			addedDmgSource = true;
			AudioSource newDmgSource = gameObject.AddComponent<AudioSource> ();
			newDmgSource.clip = dmgSound;
			soundManagerScript.ChangeVolume();
			newDmgSource.Play ();
			dmgSource = newDmgSource;
			yield return new WaitForSeconds (dmgSource.clip.length);
			dmgSource.clip = null; Destroy (dmgSource);
			addedDmgSource = false;
		}
	}
}
