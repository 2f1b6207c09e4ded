using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// This is an enemy's melee hitbox. It applies damage at fixed delays into the attack animation,
/// chosen by the enemy's GameObject name.
/// </summary>
public class EnemyMelee : MonoBehaviour 
{ 
	public GameObject player;
	public EnemyMain enemyScript;
	public AIPath pathScript;
	public EnemyAnimations animScript;
	public GameObject thisEnemy;
	public VitalManager playerVitalScript;
	public VitalUI playerVitalUIScript;
	public VitalCircle playerVitalCircleScript;
	private SpellManager spellScript;
	public DealManager dealScript;
	public bool canHit = true;
	public bool hitAA;
	public bool hitting;
	public GameObject hitEffect;
	public bool playerInRange;
	public int damage = 1;
	public GameObject lurkerAttackEffect;
	public GameObject sandEffect;
	public GameObject kingAttackEffect;
	public GameObject crackEffect;
	public GameObject telegraph;
	public GameObject weaponTrail;
	public GameStats statScript;
	public bool changedStats;

	/*Name: Start
	Parameters: Nothing
	Return Type: Void
	Description: Called once when the enemy is initialized*/
	void Start() 
	{
		enemyScript = thisEnemy.GetComponent<EnemyMain>(); 
		animScript = thisEnemy.GetComponent<EnemyAnimations>();
		pathScript = thisEnemy.GetComponent<AIPath>();
		lurkerAttackEffect = (GameObject)Resources.Load("effects/lurkerAttack_Effect", typeof(GameObject));
		kingAttackEffect = (GameObject)Resources.Load("effects/KingAttack_Effect", typeof(GameObject));
		dealScript = GameObject.Find("DealCanvas").GetComponent<DealManager>();
		statScript = GameObject.Find("StatsCanvas").GetComponent<GameStats>();
	}

	/*Name: Update
	Parameters: Nothing
	Return Type: Void
	Description: Called once per frame.*/
	void Update() 
	{ 
		// The player is looked up every frame. If nothing has the tag, player keeps its last
		// value.
		if (GameObject.FindGameObjectWithTag ("Player") != null) 
		{
			player = GameObject.FindGameObjectWithTag ("Player");
			spellScript = player.GetComponent<SpellManager>();
		}
	}

	void OnTriggerStay(Collider other)
	{
		//if the player ducks out, the enemies stop attacking unless its not one of the ones that use an attack animation
		if(other.gameObject.name == "Boy" && !player.GetComponent<SpellManager>().windWalking)
		{
			// When no attack animation is playing, any pending AttackWait is stopped and a new hit
			// is allowed. This is what re-arms canHit after each swing.
			if(!animScript.attacking)
			{
				canHit = true;
				hitting = false;
				StopCoroutine("AttackWait");
			}
		}

		//if the player is in the attack area and isnt windwalking and hasnt attacked recently...
		if(canHit && other.gameObject.name == "Boy" && !player.GetComponent<SpellManager>().windWalking)
		{
			playerInRange = true;
			//and if the attack animation is playing and not fainted...
			if(!enemyScript.fainted &&  animScript.attacking)
			{
				// These references are taken at the moment of the hit. AttackWait reads them, so
				// they must be set before it starts.
				playerVitalScript = other.GetComponent<VitalManager>();
				playerVitalUIScript = playerVitalScript.vitalCanvas.GetComponent<VitalUI>();
				playerVitalCircleScript = other.GetComponent<PlayerMain>().circle.GetComponent<VitalCircle>();
				// canHit is cleared before AttackWait starts, so later OnTriggerStay calls cannot
				// start a second one during the same swing.
				canHit = false;
				hitting = true;
				StartCoroutine("AttackWait");
			}
		}
	}	

	void OnTriggerExit(Collider other)
	{
		//if the player leaves the area, they also stop attacking
		if(other.name == "Boy")
		{
			// Clearing these makes a pending AttackWait skip both the flash and the damage.
			hitting = false;
			playerInRange = false;
		}
	}

