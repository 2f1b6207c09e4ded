/*
 * Drives a three-phase boss: it caches scene objects and effect prefabs on start, then each frame
 * reads health from the VitalManager to choose between the death sequence and the fight. While
 * fighting, Update starts AttackWait to spawn the current phase's projectiles or eye summon, and
 * StaggerWait to time each phase. The two share phaseNumber, the phase-complete flags and
 * staggering. When StaggerWait sets staggering, Update calls Stagger and starts WaitAndWake, which
 * drops the shield, shows the ring canvas for a while, then clears staggering so attacks resume.
 * At zero health FinalBoom and FinalFlashes play the defeat effects, unlock doors, end the music
 * and destroy the boss.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BossFinalHat : MonoBehaviour
{
	#region VARIABLES
	public bool playerNoticed = false;
	public bool markShown = false;
	public bool fainted = false;

	public float distanceToPlayer;
	public float noticeRange;

	public float turnSpeed;

	public float moveSpeed;
	public float curMoveSpeed;

	public bool canMove = true;
	
	public GameObject player;

	public Vector3 target;
	
	//attack variables
	public bool attacking = false;
	public int attackAnimationNumber;
	
	public Animator anim;
	
	public VitalManager vitalScript;

	public BoxCollider col; //big hitCollider that Boomer has that the player's shootbullet colliders can hit

	public GameObject circle; //the circle that shows up around Boomer's head

	public Image uiCircle;

	public bool mouseOver = false;

	public float wakeUpTime;

	
	/// <summary>
	/// Guard that lets Update start WaitAndWake only once per stagger; it starts true, and
	/// WaitAndWake sets it back to true when the stagger ends.
	/// </summary>
	private bool staggering2 = true;

	public bool waking = false;

	public GameObject bomb1;
	public GameObject bomb2;
	public GameObject bomb3;

	public GameObject dropBomb;

	public GameObject shootBurst;

	public Transform shooter;
	public Transform shooter2;
	public Transform shooter3;
	public Transform shooter4;

	public GameObject[] dropBomblocs;

	public GameObject deathBoom;
	public GameObject boom2;

	private Quaternion rot;
	private Quaternion rot2;
	private Quaternion rot3;
	private Quaternion rot4;

	public bool staggering = false;
	/// <summary>
	/// Set when Update starts StaggerWait and cleared by StaggerWait when it sets staggering, so at
	/// most one phase timer runs per attack stretch.
	/// </summary>
	bool staggerWaiting = false;
	public bool deathBoomInstantiated = false;

	public Material normalMaterial;
	public Material flashMaterial;
	public Material staggerMaterial;
	public Material midMaterial;

	public GameObject finalHatModel;

	public WeaponSword swordScript;

	public GameObject stunEffect;

	public bool grown = false;

	public GameObject key;

	/// <summary>
	/// While true, Update leaves the model's material alone, so Flash and FinalFlashes can swap it
	/// without being overwritten each frame.
	/// </summary>
	bool flashing = false;

	public GameObject[] allDoors;
	public Door doorScript;

	public GameObject musicManager;

	public MusicManager musicManagerScript;

	public bool bossMusicStarted = false;
	public bool bossMusicEnded = false;

	OptionsMenu optionsScript;

	public GameObject fsCol;


	public GameObject[] allEnemies;
	public EnemyMain enemyScript;

	public GameObject narrationManager;
	NarrationManager narrationManagerScript;

	public bool changedToStaggerMaterial = false;

	public int rotateSpeed;

	public Quaternion neededRotation;
	public Quaternion interpolatedRotation;

	public bool attackCanStart = false;

	public int attackCount = 0;

	public GameObject shield;

	public bool fakeAttacking;
	
	public Light eyeLight;
	public Light eyeLight2;
	public Light eyeLight3;
	public Light eyeLight4;

	/// <summary>
	/// Current attack pattern: 1 spins and fires from the four shooters, 2 drops bombs at the
	/// DropBombLoc markers, 3 sends the bottom underground and spawns an eye. AttackWait,
	/// StaggerWait and WaitAndWake all change it.
	/// </summary>
	public int phaseNumber;

	public GameObject bottom;
	public Animator bottomAnim;

	public GameObject hatSnow;

	GameObject eye;
	public GameObject printEffect;

	/// <summary>
	/// Set by StaggerWait when a phase's timer finishes; once phase 3 is complete, the next
	/// WaitAndWake or AttackWait resets all three and returns to phase 1.
	/// </summary>
	public bool phase1Complete = false;
	public bool phase2Complete = false;
	public bool phase3Complete = false;

	/// <summary>
	/// Chosen by StaggerWait before each stagger: true after phase 2 shows the ring at once for 10
	/// seconds, false after phase 3 delays it until the bottom has been raised.
	/// </summary>
	public bool showRingRightAway = true;
	#endregion
	#region FUNCTIONS

	void Start()
	{
		// These objects are looked up by name, so the scene must contain OptionsCanvas,
		// xNarrationManager and xMusicManager, or the component reads below throw.
		optionsScript = GameObject.Find ("OptionsCanvas").GetComponent<OptionsMenu> ();

		narrationManager = GameObject.Find ("xNarrationManager");
		narrationManagerScript = narrationManager.GetComponent<NarrationManager> ();
		//first, find all variables that need to be assigned/componentized
		anim = GetComponent<Animator> ();
		
		vitalScript = GetComponent<VitalManager> ();

		col = GetComponent<BoxCollider>();

		//get resource bits

		bomb1 = (GameObject)Resources.Load ("effects/FireBomb1", typeof(GameObject));
		bomb2 = (GameObject)Resources.Load ("effects/GasBomb2", typeof(GameObject));
		bomb3 = (GameObject)Resources.Load ("effects/GasBomb3", typeof(GameObject));

		shootBurst = (GameObject)Resources.Load ("effects/finalHatShootBurst1", typeof(GameObject));

		dropBomb = (GameObject)Resources.Load ("effects/FireDropBomb1", typeof(GameObject));

		deathBoom = (GameObject)Resources.Load ("effects/BoomerDeath_Effect", typeof(GameObject));
		boom2 = (GameObject)Resources.Load ("effects/Boom2_Effect", typeof(GameObject));

		key = (GameObject)Resources.Load ("drops/Key", typeof(GameObject));

		eye = (GameObject)Resources.Load ("enemies/Guardian_Final_Eye(Parent)", typeof(GameObject));

		hatSnow = (GameObject)Resources.Load ("effects/HatSnow1", typeof(GameObject));
		printEffect = (GameObject)Resources.Load ("effects/Hatprint1", typeof(GameObject));
		
		musicManager = GameObject.Find ("xMusicManager");
		musicManagerScript = musicManager.GetComponent<MusicManager> ();

		// bottom is not looked up here, so it has to be assigned before Start runs.
		bottomAnim = bottom.GetComponent<Animator>();

		if (GameObject.Find("fsCol") != null) {
			fsCol = GameObject.Find ("fsCol");
		} 

		// attackCanStart is set once here and not cleared elsewhere in this class, so afterwards
		// Attack's gate rests on attacking and health.
		attackCanStart = true;

		circle.GetComponent<Canvas>().enabled = false;

		shield.SetActive (true);

		stunEffect.SetActive (false);

		eyeLight.color = new Color (1f, 0.463f, 0.078f, 1f);
		eyeLight2.color = new Color (1f, 0.463f, 0.078f, 1f);
		eyeLight3.color = new Color (1f, 0.463f, 0.078f, 1f);
		eyeLight4.color = new Color (1f, 0.463f, 0.078f, 1f);
		// Slots 1 to 8 are filled to match AttackWait's drop loop, which reads indexes 1 through
		// 8, so the assigned array needs at least nine elements.
		dropBomblocs [1] = GameObject.Find ("DropBombLoc1");
		dropBomblocs [2] = GameObject.Find ("DropBombLoc2");
		dropBomblocs [3] = GameObject.Find ("DropBombLoc3");
		dropBomblocs [4] = GameObject.Find ("DropBombLoc4");
		dropBomblocs [5] = GameObject.Find ("DropBombLoc5");
		dropBomblocs [6] = GameObject.Find ("DropBombLoc6");
		dropBomblocs [7] = GameObject.Find ("DropBombLoc7");
		dropBomblocs [8] = GameObject.Find ("DropBombLoc8");

		phaseNumber = 1;
	}
	
	void Update()
	{
		// The player is searched for every frame; if none is tagged, the previous reference is
		// kept and used for target below.
		if (GameObject.FindGameObjectWithTag ("Player") != null) {
			player = GameObject.FindGameObjectWithTag ("Player");
			swordScript = player.transform.Find ("SwordCone").GetComponent<WeaponSword>();
		}

		target = player.transform.position;

		// fainted is recomputed from health each frame, so it follows curHP in both directions.
		if (vitalScript.curHP <= 0) {
			fainted = true;
		}

		if (vitalScript.curHP > 0) {
			fainted = false;
		}

		if (fainted) {

			circle.GetComponent<Canvas> ().enabled = false;

			shield.SetActive (false);

			stunEffect.SetActive (false);

			anim.SetBool("attacking", false);
			anim.SetBool("fainted", true);
			col.enabled = false;
			swordScript.enemyInRange = false;

			stunEffect.SetActive(false);
			
			// deathBoomInstantiated makes the death effect and the two ending coroutines start
			// only on the first fainted frame, even though this branch runs on every frame after
			// that.
			if(deathBoomInstantiated == false)
			{
				Instantiate(deathBoom, transform.position, Quaternion.identity);
				StartCoroutine("FinalBoom");
				StartCoroutine("FinalFlashes");
				deathBoomInstantiated = true;
			}

			GetComponent<CharacterController>().enabled = false;

			circle.SetActive (false);
		}


		if(!fainted)
		{
			col.enabled = true;

			distanceToPlayer = Vector3.Distance(transform.position, target);

			// The ring turns white while the cursor is over the boss and otherwise uses the colour
			// chosen in the options menu.
			if(!fainted && mouseOver)
			{
				uiCircle.color = new Color(1f, 1f, 1f, 1f);
			}
			if(!fainted && !mouseOver)
			{
				uiCircle.color = optionsScript.enemyCirclesColor;
			}
			
			//behavior decisions play out here
			if(canMove)
			{
				// Once set, playerNoticed stays true here even if the player moves back out of
				// noticeRange.
				if(distanceToPlayer <= noticeRange)
				{
					playerNoticed = true;
				}
				
				// bossMusicStarted limits the crossfade to boss music to a single call.
				if(playerNoticed && !bossMusicStarted)
				{
					bossMusicStarted = true;
					
					if(musicManagerScript.musicOn)
					{
						musicManagerScript.CrossFadeMusic(musicManagerScript.bossMusic, 0.5f);
					}
					
					if(!musicManagerScript.musicOn)
					{
						musicManagerScript.CrossFadeMusic(musicManagerScript.bossMusic, 0.5f);
					}
					
				}

				// On each frame after the boss has noticed the player, every object tagged Enemy
				// has its EnemyMain notice, sight and range flags cleared.
				if(playerNoticed)
				{
					allEnemies = GameObject.FindGameObjectsWithTag("Enemy");
					
					foreach(GameObject enemy in allEnemies)
					{
						if(enemy != null)
						{
							enemyScript = enemy.GetComponent<EnemyMain>();
							enemyScript.playerNoticed = false;
							enemyScript.playerInSight = false;
							enemyScript.playerInRange = false;
						}
					}
				}
			}

			if(playerNoticed && canMove)
			{
				playerNoticed = true;

				// curMoveSpeed becomes moveSpeed only while the player is farther than 2 units;
				// Stagger sets it to zero.
				if(canMove && playerNoticed && !staggering && distanceToPlayer > 2f)
				{
					curMoveSpeed = moveSpeed;

					if(distanceToPlayer <= 2f)
					{
						curMoveSpeed = 0;
					}
				}
			}

			// Attack runs every frame outside a stagger to keep the animator bools matched to the
			// phase; StaggerWait is started only when no phase timer is already pending.
			if(playerNoticed && canMove && !staggering)
			{
				Attack();

				if(!staggerWaiting)
				{
					staggerWaiting = true;
					StartCoroutine("StaggerWait");
				}

			}

			// Stagger is applied on every frame of the stagger, which keeps attacking false so
			// Attack can start a fresh AttackWait once the stagger ends.
			if(staggering)
			{
				Stagger();

				if(staggering2)
				{
					staggering2 = false;
					StartCoroutine(WaitAndWake());
				}
			}

			else
			{
				// At or below half health the model uses midMaterial; for example, with maxHP 100
				// the switch happens at curHP 50.
				if(vitalScript.curHP > vitalScript.maxHP/2 && !flashing)
				{
					finalHatModel.renderer.material = normalMaterial;
				}

				if(vitalScript.curHP <= vitalScript.maxHP/2 && !flashing)
				{
					finalHatModel.renderer.material = midMaterial;
				}
			}
		}

		// Turns toward the player at rotateSpeed degrees per second; with rotateSpeed 200 and a
		// 0.02 second frame, the hat turns at most 4 degrees that frame.
		if(fakeAttacking)
		{
				//Hat's rotation towards Player
			neededRotation = Quaternion.LookRotation(target - transform.position);
			transform.rotation = Quaternion.RotateTowards(transform.rotation, neededRotation, Time.deltaTime * rotateSpeed);
		}
	}

	//wake up staggering condition
	public IEnumerator WaitAndWake()
	{
		// Runs once per stagger: it switches to the stagger look, drops the shield and shows the
		// stun effect, then keeps staggering true until the ring has been shown. Both branches
		// take about 10 seconds in total.
		if(!fainted)
		{
			if(!changedToStaggerMaterial)
			{
				finalHatModel.renderer.material = staggerMaterial;
				changedToStaggerMaterial = true;

			}

			eyeLight.color = new Color(0.96f, 0.195f, 0.04f, 1f);
			eyeLight2.color = new Color(0.96f, 0.195f, 0.04f, 1f);
			eyeLight3.color = new Color(0.96f, 0.195f, 0.04f, 1f);
			eyeLight4.color = new Color(0.96f, 0.195f, 0.04f, 1f);

			shield.SetActive(false);

			stunEffect.SetActive (true);

			// Same phase handling as AttackWait: a stagger after phase 2 moves on to phase 3, and
			// one after a completed phase 3 resets the cycle to phase 1.
			if(phaseNumber == 2)
			{
				phaseNumber = 3;
			}

			if(phaseNumber == 3 && phase3Complete)
			{
				phase1Complete=false;
				phase2Complete=false;
				phase3Complete=false;

				phaseNumber=1;
			}

			// After phase 3 the bottom may still be underground, so it is raised first and the
			// ring only appears 4 seconds into the stagger.
			if(showRingRightAway==false)
			{
				print ("phasenumber is 3, wait a bit before revealing ring");
				//can show ring later on
				yield return new WaitForSeconds(3);

					if(bottomAnim.GetBool("underground"))
					{
						bottomAnim.SetBool("underground", false);
					}

				yield return new WaitForSeconds(1);

				circle.GetComponent<Canvas>().enabled = true;

				yield return new WaitForSeconds(6f);

			}
			
			if(showRingRightAway == true)
			{
				print ("phasenumber is 1 or two, reveal ring right away");
				circle.GetComponent<Canvas>().enabled = true;
				yield return new WaitForSeconds(10f);
			}
			
			// Clearing these lets Update start the next StaggerWait and AttackWait, and lets a
			// later stagger start WaitAndWake again.
			staggering = false;

			staggering2 = true;
			
			changedToStaggerMaterial = false;
		}
	}

	/// <summary>
	/// Defeat sequence: eye lights go off; after 4.8 seconds come the explosion, key drop, win
	/// narration, door unlocks, lowered boss bars, release of enemies from the boss fight and a
	/// music fade-out. The model is then hidden, and 2 seconds later the parent and this object are
	/// destroyed.
	/// </summary>
	public IEnumerator FinalBoom()
	{
		eyeLight.color = new Color(0, 0, 0, 0);
		eyeLight2.color = new Color(0, 0, 0, 0);
		eyeLight3.color = new Color(0, 0, 0, 0);
		eyeLight4.color = new Color(0, 0, 0, 0);

		yield return new WaitForSeconds(4.8f);

		Instantiate (boom2, transform.position, Quaternion.identity);
		Instantiate (key, transform.position, Quaternion.identity);

		narrationManagerScript.FinalBossWinLines();

		allDoors = GameObject.FindGameObjectsWithTag("Door");
		
		foreach(GameObject door in allDoors)
		{
			if(door != null)
			{
				doorScript = door.GetComponent<Door>();
				doorScript.UnlockThis();
			}
		}

		if(GameObject.Find("BossBars") != null)
		{
			GameObject.Find ("BossBars").GetComponent<BossBars>().LowerBars();
		}
		
		allEnemies = GameObject.FindGameObjectsWithTag("Enemy");
		
		foreach(GameObject enemy in allEnemies)
		{
			if(enemy != null)
			{
				enemyScript = enemy.GetComponent<EnemyMain>();
				enemyScript.playerFightingBoss = false;
			}
		}

		if(!bossMusicEnded)
		{
			bossMusicEnded = true;

			if(musicManagerScript.musicOn)
			{
				musicManagerScript.CrossFadeMusic(null, 1f);
			}
			
			if(!musicManagerScript.musicOn)
			{
				musicManagerScript.CrossFadeMusic(null, 1f);
			}
		}

		if(fsCol != null)
		{
			fsCol.collider.enabled = false;
		}

		finalHatModel.renderer.enabled = false;

		yield return new WaitForSeconds(2);
		
		// The parent is destroyed before this object, so the boss must sit under a parent
		// transform.
		Destroy(transform.parent.gameObject);
		
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Shows flashMaterial for 0.15 seconds and then staggerMaterial at any health, with flashing
	/// set so Update does not replace the material meanwhile.
	/// </summary>
	public IEnumerator Flash()
	{
		if(vitalScript.curHP > vitalScript.maxHP/2)
		{
			flashing = true;
			finalHatModel.renderer.material = flashMaterial;
			yield return new WaitForSeconds(0.15f);
			finalHatModel.renderer.material = staggerMaterial;
			flashing = false;
		}
		
		if(vitalScript.curHP <= vitalScript.maxHP/2)
		{
			flashing = true;
			finalHatModel.renderer.material = flashMaterial;
			yield return new WaitForSeconds(0.15f);
			finalHatModel.renderer.material = staggerMaterial;
			flashing = false;
		}
	}
	
	/// <summary>
	/// Flickers ten times with a random 0.1 to 0.3 second hold used for both halves of each
	/// flicker, so the loop lasts 2 to 6 seconds. It then ends on flashMaterial and leaves flashing
	/// true.
	/// </summary>
	public IEnumerator FinalFlashes()
	{
		flashing = true;

		for(int i = 0; i < 10; i++)
		{
			float rand = Random.Range (0.1f, 0.3f);
			finalHatModel.renderer.material = flashMaterial;
			yield return new WaitForSeconds(rand);
			finalHatModel.renderer.material = staggerMaterial;
			yield return new WaitForSeconds(rand);
		}
		yield return new WaitForSeconds (0.6f);
		
		finalHatModel.renderer.material = flashMaterial;

	}
		
	#endregion
	
	#region CONDITIONS


	/// <summary>
	/// Sets the animator bools for the current phase on each call and starts AttackWait when none
	/// is running; attacking stays true until Stagger clears it, so each attack stretch gets one
	/// AttackWait.
	/// </summary>
	void Attack()
	{
		if(phaseNumber == 1 || phaseNumber == 3)
		{
			anim.SetBool ("staggering", false);
			anim.SetBool ("attacking2", false);
			anim.SetBool("attacking", true);

		}

		if(phaseNumber == 2)
		{
			anim.SetBool ("staggering", false);
			anim.SetBool ("attacking", false);
			anim.SetBool ("attacking2", true);

		}

		if(attackCanStart && !attacking && vitalScript.curHP > 0)
		{
			if(phaseNumber == 1 || phaseNumber == 3)
			{
				attacking = true;
				StartCoroutine("AttackWait");

			}

			if(phaseNumber == 2)
			{
				attacking = true;
				StartCoroutine("AttackWait");
			}
		}

		// In phase 1 the hat spins about world up at rotateSpeed degrees per second, which
		// StaggerWait sets to 200.
		if(attacking && phaseNumber == 1)
		{
			transform.Rotate(Vector3.up * Time.deltaTime * rotateSpeed, Space.World);
		}

	}

	/// <summary>
	/// Called every frame while staggering: stops the attack animations and movement, and clears
	/// attacking so the next Attack call starts a new AttackWait.
	/// </summary>
	void Stagger()
	{
		attacking = false;
		anim.SetBool("attacking", false);
		anim.SetBool ("attacking2", false);
		anim.SetBool("staggering", true);
		curMoveSpeed = 0;
	}

	/// <summary>
	/// Undoes the stagger visuals first, then runs the pattern for the current phase. Each phase
	/// check reads phaseNumber as it stands at that point, so if StaggerWait advances the phase
	/// during a pattern, the next phase's pattern can follow in the same run.
	/// </summary>
	IEnumerator AttackWait()
	{
		circle.GetComponent<Canvas>().enabled = false;

		shield.SetActive (true);
		
		stunEffect.SetActive (false);

		if(phaseNumber == 2)
		{
			phaseNumber = 3;
		}

		if(phaseNumber == 3 && phase3Complete)
		{
			phase1Complete=false;
			phase2Complete=false;
			phase3Complete=false;
			
			phaseNumber=1;
		}

		///first phase
		if(phaseNumber == 1 && !staggering)
		{
			// 70 volleys 0.2 seconds apart last 14 seconds, the same as StaggerWait's phase 1
			// timer; each volley fires one bomb from every shooter along its facing.
			for(int i = 0; i < 70; i++)
			{
				rot = shooter.rotation;
				rot2 = shooter2.rotation;
				rot3 = shooter3.rotation;
				rot4 = shooter4.rotation;

				Instantiate (bomb1, shooter.position, rot);

				Instantiate (bomb1, shooter2.position, rot2);
				
				Instantiate (bomb1, shooter3.position, rot3);
				
				Instantiate (bomb1, shooter4.position, rot4);

				yield return new WaitForSeconds (0.2f);
			}
		}

		///drop bombs phase
		if(phaseNumber == 2 && !staggering)
		{

			Debug.Log ("phase number 2 dropbombs");
			yield return new WaitForSeconds (0.5f);
			// After a 0.5 second lead-in, five passes over the eight markers at 0.25 seconds each
			// give 40 bombs over 10 seconds.
			for(int z = 0; z < 5; z++)
			{
				for(int i = 1; i < 9; i++)
				{
					Instantiate (dropBomb, dropBomblocs[i].transform.position, dropBomblocs[i].transform.rotation);
					yield return new WaitForSeconds (0.25f);
				}
			}
				
		}

		if(phaseNumber == 3 && !staggering)
		{
			// The eye spawns at y 0 and the snow and print effects at y 0.2, all at the hat's
			// current x and z.
			Vector3 eyeSpawnLocation = transform.position;
			eyeSpawnLocation.x = transform.position.x;
			eyeSpawnLocation.y = 0;
			eyeSpawnLocation.z = transform.position.z;

			Vector3 snowSpawnLocation = transform.position;
			snowSpawnLocation.x = transform.position.x;
			snowSpawnLocation.y = 0.2f;
			snowSpawnLocation.z = transform.position.z;

			bottomAnim.SetBool("underground", true);

			yield return new WaitForSeconds(0.25f);
			Instantiate (hatSnow, snowSpawnLocation, Quaternion.identity);
			Instantiate (printEffect, snowSpawnLocation, Quaternion.identity);

			yield return new WaitForSeconds(1);
			Instantiate (eye, eyeSpawnLocation, Quaternion.identity);

			
		}
	}

	/// <summary>
	/// Phase timer: phase 1 runs 14 seconds and moves to phase 2, which runs 8.5 seconds and then
	/// starts a stagger. That stagger flag stops the phase 3 check in the same run, so phase 3's 16
	/// seconds run in the next StaggerWait, after the stagger ends.
	/// </summary>
	IEnumerator StaggerWait()
	{
		eyeLight.color = new Color(1f, 0.463f, 0.078f, 1f);
		eyeLight2.color = new Color(1f, 0.463f, 0.078f, 1f);
		eyeLight3.color = new Color(1f, 0.463f, 0.078f, 1f);
		eyeLight4.color = new Color(1f, 0.463f, 0.078f, 1f);

		//attacks until on first phase, then makes him stop for a while
		if(phaseNumber == 1 && !phase1Complete && !staggering)
		{
			rotateSpeed = 200;

			yield return new WaitForSeconds(14);

			phase1Complete = true;
			phaseNumber = 2;
		}
		//now, attack until phase 2, then stagger...
		if(phaseNumber == 2 && !phase2Complete && !staggering)
		{
			Debug.Log ("phase number 2 stagger wait");
			yield return new WaitForSeconds (0.5f);
			yield return new WaitForSeconds(8);

			phase2Complete = true;
			phaseNumber = 3;
			showRingRightAway = true;
			
			staggering = true;
			staggerWaiting = false;
		}

		//now, attack until phase 3, then reveal!
		if(phaseNumber == 3 && !phase3Complete && !staggering)
		{
			yield return new WaitForSeconds(16);

			phase3Complete = true;
			
			// With showRingRightAway false, WaitAndWake raises the bottom before the ring appears,
			// and phase3Complete makes it reset the cycle to phase 1.
			showRingRightAway = false;

			staggering = true;
			staggerWaiting = false;
		}
	}

	#endregion
}
