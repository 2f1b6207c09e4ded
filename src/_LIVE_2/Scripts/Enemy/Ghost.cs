using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// The ghost chases the player, charges to a point past them, rests for 2 s, and fades then
/// destroys itself once fainted.
/// </summary>
public class Ghost : MonoBehaviour
{ 
	public bool canMove = true;
	public bool markShown;
	public bool fainted;
	public float distanceToPlayer;
	public float attackRange;
	public float noticeRange;

	public float turnSpeed;
	public float moveSpeed;
	public float curMoveSpeed;

	public GameObject player;
	public Vector3 target;
	public bool attacking;
	public bool canDamage = true;
	public int attackAnimationNumber;
	public Animator anim;
	public VitalManager vitalScript;
	public BoxCollider col;
	public GameObject circle;
	public Image uiCircle;
	public bool mouseOver;
	public Transform[] patrolPoints;
	public int currentPoint;
	public float wakeUpTime;

	public bool timerOn;
	public bool waking;

	public PlayerAnimations playerAnimScript;
	public VitalManager playerVitalScript;
	public VitalUI playerVitalUIScript;
	public VitalCircle playerVitalCircleScript;
	private SpellManager spellScript;
	public DealManager dealScript;
	private EnemyMelee meleeScript;
	public GameObject swordCone;
	private EnemyAnimations animScript;
	private EnemyMain enemyScript;
	private Vector3 attackTarget;
	public GameObject debugObject;
	public bool attackWait;
	public GameObject model;
	public bool onTrigger;
	public float chargeSpeed;
	private OptionsMenu optionsScript;
	public bool trapped;
	private Vector3 trapCenter;
	public AudioClip ghostAttackSound;
	public bool audioPlaying;
	public SoundManager soundManagerScript;
	public bool faintStarted;
	private float ghostPitchRand;
	public GameStats statScript;
	public bool changedStats;

	void Start() 
	{ 
		// Pitch is picked once per ghost (1 to 1.15), so each ghost keeps its own howl pitch.
		ghostPitchRand = UnityEngine.Random.Range(1f, 1.15f);
		soundManagerScript = GameObject.Find("xSoundManager").GetComponent<SoundManager>();
		ghostAttackSound = (AudioClip)Resources.Load("sounds/Ghost1", typeof(AudioClip));
		optionsScript = GameObject.Find("OptionsCanvas").GetComponent<OptionsMenu>();
		anim = GetComponent<Animator>();
		vitalScript = GetComponent<VitalManager>();
		col = GetComponent<BoxCollider>();
		player = GameObject.FindGameObjectWithTag("Player");
		playerAnimScript = player.GetComponent<PlayerAnimations>();
		spellScript = player.GetComponent<SpellManager>();
		playerVitalCircleScript = player.GetComponent<PlayerMain>().circle.GetComponent<VitalCircle>();
		dealScript = GameObject.Find("DealCanvas").GetComponent<DealManager>();
		statScript = GameObject.Find("StatsCanvas").GetComponent<GameStats>();
	} 
	
