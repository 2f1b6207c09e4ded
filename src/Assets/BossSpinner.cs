/*
 * Runs a boss enemy that, once the player comes within noticeRange, cycles through timed phases: a
 * nine-second phase of three aimed swings, a thirteen-second whirlwind phase, then a six-second
 * stagger in which its shield drops. Update drives it all each frame. It calls Attack to set
 * animator flags and start AttackWait, and starts StaggerWait once per cycle. StaggerWait advances
 * phaseNumber and finally sets staggering, which makes Update call Stagger and start WaitAndWake.
 * Flags such as attacking, staggerWaiting and staggering2 keep each coroutine from starting twice,
 * and when curHP reaches zero FinalBoom plays the death sequence, unlocks doors, drops a key and
 * destroys the boss.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BossSpinner : MonoBehaviour {
	
	// NAV STUFF
	public bool playerNoticed; public bool canMove = true; public bool fainted;
	public float distanceToPlayer; public float noticeRange; public float turnSpeed; public float moveSpeed; public float curMoveSpeed;
	public GameObject player; public Vector3 target;

	// ATTACKS
	public bool attacking; public int attackAnimationNumber; public Animator anim;
	
	// COLLIDERS
	public VitalManager vitalScript; public BoxCollider col; public GameObject circle; public Image uiCircle; public bool mouseOver;

	// STAGGERING
	public float wakeUpTime; public bool waking;

	// EFFECTS
	public GameObject attackEffect1; public GameObject attackEffect2; public GameObject attackEffect3;
	public GameObject deathBoom; public GameObject boom2;
	/// <summary>
	/// staggering2 starts true so the first stagger can start WaitAndWake; staggerWaiting keeps
	/// StaggerWait from being started more than once per cycle.
	/// </summary>
	public bool staggering; public bool staggering2 = true; private bool staggerWaiting;
	public bool deathBoomInstantiated;

	// MATERIALS
	public Material normalMaterial; public Material flashMaterial; public Material staggerMaterial; public Material midMaterial;
	public GameObject spinnerModel;

	// SCRIPTS
	public WeaponSword swordScript; public GameObject stunEffect; public GameObject key;

	// FLASHING
	private bool flashing;

	// FINAL STUFF
	public GameObject[] allDoors; public Door doorScript;
	public GameObject musicManager; public MusicManager musicManagerScript; 
	public bool bossMusicStarted; public bool bossMusicEnded;
	private OptionsMenu optionsScript; public GameObject fsCol;
	public GameObject[] allEnemies; public EnemyMain enemyScript;
	private SpinnerAudio audioScript;

	// NARRATION
	public GameObject narrationManager; private NarrationManager narrationManagerScript;

	// PHASES
	public bool changedToStaggerMaterial; public int rotateSpeed;
	public Quaternion neededRotation; public Quaternion interpolatedRotation;
	public bool attackCanStart; public int attackCount;
	public GameObject shield;
	public bool fakeAttacking;
	public Light eyeLight;
	/// <summary>
	/// phaseNumber is tested for 1, 2 and 3, but this class only ever assigns 1 and 2.
	/// </summary>
	public int phaseNumber; public bool phase1Complete; public bool phase2Complete;
	public bool phase3Complete;
	public bool phase2Idle;
	/// <summary>
	/// rotationLocked freezes turning in Attack during the short wind-up right before each phase-1
	/// swing effect spawns.
	/// </summary>
	public bool rotationLocked;

	public VitalManager playerVitalScript;
	private Cheats cheatScript;
	private CameraEffectManager cameraEffectScript;
    // Use this for initialization
    void Start () {
		// Every lookup here uses a fixed scene object name; those objects must exist when Start
		// runs or the chained GetComponent calls throw.
		optionsScript = GameObject.Find("OptionsCanvas").GetComponent<OptionsMenu>();
		narrationManager = GameObject.Find("xNarrationManager");
		narrationManagerScript = narrationManager.GetComponent<NarrationManager>();
		playerVitalScript = GameObject.FindGameObjectWithTag("Player").GetComponent<VitalManager>();
		cheatScript = GameObject.Find("xManager").GetComponent<Cheats>();
		cameraEffectScript = GameObject.Find("Effect Camera").GetComponent<CameraEffectManager>();
		anim = GetComponent<Animator>();
		vitalScript = GetComponent<VitalManager>();
		audioScript = GetComponent<SpinnerAudio>();
		col = GetComponent<BoxCollider>();
		attackEffect1 = (GameObject)Resources.Load("effects/SpinnerEffect1", typeof(GameObject));
		attackEffect2 = (GameObject)Resources.Load("effects/SpinnerWhirlwind", typeof(GameObject));
		attackEffect3 = (GameObject)Resources.Load("effects/SpinnerEffect3", typeof(GameObject));
		deathBoom = (GameObject)Resources.Load("effects/BoomerDeath_Effect", typeof(GameObject));
		boom2 = (GameObject)Resources.Load("effects/Boom2_Effect", typeof(GameObject));
		key = (GameObject)Resources.Load("drops/Key", typeof(GameObject));
		musicManager = GameObject.Find("xMusicManager");
		musicManagerScript = musicManager.GetComponent<MusicManager>();
		// fsCol is optional; FinalBoom only disables its collider when it was found here.
		if (GameObject.Find ("fsCol") != null) {
			fsCol = GameObject.Find ("fsCol");}
		attackCanStart = true;
		circle.GetComponent<Canvas>().enabled = false;
		
		// The boss starts shielded with a green eye; WaitAndWake swaps these for the vulnerable
		// look during a stagger.
		shield.SetActive(true);
		stunEffect.SetActive(false);
		eyeLight.color = new Color(0.515f,1f,0.175f,1f);

		phaseNumber = 1;
    }
	
	// Update is called once per frame
	void Update () {
		// The player and its SwordCone are re-fetched every frame; if no Player-tagged object
		// exists, the previous reference is kept.
		if (GameObject.FindGameObjectWithTag("Player") != null) {
			player = GameObject.FindGameObjectWithTag("Player");
			swordScript = player.transform.Find("SwordCone").GetComponent<WeaponSword>();
			}
		
		target = player.transform.position;
				
		// Si le vital, c'est 0, ça veut dire que l'ennemi est fainted
		if (vitalScript.curHP <= 0) {
			fainted = true;
		}
		if (vitalScript.curHP > 0) {
			fainted = false;
		}
		
		if (fainted) {
			circle.GetComponent<Canvas>().enabled = false;
			shield.SetActive(false);
			stunEffect.SetActive(false);
			anim.SetBool ("attacking", false);
			anim.SetBool ("attacking2", false);
			anim.SetBool ("running", false);
			anim.SetBool("fainted",true);
			col.enabled = false;
			swordScript.enemyInRange = false;
			stunEffect.SetActive(false);
			// deathBoomInstantiated makes the explosion and FinalBoom run only once, although this
			// block repeats every frame while fainted.
			if (!deathBoomInstantiated) {
			Instantiate(deathBoom, transform.position, Quaternion.identity);			
			StartCoroutine("FinalBoom");
			audioScript.finalBoom = true;
			deathBoomInstantiated = true;
			}
			GetComponent<CharacterController>().enabled = false;
			circle.SetActive(false);
		}
		
		
		if (!fainted) {
		col.enabled = true;
		// DISTANCE TO PLAYER
		distanceToPlayer = Vector3.Distance (transform.position, target);
		
		//Vital color
		if (!fainted && mouseOver) {
			uiCircle.color = new Color(1f, 1f, 1f, 1f);
		}
		if (!fainted && !mouseOver) {
			uiCircle.color = optionsScript.enemyCirclesColor;
		}
		
		//////////////////// FOLLOWS THE PLAYER AND STARTS THINGS WHEN THE PLAYER GETS CLOSE ///////////////////////////////
		if (canMove) {		
			// Once set, playerNoticed is never cleared here, so leaving noticeRange later does not
			// end the fight.
			if (distanceToPlayer <= noticeRange){
				playerNoticed = true;
			}
			// bossMusicStarted makes the crossfade to boss music happen once.
			if (playerNoticed && !bossMusicStarted) {bossMusicStarted = true;
				if (musicManagerScript.musicOn) {
					musicManagerScript.CrossFadeMusic(musicManagerScript.bossMusic,0.5f);
					}
				if (!musicManagerScript.musicOn) {
					musicManagerScript.CrossFadeMusic(musicManagerScript.bossMusic,0.5f);
					}
				}
			
			// While the boss is engaged, every Enemy-tagged object has its notice, sight and range
			// flags cleared each frame.
			if (playerNoticed) {allEnemies = GameObject.FindGameObjectsWithTag("Enemy");
					foreach (GameObject enemy in allEnemies) {
						if (enemy != null) {
						enemyScript = enemy.GetComponent<EnemyMain>();
						enemyScript.playerNoticed = false; enemyScript.playerInSight = false; enemyScript.playerInRange = false;
						}
					}
					
			}
		}
		////////////////////////////////////////////////////////////////////////////////////////////////////	
		
		
		////// MULTIPLE IF

		if (playerNoticed && canMove) {

			playerNoticed = true;
		}
		
		if (playerNoticed && canMove)
		{
			if (canMove && playerNoticed && !staggering && distanceToPlayer > 2) {
				curMoveSpeed = moveSpeed;
				if (distanceToPlayer <= 2) {
					curMoveSpeed = 0;
				}
			}
		}
				
		// Attack must run before StaggerWait starts. Both coroutines run synchronously up to their
		// first yield, so after a stagger AttackWait resets phaseNumber to 1 and clears
		// phase2Complete before StaggerWait checks them. Otherwise StaggerWait would find phase 2
		// already complete and end at once.
		if (playerNoticed && canMove && !staggering)
		{
			Attack ();
			if (!staggerWaiting) {staggerWaiting = true; StartCoroutine("StaggerWait");}
		}
		
		
		// Stagger is reapplied every frame to keep attacks stopped, while staggering2 lets
		// WaitAndWake start only once per stagger.
		if (staggering) {
			Stagger();
			if (staggering2) {
				staggering2 = false;
				StartCoroutine(WaitAndWake());
			}
		}
		
		// While flashing, the material is left alone so a flash is not overwritten. Example: with
		// maxHP 10, the boss switches to midMaterial once curHP reaches 5.
		if (!staggering) {
			if (vitalScript.curHP > vitalScript.maxHP/2 && !flashing) {spinnerModel.GetComponent<Renderer>().material = normalMaterial;}
			if (vitalScript.curHP <= vitalScript.maxHP/2 && !flashing) {spinnerModel.GetComponent<Renderer>().material = midMaterial;}
		}
		
		}
		
		// This sits outside the !fainted block; during WaitAndWake's first half second it turns
		// the boss toward the player at up to rotateSpeed degrees per second.
		if (fakeAttacking) {neededRotation = Quaternion.LookRotation(target - transform.position);
			transform.rotation = Quaternion.RotateTowards(transform.rotation, neededRotation, Time.deltaTime * rotateSpeed);}

	}
	
	/// <summary>
	/// The stagger timeline runs 0.5 s of turning toward the player, then 1.5 s more, then 6 s
	/// vulnerable (stagger material, red eye, health circle shown, shield off, stun effect on), 8 s
	/// in all. It then restores the shielded state and clears staggering so Update resumes
	/// attacking.
	/// </summary>
	public IEnumerator WaitAndWake () {
		if (!fainted) {
		fakeAttacking = true;
		yield return new WaitForSeconds(0.5f);
		fakeAttacking = false;
		yield return new WaitForSeconds(1.5f);
		
		if (!changedToStaggerMaterial) {
			spinnerModel.GetComponent<Renderer>().material = staggerMaterial;
			changedToStaggerMaterial = true;
		}
		
		eyeLight.color = new Color(0.96f,0.195f,0.04f,1f);
		circle.GetComponent<Canvas>().enabled = true;		
		
		shield.SetActive(false);
		stunEffect.SetActive(true);
		yield return new WaitForSeconds(6);
		staggering = false; staggering2 = true;
		changedToStaggerMaterial = false;
		phase2Idle = false;
		circle.GetComponent<Canvas>().enabled = false;
		shield.SetActive(true);
		stunEffect.SetActive(false);
		}
	}

	public IEnumerator FinalBoom () {
		eyeLight.color = new Color(0,0,0,0);
		cameraEffectScript.anim.SetBool("fisheye",true);
		cheatScript.shortPause = true;
		// WaitForSeconds counts scaled time, so at timeScale 0.1 the 0.1 s wait makes the
		// slow-motion fisheye last about one real second.
		Time.timeScale = 0.1f;
		yield return new WaitForSeconds (1 * Time.timeScale);
		cheatScript.shortPause = false;
		Time.timeScale = 1; cameraEffectScript.anim.SetBool("fisheye",false);
		// FinalFlashes and the explosion audio run alongside this coroutine; the second boom, key
		// drop and narration follow 4.8 s later.
		StartCoroutine("FinalFlashes");
		audioScript.StartCoroutine ("ExplosionAudio");
		
		yield return new WaitForSeconds (4.8f);
		Instantiate(boom2, transform.position, Quaternion.identity);
		Instantiate(key, transform.position, Quaternion.identity);
		narrationManagerScript.SpinnerWinLines();
		
		
		
		// Every Door-tagged object is unlocked and every enemy's playerFightingBoss is cleared,
		// ending the boss-fight state for the room.
		allDoors = GameObject.FindGameObjectsWithTag("Door");
		foreach (GameObject door in allDoors) {
			if (door != null) {
				doorScript = door.GetComponent<Door>();
				doorScript.UnlockThis();
				}
		}
		
		allEnemies = GameObject.FindGameObjectsWithTag("Enemy");
		foreach (GameObject enemy in allEnemies) {
			if (enemy != null) {
				enemyScript = enemy.GetComponent<EnemyMain>();
				enemyScript.playerFightingBoss = false;
				}
		}
		
		if (!bossMusicEnded) {bossMusicEnded = true;
				if (musicManagerScript.musicOn) {
					musicManagerScript.CrossFadeMusic(musicManagerScript.dungeonMusic,1.0f);
					}
				if (!musicManagerScript.musicOn) {
					musicManagerScript.CrossFadeMusic(musicManagerScript.dungeonMusic,1.0f);
					
					}}
		
		if (fsCol != null) {
			fsCol.GetComponent<Collider>().enabled = false;
			}
		
		
		// The model is hidden first, then the parent and this object are destroyed 2 s later.
		spinnerModel.GetComponent<Renderer>().enabled = false; yield return new WaitForSeconds (2f);
		
		Destroy (transform.parent.gameObject);
		Destroy (gameObject);
	}
		
	/// <summary>
	/// flashing is held during the 0.15 s swap so Update's health-based material choice does not
	/// replace flashMaterial; both health branches end on staggerMaterial.
	/// </summary>
	public IEnumerator Flash() {
		if (vitalScript.curHP > vitalScript.maxHP/2) {
			flashing = true;
			spinnerModel.GetComponent<Renderer>().material = flashMaterial; yield return new WaitForSeconds (0.15f);
			spinnerModel.GetComponent<Renderer>().material = staggerMaterial;
			flashing = false;
		}
	if (vitalScript.curHP <= vitalScript.maxHP/2) {
			flashing = true;
			spinnerModel.GetComponent<Renderer>().material = flashMaterial; yield return new WaitForSeconds (0.15f);			
			spinnerModel.GetComponent<Renderer>().material = staggerMaterial; 
			flashing = false;
		}
	}
	
	/// <summary>
	/// Ten flash/stagger pairs, each half waiting a random 0.1–0.3 s, last 2–6 s; after 0.6 s more,
	/// the sequence ends on flashMaterial.
	/// </summary>
	public IEnumerator FinalFlashes() {
			flashing = true;
			for (int i = 0; i < 10; i++) {
				float rand = Random.Range(0.1f, 0.3f);
				spinnerModel.GetComponent<Renderer>().material = flashMaterial; yield return new WaitForSeconds (rand);			
				spinnerModel.GetComponent<Renderer>().material = staggerMaterial; yield return new WaitForSeconds (rand);
			}
		yield return new WaitForSeconds (0.6f);
		spinnerModel.GetComponent<Renderer>().material = flashMaterial;
	}
	// FUNCTIONS
	
	private void Attack () {
		// Animator flags are set every frame for the current phase; in phase 2 with phase2Idle
		// set, all attack flags are cleared so the boss idles.
		if (phaseNumber == 1 || phaseNumber == 3) {
			anim.SetBool("running", false);
			anim.SetBool("staggering", false); anim.SetBool("attacking2", false);
			anim.SetBool("attacking", true); }

		if (phaseNumber == 2 && !phase2Idle) {
			
			anim.SetBool("running", false);
			anim.SetBool("staggering", false); anim.SetBool("attacking", false);
			anim.SetBool("attacking2", true); }
		if (phaseNumber == 2 && phase2Idle) {
			
			anim.SetBool("running", false);
			anim.SetBool("staggering", false); anim.SetBool("attacking", false);
			anim.SetBool("attacking2", false); }
		
		
			// attacking is only cleared by Stagger, so AttackWait starts once per cycle: at first
			// engagement and right after each stagger.
			if(attackCanStart && !attacking && vitalScript.curHP > 0) {
			if (phaseNumber == 1 || phaseNumber == 3) {
				attacking = true;
				StartCoroutine("AttackWait"); }
			if (phaseNumber == 2) {
				attacking = true;
				StartCoroutine("AttackWait"); }
		}
			
			
			// In phases 1 and 3, the boss tracks the player at up to rotateSpeed degrees per
			// second, except while rotationLocked.
			if (attacking && !rotationLocked) {
				if (phaseNumber == 1 || phaseNumber == 3) {neededRotation = Quaternion.LookRotation(target - transform.position);
				transform.rotation = Quaternion.RotateTowards(transform.rotation, neededRotation, Time.deltaTime * rotateSpeed);}
			}

	}
	
	/// <summary>
	/// Stagger is called every frame while staggering; stopping AttackWait cancels any swing still
	/// pending.
	/// </summary>
	private void Stagger () {
		StopCoroutine("AttackWait");
		attacking = false;
		anim.SetBool("running", false);
		anim.SetBool("attacking", false); anim.SetBool("attacking2", false);
		anim.SetBool("staggering", true);
		curMoveSpeed = 0;
		
	}
	
	
	// COROUTINES
	
	private IEnumerator AttackWait () {
		// Each cycle starts shielded, with the health circle hidden.
		circle.GetComponent<Canvas>().enabled = false;
		shield.SetActive(true);
		stunEffect.SetActive(false);
		
		
		// Coming back from a stagger, phase 2 is complete, so the cycle restarts from phase 1.
		if (phaseNumber == 2 && phase2Complete) {
		phase1Complete = false;
		phase2Complete = false;
		phaseNumber = 1;
		}
		
		
		// Three swings of 1.5 s aiming, 0.25 s locked wind-up and 1.25 s after the effect spawns
		// take 3 s each and 9 s in total, matching StaggerWait's phase-1 wait.
		if (phaseNumber == 1) {
			for (int i = 0; i < 3; i++) {
				rotationLocked = false;
				yield return new WaitForSeconds (1.5f);
				rotationLocked = true;
				yield return new WaitForSeconds (0.25f);
				Instantiate (attackEffect1, transform.position, transform.rotation);
				audioScript.StartCoroutine("AttackAudio");
				yield return new WaitForSeconds (1.25f);
				rotationLocked = false;
			}
		}
		
		// This is checked after the phase-1 loop, so it runs if StaggerWait has switched
		// phaseNumber to 2 by then. The waits of 1.95 s, then 3.3 - 2.25 = 1.05 s, then 10 s make
		// 13 s, matching StaggerWait's phase-2 wait. phase2Idle stays set throughout.
		if (phaseNumber == 2) {
			phase2Idle = true;
			yield return new WaitForSeconds (1.95f);
			Instantiate (attackEffect2, transform.position, Quaternion.Euler(0,0,0));	
			audioScript.StartCoroutine("AttackAudio2");
			audioScript.StartCoroutine("AttackAudio");
			yield return new WaitForSeconds (3.3f- 2.25f);
			
			yield return new WaitForSeconds (10f);
			phase2Idle = false;
			
		}
	}
	
	/// <summary>
	/// Phases advance on a timer: 9 s in phase 1, then 13 s in phase 2. After that it sets
	/// staggering and clears staggerWaiting so Update can start it again after the stagger. Each
	/// step is skipped if its phase is already complete or the boss is staggering.
	/// </summary>
	private IEnumerator StaggerWait () {
		eyeLight.color = new Color(0.515f,1f,0.175f,1f);
		if (phaseNumber == 1 && !phase1Complete && !staggering) {
			yield return new WaitForSeconds (9);
			phase1Complete = true;
			phaseNumber = 2;
		}
		
		if (phaseNumber == 2 && !phase2Complete && !staggering) {
			yield return new WaitForSeconds (13);
			phase2Complete = true;
			staggering = true;
			staggerWaiting = false;
		}
	}
}