	/// <summary>
	/// Names must match exactly; any other enemy skips the delays and is checked for damage at
	/// once. Total swing lengths: CastleGuard 0.55+0.3+0.775 = 1.625 s, Rat 1.167 s, Stumper 1.25
	/// s, Lurker 3.5 s, CastleKing 2.5 s, RabbitThing 1.5 s.
	/// </summary>
	IEnumerator AttackWait()
	{
		//wait for enemy sword 1
		if(thisEnemy.name == "CastleGuard")
		{
			yield return new WaitForSeconds(.55f);
			GetComponent<SwordAudio>().StartCoroutine("SwordSwingAudio");
			yield return new WaitForSeconds(.3f);
		}

		//wait for enemy sword 2
		if(thisEnemy.name == "Rat")
		{
			yield return new WaitForSeconds(.57525f);
			GetComponent<SwordAudio>().StartCoroutine("SwordSwingAudio");
			yield return new WaitForSeconds(.3f);
		}

		//wait for enemy sword 2
		if(thisEnemy.name == "Stumper")
		{
			yield return new WaitForSeconds(.4f);
			GetComponent<SwordAudio>().StartCoroutine("SwordSwingAudio");
		}

		//wait for enemy sword 3
		if(thisEnemy.name == "Lurker")
		{
			yield return new WaitForSeconds(.9f);
			GetComponent<SwordAudio>().StartCoroutine("SwordSwingAudio");
			// Lurker and CastleKing only spawn an effect here; the damage block below excludes
			// them.
			sandEffect = (GameObject)Instantiate(lurkerAttackEffect, transform.position, transform.rotation);
			yield return new WaitForSeconds(.1f);
		}

		//wait for enemy sword 4
		if(thisEnemy.name == "CastleKing")
		{
			yield return new WaitForSeconds(1f);
			GetComponent<SwordAudio>().StartCoroutine("SwordSwingAudio");
			crackEffect = (GameObject)Instantiate(kingAttackEffect, transform.position, transform.rotation);
			yield return new WaitForSeconds(.25f);
		}

		//wait for enemy sword 5
		if(thisEnemy.name == "RabbitThing")
		{
			yield return new WaitForSeconds(.675f);
			GetComponent<SwordAudio>().StartCoroutine("SwordSwingAudio");
			yield return new WaitForSeconds(.075f);
		}

		//if the enemies arent the ones that have an attack animation
		if(thisEnemy.name != "Lurker" && thisEnemy.name != "CastleKing")
		{
			//if the player is still in the hitbox and alive and not invincible and spell not activated...
			if(!enemyScript.fainted && playerInRange && !playerVitalScript.invincible && playerVitalScript.curHP > 0 && !spellScript.aaOn && !spellScript.rorOn)
			{
				//cause flash
				playerVitalScript.StartCoroutine("Flash");
				player.GetComponent<BoyAudio>().StartCoroutine("PlayerGotHitAudio");
			}

			//if not fainted and player is still in hitbox...
			if(!enemyScript.fainted && hitting)
			{
				//if player doesnt have ancient armor...take a point of damage
				if(!playerVitalScript.invincible && !spellScript.aaOn && !spellScript.rorOn)
				{
					// With double damage, damage 1 removes 2 HP.
					if(!dealScript.hasDoubleDmg)
					{
						playerVitalScript.curHP -= damage;
					}
					if(dealScript.hasDoubleDmg)
					{
						playerVitalScript.curHP -= damage*2;
					}
					playerVitalCircleScript.UpdateVitalCircle();
				}

				//if player has ancient armor, do ancient armor stuff....
				if(spellScript.aaOn)
				{
					spellScript.AncientArmorD();
				}

				//if player has rune of reflection, do the stuff to the attacker!
				if(spellScript.rorOn)
				{
					// Reflection costs this enemy exactly 1 HP, whatever damage is set to.
					thisEnemy.GetComponent<VitalManager>().StartCoroutine("Flash");
					thisEnemy.GetComponent<EnemyAudio>().StartCoroutine("HurtAudio");
					thisEnemy.GetComponent<VitalManager>().curHP--;
					thisEnemy.GetComponent<EnemyMain>().circle.GetComponent<VitalCircle>().UpdateVitalCircle();
					spellScript.RuneOfReflectionD();
				}
			}

			//update stats!
			if(playerVitalScript.curHP <= 0 && !changedStats)
			{
				changedStats = true;

				if(!statScript.deathByAdded)
				{
					statScript.deathByAdded = true;

					if(thisEnemy.name == "CastleGuard")
					{
						statScript.deathsByGuard ++;
						statScript.lastDeathBy = "a knight or something...?";
					}
					if(thisEnemy.name == "Rat")
					{
						statScript.deathsByRat ++;
						statScript.lastDeathBy = "one of those humanoid rats";
					}
				}
			}
		}

		//wait for the rest of the animation to finish
		if(thisEnemy.name == "CastleGuard")
		{
			yield return new WaitForSeconds(.775f);
		}

		//wait for the rest of the animation to finish
		if(thisEnemy.name == "Rat")
		{
			yield return new WaitForSeconds(.29175f);
		}

		//wait for the rest of the animation to finish
		if(thisEnemy.name == "Stumper")
		{	
			yield return new WaitForSeconds(.2875f);

			yield return new WaitForSeconds(.5625f);
		}

		//wait for the rest of the animation to finish
		if(thisEnemy.name == "Lurker")
		{
			yield return new WaitForSeconds(2.5f);
		}

		//wait for the rest of the animation to finish
		if(thisEnemy.name == "CastleKing")
		{
			yield return new WaitForSeconds(1.25f);
		}

		//wait for the rest of the animation to finish
		if(thisEnemy.name == "RabbitThing")
		{
			yield return new WaitForSeconds(.75f);
		}

		//endcoroutine
		animScript.attacking = false;
	}
}