	void Update() 
	{ 
		//follow the player unless trapped
		if(GameObject.FindGameObjectWithTag ("Player") != null && !trapped)
		{
			target = player.transform.position;
		}

		if(trapped)
		{
			// A trapped ghost aims at the recorded spell position at height 1.5 instead of at the
			// player.
			Vector3 temp = transform.position;
			temp.x = trapCenter.x;
			temp.y =  1.5f;
			temp.z = trapCenter.z;
			target = temp;
		}

		animScript = GetComponent<EnemyAnimations>();
		enemyScript = GetComponent<EnemyMain>();

		// Sneaking shrinks noticeRange to 2; otherwise the range comes from EnemyMain.
		if(playerAnimScript.sneaking)
		{
			noticeRange = 2.0f;
		}
		else
		{
			noticeRange = enemyScript.baseNoticeRange;
		}

		if(enemyScript.fainted)
		{
			// Faint is called every frame while fainted; faintStarted makes its body run only
			// once.
			Faint();
		}

		if(!enemyScript.fainted)
		{
			//get  the distance to the player
			distanceToPlayer = Vector3.Distance(transform.position, target);

			//color changing for health circle based off of mouse hover
			if(!enemyScript.fainted && enemyScript.mouseOver)
			{
				uiCircle.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}

			if(!enemyScript.fainted && !enemyScript.mouseOver)
			{
				uiCircle.color = optionsScript.enemyCirclesColor;
			}

			//if the player is within wake up range and not attacking and not fainted and canmove... turn toward player...
			if(canMove && enemyScript.playerNoticed && !trapped)
			{
				Vector3 targetDir = target - transform.position;	
				float targetAngle = Quaternion.LookRotation (targetDir).eulerAngles.y;
				
				//get a rotation based off of that angle
				Quaternion targetRotation = Quaternion.Euler (0, targetAngle, 0);
				//if they arent attacking and are alive, turn with a special amount of speed based off of enemy
				if(!attacking && !enemyScript.fainted)
				{
					transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, turnSpeed * Time.deltaTime);
				}
				//if attacking and taking time before actually attacking faster turning (windup)
				else if (!attackWait)
				{
					transform.LookAt(attackTarget);
				}
			}

			//if the player is in sight and it can move and the player is noticed, OR the player is noticed and can move, then proceed.
			//will run to player for a certain radius when the player is nearer / noticed
			if(enemyScript.playerInSight || ((enemyScript.playerNoticed && canMove) || trapped))
			{
				if((canMove && enemyScript.playerNoticed) || !player.GetComponent<SpellManager>().windWalking)
				{
					// Movement uses enemyScript.distanceToPlayer, not the local field. The ghost
					// closes in only beyond 6 units, with y held at 1.5.
					if(!attacking && enemyScript.distanceToPlayer > 6)
					{
						Vector3 newPos2 = transform.position;
						newPos2.x = transform.position.x;
						newPos2.y = 1.5f;
						newPos2.z = transform.position.z;

						transform.position = Vector3.MoveTowards(newPos2, target, curMoveSpeed * Time.deltaTime);
					}

					//if the enemy is close enough to the player and can move, then have enemy attack if off cooldown
					if(enemyScript.distanceToPlayer <= 6 || (attacking && !attackWait))
					{
						if(!attacking)
						{
							// The charge target lies 4 units past the player along the
							// ghost-to-player line. With the ghost at x=0 and the player at x=10
							// on the same z, attackTarget is x=14.
							Vector3 newPos = transform.position;
							newPos.x = target.x;
							newPos.y = 1.5f;
							newPos.z = target.z;

							Vector3 attackDir = (newPos - transform.position).normalized;

							attackTarget = newPos + attackDir * 4f;
						}
						// A new Attack starts every frame this holds. Each one waits 0.5 s before
						// moving a single step, so charge movement trails these calls by half a
						// second.
						StartCoroutine("Attack");
					}

					//if not attacking, then go run.
					if(!attacking)
					{
						Run();
					}	
				}
		    }

		    //idle anim if the player hasnt been noticed
			if(!enemyScript.playerNoticed && !animScript.idlePlaying)
			{
				animScript.StartCoroutine("Idling");
			}
		}
	} 

	IEnumerator Attack()
	{
		//if the enemy is not waiting before swing and is not stuck to a trap
		if(!attackWait && !trapped)
		{
			attacking = true;
			animScript.running = false;
			animScript.idling = false;
			animScript.fainted = false;
			animScript.attacking = true;

			//wait for animation start before making the howl sound!
			yield return new WaitForSeconds(.5f);

			StartCoroutine("HowlAudio");

			//charge toward the attack target
			Vector3 temp = transform.position;
			temp.x = transform.position.x;
			temp.y = 1.5f;
			temp.z = transform.position.z;

			transform.position = Vector3.MoveTowards(temp, attackTarget, chargeSpeed * Time.deltaTime);

			// The charge ends when the squared horizontal distance is under 2, that is, within
			// about 1.41 units of attackTarget.
			if(Mathf.Pow(transform.position.x - attackTarget.x, 2) + Mathf.Pow(transform.position.z - attackTarget.z, 2) < 2f)
			{
				attacking = false;
				animScript.attacking = false;
				attackWait = true;

				StartCoroutine(AttackWait());
			}
		}

		if(trapped)
		{
			Vector3 temp = transform.position;
			temp.x = trapCenter.x;
			temp.y =  1.5f;
			temp.z = trapCenter.z;
			attackTarget = temp;

			transform.position = Vector3.MoveTowards(transform.position, attackTarget, (chargeSpeed / 2) * Time.deltaTime);
		}
	}

	IEnumerator AttackWait()
	{
		// Stopping by name ends every Attack started by name, including those still in their 0.5 s
		// wait.
		StopCoroutine("Attack");
		animScript.StartCoroutine("Idling");

		//wait for the enemies vulnerable period to pass
		yield return new WaitForSeconds(2.0f);

		// For 2 s, attackWait blocks new charges and the LookAt turning.
		attackWait = false;
	}

	/// <summary>
	/// Contact deals damage at once. damage() then repeats it every second while onTrigger stays
	/// true.
	/// </summary>
	void OnTriggerEnter(Collider other) 
	{
		//if its the player and only gets called once...
		if(other.tag == "Player")
		{
			onTrigger = true;
			playerVitalScript = other.GetComponent<VitalManager>();
			playerVitalUIScript = playerVitalScript.vitalCanvas.GetComponent<VitalUI>();

			dealDamage();
		}

		if(other.tag == "Spell")
		{
			// This records where the spell is, so a trapped ghost is drawn to it.
			trapCenter = other.transform.position;
		}
	}

	void OnTriggerExit(Collider other) 
	{
		if(other.tag == "Player")
		{
			onTrigger = false;
		}
	}

	void dealDamage()
	{
		//if the player isnt windwalking...
		if(!player.GetComponent<SpellManager>().windWalking)
		{
			//if player isnt invincible, cause flash and damage
			if(!playerVitalScript.invincible && canDamage && !enemyScript.fainted && playerVitalScript.curHP > 0)
			{
				if(!playerVitalScript.invincible && !spellScript.aaOn && !spellScript.rorOn)
				{
					// damage() restores canDamage after 1 s and hits again if the player is still
					// in contact.
					StartCoroutine(damage());
					playerVitalScript.StartCoroutine("Flash");
					player.GetComponent<BoyAudio>().StartCoroutine("PlayerGotHitAudio");

					if(!dealScript.hasDoubleDmg)
					{
						playerVitalScript.curHP--;
					}
					if(dealScript.hasDoubleDmg)
					{
						// With double damage, 2 HP is lost instead of 1.
						playerVitalScript.curHP -= 2;
					}
					playerVitalCircleScript.UpdateVitalCircle();
				}

				//can damage on cooldown!
				canDamage = false;
			}

			//if player has ancient armor, do ancient armor stuff....
			if(spellScript.aaOn)
			{
				spellScript.AncientArmorD();

				StartCoroutine(canDamageWait());
			}

			//if player has rune of reflection, do the stuff to the attacker!
			if(spellScript.rorOn)
			{
				GetComponent<VitalManager>().StartCoroutine("Flash");
				GetComponent<EnemyAudio>().StartCoroutine("HurtAudio");
				GetComponent<VitalManager>().curHP--;
				GetComponent<EnemyMain>().circle.GetComponent<VitalCircle>().UpdateVitalCircle();
				spellScript.RuneOfReflectionD();

				StartCoroutine(canDamageWait());
			}

			//update stats!!!
			if(playerVitalScript.curHP <= 0 && !changedStats)
			{
				// deathByAdded is shared between enemies, so only the first enemy to see the death
				// records it.
				if(!statScript.deathByAdded)
				{
					statScript.deathByAdded = true;
					changedStats = true;

					statScript.deathsByGhost ++;
					statScript.lastDeathBy = "a ghost!";
				}
			}
		}
	}

	IEnumerator canDamageWait()
	{
		yield return new WaitForSeconds(1);
		canDamage = true;
	}

	//can damage once per second
	IEnumerator damage()
	{
		yield return new WaitForSeconds(1f);
		canDamage = true;

		if(onTrigger)
		{
			dealDamage();
		}
	}

	void Run()
	{
		if(!animScript.attacking)
		{
			curMoveSpeed = moveSpeed;

			animScript.idling = false;
			animScript.fainted = false;
			animScript.attacking = false;
			animScript.running = true;
		}
	}

	void Walk()
	{
		curMoveSpeed = 1.5f;
		anim.SetBool("attacking", false);
		anim.SetBool("running", false);
		anim.SetBool("walking", true);
	}

	void Faint()
	{
		if(!faintStarted)
		{
			faintStarted = true;
			curMoveSpeed = 0;
			animScript.attacking = false;
			animScript.running = false;
			animScript.idling = false;
			animScript.fainted = true;

			Animator ghostModelAnim = model.GetComponent<Animator>();
			ghostModelAnim.SetTrigger("Fade");

			StartCoroutine("WaitAndDestroy");
		}
	}

	public IEnumerator HowlAudio()
	{
		if(!audioPlaying)
		{
			audioPlaying = true;
			// audioPlaying keeps howls from overlapping; the clip is cleared once its length has
			// passed.
			audio.clip = ghostAttackSound;
			audio.pitch = ghostPitchRand;
			//set volume by options
			soundManagerScript.ChangeVolume();
			audio.Play();
			yield return new WaitForSeconds(audio.clip.length);
			audioPlaying = false;
			audio.clip = null;
		}
	}

	IEnumerator WaitAndDestroy()
	{
		// The 5 s wait gives the Fade animation time to play before the parent and the ghost are
		// destroyed.
		yield return new WaitForSeconds(5f);
		Destroy(transform.parent.gameObject);
		Destroy(gameObject);
	}
}
