/*
 * Drives a boss that, once the player comes within noticeRange, alternates between running a
 * random route over six scene waypoints and a stagger phase, and that on death drops a key and
 * reopens the area if the other driller is gone or fainted. Update is the state machine: it
 * derives fainted from VitalManager HP each frame, calls Attack to move the boss, and starts
 * StaggerWait and WaitAndWake, which flip the shared staggering flag after 5 seconds each and swap
 * shield, stun effect, target circle, eye lights and materials. The flashing flag lets Flash and
 * FinalFlashes own the model material without Update overwriting it. On death FinalBoom and
 * FinalFlashes run side by side, and FinalBoom destroys the boss and its parent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BossDriller : MonoBehaviour {

	/// <summary>
	/// Latches true once the player is within noticeRange; no code here sets it back to false.
	/// </summary>
	public bool playerNoticed;
	public bool markShown;
	public bool fainted;
	
	public float distanceToPlayer;
	public float noticeRange;

	public float turnSpeed;
	public float moveSpeed;
	public float curMoveSpeed;
	public bool canMove = true;

	public GameObject player;
	public Vector3 target;

	public bool attacking;

	public int attackAnimationNumber;

	public Animator anim;

	public VitalManager vitalScript;

	public BoxCollider col;
	
	public GameObject circle;
	public Image uiCircle;
	public bool mouseOver;

	public float wakeUpTime;
	public bool waking;
	public GameObject deathBoom;
	public GameObject boom2;

	public bool staggering;
	/// <summary>
	/// True while WaitAndWake may be started; Update clears it when starting that coroutine and
	/// WaitAndWake sets it again when the stagger ends, so only one runs per stagger.
	/// </summary>
	private bool staggering2 = true;
	/// <summary>
	/// Guards StaggerWait the same way: set when Update starts it, cleared when it finishes.
	/// </summary>
	private bool staggerWaiting;

	/// <summary>
	/// Lets the death effects, coroutines and explosion audio fire on the first fainted frame only.
	/// </summary>
	public bool deathBoomInstantiated;

	private Quaternion _lookRotation;
	private Vector3 _direction;

	public Material normalMaterial;
	public Material flashMaterial;
	public Material staggerMaterial;
	public Material midMaterial;
	public GameObject drillerModel;

	public WeaponSword swordScript;

	public GameObject stunEffect;

	public bool grown;

	public GameObject key;

	/// <summary>
	/// While true, Update leaves the model's material alone so a flash is not overwritten in the
	/// same frame.
	/// </summary>
	private bool flashing;

	public GameObject[] allDoors;
	public Door doorScript;

	public GameObject musicManager;
	public MusicManager musicManagerScript;
	public bool bossMusicStarted;
	public bool bossMusicEnded;

	private OptionsMenu optionsScript;
	
	public GameObject fsCol;

	public GameObject[] allEnemies;
	public EnemyMain enemyScript;

	private DrillerAudio audioScript;

	public GameObject narrationManager;
	private NarrationManager narrationManagerScript;

	public bool changedToStaggerMaterial;
	public Quaternion neededRotation;
	public Quaternion interpolatedRotation;

	

	/// <summary>
	/// OptionsCanvas, xNarrationManager and xMusicManager must exist in the scene, since
	/// GetComponent is called straight on what Find returns.
	/// </summary>
	void Start () {
		optionsScript = GameObject.Find ("OptionsCanvas").GetComponent<OptionsMenu> ();
		narrationManager = GameObject.Find ("xNarrationManager");
		narrationManagerScript = narrationManager.GetComponent<NarrationManager> ();

		anim = GetComponent<Animator>();
		vitalScript = GetComponent<VitalManager> ();
		audioScript = GetComponent<DrillerAudio> ();
		col = GetComponent<BoxCollider> ();

		deathBoom = (GameObject)Resources.Load ("effects/BoomerDeath_Effect", typeof(GameObject));
		boom2 = (GameObject)Resources.Load ("effects/Boom2_Effect", typeof(GameObject));
		key = (GameObject)Resources.Load ("drops/Key", typeof(GameObject));

		musicManager = GameObject.Find("xMusicManager");
		musicManagerScript = musicManager.GetComponent<MusicManager>();

		if (GameObject.Find ("fsCol") != null) {
			fsCol = GameObject.Find ("fsCol");
		}

		attackCanStart = true;

		circle.GetComponent<Canvas>().enabled = false;

		shield.SetActive (true);
		stunEffect.SetActive (false);

		// Waypoints go in slots 1 to 6, so drillerWaypoints must hold at least 7 entries; slot 0
		// stays unused and Attack never picks it. The A boss uses scene waypoints 1-6 and heads
		// first for its sixth, the B boss uses 7-12 and heads first for its first.
		if (!thisIsDrillerB) {
			drillerWaypoints[1] = GameObject.Find ("DrillerWaypoint1");
			drillerWaypoints[2] = GameObject.Find ("DrillerWaypoint2");
			drillerWaypoints[3] = GameObject.Find ("DrillerWaypoint3");
			drillerWaypoints[4] = GameObject.Find ("DrillerWaypoint4");
			drillerWaypoints[5] = GameObject.Find ("DrillerWaypoint5");
			drillerWaypoints[6] = GameObject.Find ("DrillerWaypoint6");
			runTargetObj = drillerWaypoints[6];
		}

		if (thisIsDrillerB) {
			drillerWaypoints[1] = GameObject.Find ("DrillerWaypoint7");
			drillerWaypoints[2] = GameObject.Find ("DrillerWaypoint8");
			drillerWaypoints[3] = GameObject.Find ("DrillerWaypoint9");
			drillerWaypoints[4] = GameObject.Find ("DrillerWaypoint10");
			drillerWaypoints[5] = GameObject.Find ("DrillerWaypoint11");
			drillerWaypoints[6] = GameObject.Find ("DrillerWaypoint12");
			runTargetObj = drillerWaypoints[1];
		}

		// Same eye colour StaggerWait restores when a run phase begins; WaitAndWake changes it
		// during a stagger and FinalBoom blanks it.
		eyeLight.color = new Color (.515f, 1f, .175f, 1f);
		eyeLight2.color = new Color (.515f, 1f, .175f, 1f);
	}

	void Update () {
		
		// The player and its sword script are looked up every frame; if nothing is tagged Player,
		// the previous reference is kept for target.
		if (GameObject.FindGameObjectWithTag ("Player") != null) {
			player = GameObject.FindGameObjectWithTag ("Player");
			swordScript = player.transform.Find("SwordCone").GetComponent<WeaponSword>();
		}
		target = player.transform.position;

		// fainted is recomputed from HP every frame rather than latched, so it always follows
		// curHP.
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
			
			anim.SetBool ("attacking", false);
			anim.SetBool ("running", false);
			anim.SetBool ("fainted", true);

			col.enabled = false;
			
			stunEffect.SetActive (false);

			// Without this guard the explosion, FinalBoom, FinalFlashes and audio would restart on
			// every later fainted frame.
			if (!deathBoomInstantiated) {
				
				Instantiate (deathBoom, transform.position, Quaternion.identity);
				StartCoroutine ("FinalBoom");
				StartCoroutine ("FinalFlashes");

				audioScript.finalBoom = true;
				audioScript.StartCoroutine("ExplosionAudio");

				deathBoomInstantiated = true;
			}

			// With the collider and CharacterController off, the body stays inert for the seconds
			// before FinalBoom destroys it.
			GetComponent<CharacterController>().enabled = false;
			circle.SetActive(false);
		}

		if (!fainted) {

			col.enabled = true;
			
			distanceToPlayer = Vector3.Distance(transform.position, target);
			
			// The target circle turns white under the mouse and otherwise takes the colour chosen
			// in the options menu.
			if (!fainted && mouseOver) {
				uiCircle.color = new Color (1f, 1f, 1f, 1f);
			}
			
			if (!fainted && !mouseOver) {
				uiCircle.color = optionsScript.enemyCirclesColor;
			}

			if (canMove) {
				if (distanceToPlayer <= noticeRange) {		//triggers when player gets within set range of enemy
					playerNoticed = true;
				}
				
				// bossMusicStarted limits the crossfade to boss music to the first frame the
				// player is noticed.
				if (playerNoticed && !bossMusicStarted) {
					bossMusicStarted = true;
					
					if (musicManagerScript.musicOn) {
						musicManagerScript.CrossFadeMusic(musicManagerScript.bossMusic, .5f);
					}
					
					if (!musicManagerScript.musicOn) {
						musicManagerScript.CrossFadeMusic(musicManagerScript.bossMusic, .5f);
					}
				}
				
				// Every frame while noticed, each Enemy-tagged object's EnemyMain has its notice,
				// sight and range flags cleared, so ordinary enemies stay passive during the
				// fight; each such object needs an EnemyMain component.
				if (playerNoticed) {
					allEnemies = GameObject.FindGameObjectsWithTag("Enemy");
					foreach (GameObject enem in allEnemies) {
						
						if (enem != null) {
							enemyScript = enem.GetComponent<EnemyMain>();
							enemyScript.playerNoticed = false;
							enemyScript.playerInSight = false;
							enemyScript.playerInRange = false;
						}
					}
				}
			}

			if (playerNoticed && canMove) {		//if enemy has noticed player
				playerNoticed = true;


				// curMoveSpeed is restored only while the player is more than 2 units away;
				// Stagger zeroes it, so if the player stays within 2 units after a stagger the
				// boss keeps standing still in Attack.
				if ((canMove && playerNoticed) && (!staggering) && (distanceToPlayer > 2f)) {
					curMoveSpeed = moveSpeed;

					if (distanceToPlayer <= 2f) {
						curMoveSpeed = 0f;
					}

				}

			}

			// Run phase: Attack moves the boss every frame, and the first frame of each run starts
			// StaggerWait, which ends the run 5 seconds later by setting staggering.
			if (playerNoticed && canMove) {	//while enemy can move and has noticed player AND IS NOT staggering
				if (!staggering) {
					Attack();
					if (!staggerWaiting) {
						staggerWaiting = true;
						StartCoroutine("StaggerWait");
					}
				}
			}

			// Stagger phase: Stagger zeroes speed and sets the animator each frame, and the first
			// frame starts WaitAndWake, which clears staggering after 5 seconds. Example cycle:
			// run from 0 to 5 s, stagger from 5 to 10 s, run again from 10 s.
			if (staggering) {
				Stagger();

				if (staggering2) {
					staggering2 = false;
					StartCoroutine (WaitAndWake());
				}

			} else {
				// Outside a stagger the material shows HP state: normalMaterial above half of
				// maxHP, midMaterial at or below it; with maxHP 100, curHP 50 gives midMaterial.
				if ((vitalScript.curHP > vitalScript.maxHP / 2) && !flashing) {
					drillerModel.renderer.material = normalMaterial;
				}
				
				if ((vitalScript.curHP <= vitalScript.maxHP / 2) && !flashing) {
					drillerModel.renderer.material = midMaterial;
				}
			}
		}
	}

	/// <summary>
	/// Each call moves localScale a fraction Time.deltaTime/2.5 of the remaining way to 1.5; at
	/// 0.02 s per frame that is 0.8% per call, so it has to be called every frame to grow visibly.
	/// Each call before grown is set starts another GrowWait, and the first to finish after 4
	/// seconds stops further growth.
	/// </summary>
	public void Grow () {
		Vector3 growStart = this.transform.localScale;
		Vector3 growEnd = new Vector3 (1.5f, 1.5f, 1.5f);
		
		if (!grown) {
			this.transform.localScale = Vector3.Lerp (growStart, growEnd, (Time.deltaTime/2.5f));
			StartCoroutine ("GrowWait");
		}
	}

	/// <summary>
	/// Applies the stagger look once per stagger, holds it 5 seconds, then ends the stagger;
	/// DmgTrigger is off and the shield hidden for that span. If the boss is already fainted it
	/// does nothing.
	/// </summary>
	public IEnumerator WaitAndWake () {
		if (!fainted) {
			if (!changedToStaggerMaterial) {
				drillerModel.renderer.material = staggerMaterial;
				changedToStaggerMaterial = true;
			}

			GetComponent<DmgTrigger>().enabled = false;
			circle.GetComponent<Canvas> ().enabled = true;
			shield.SetActive (false);
			stunEffect.SetActive (true);
			dustEffect.SetActive (false);

			eyeLight.color = new Color (.96f, .195f, .04f, 1f);
			eyeLight2.color = new Color (.96f, .195f, .04f, 1f);

			yield return new WaitForSeconds (5f);
			
			GetComponent<DmgTrigger>().enabled = true;
			staggering = false;
			staggering2 = true;
			changedToStaggerMaterial = false;

			
		}

	}
	
	/// <summary>
	/// Lets Grow keep scaling for 4 seconds before grown stops it.
	/// </summary>
	public IEnumerator GrowWait() {
		yield return new WaitForSeconds (4f);
		grown = true;
	}

	/// <summary>
	/// Runs once on death: after 4.8 seconds it checks whether this is the last driller standing
	/// and, if so, drops the key and ends the fight; it then hides the model and destroys the boss
	/// and its parent 2 seconds later.
	/// </summary>
	public IEnumerator FinalBoom () {

		eyeLight.color = new Color (0f, 0f, 0f, 0f);
		eyeLight2.color = new Color (0f, 0f, 0f, 0f);

		yield return new WaitForSeconds (4.8f);

		// Four near-identical blocks cover both bosses: the B boss looks for an object named
		// Guardian_Driller, the other for Guardian_DrillerB, and each goes ahead if that object is
		// gone or its BossDriller is fainted. The Key-tag check blocks a second drop once a
		// Key-tagged object exists, e.g. when both bosses die together and the first timer's
		// dropped key carries that tag.
		if (thisIsDrillerB && GameObject.Find("Guardian_Driller") == null && GameObject.FindGameObjectWithTag ("Key") == null) {
			Instantiate (key, transform.position, Quaternion.identity);
			Instantiate (boom2, transform.position, Quaternion.identity);
			
			narrationManagerScript.DrillerWinLines ();
			
			// Every Door-tagged object is unlocked, so each needs a Door component.
			allDoors = GameObject.FindGameObjectsWithTag ("Door");
			foreach (GameObject door in allDoors) {
				if (door != null) {
					doorScript = door.GetComponent<Door> ();
					doorScript.UnlockThis ();
				}
			}
			
			if (GameObject.Find ("BossBars") != null) {
				GameObject.Find("BossBars").GetComponent<BossBars>().LowerBars();
			}

			allEnemies = GameObject.FindGameObjectsWithTag("Enemy");
			foreach (GameObject enem in allEnemies) {
				
				if (enem != null) {
					enemyScript = enem.GetComponent<EnemyMain>();
					enemyScript.playerFightingBoss = false;
				}
			}
			
			// bossMusicEnded limits the return to minesMusic to a single crossfade.
			if (!bossMusicEnded) {
				bossMusicEnded = true;
				
				if (musicManagerScript.musicOn) {
					musicManagerScript.CrossFadeMusic (musicManagerScript.minesMusic, 1f);
				}
				
				if (!musicManagerScript.musicOn) {
					musicManagerScript.CrossFadeMusic (musicManagerScript.minesMusic, 1f);
				}
			}
			
			// fsCol is optional; Start only sets it when an object of that name exists.
			if (fsCol != null) {
				fsCol.collider.enabled = false;
			}
		}

		// Same reward when Guardian_Driller still exists but has fainted.
		if (thisIsDrillerB && GameObject.Find ("Guardian_Driller") != null && GameObject.Find ("Guardian_Driller").GetComponent<BossDriller> ().fainted && GameObject.FindGameObjectWithTag ("Key") == null) {
			Instantiate (key, transform.position, Quaternion.identity);
			Instantiate (boom2, transform.position, Quaternion.identity);
			
			narrationManagerScript.DrillerWinLines ();
			
			allDoors = GameObject.FindGameObjectsWithTag ("Door");
			foreach (GameObject door in allDoors) {
				if (door != null) {
					doorScript = door.GetComponent<Door> ();
					doorScript.UnlockThis ();
				}
			}
			
			if (GameObject.Find ("BossBars") != null) {
				GameObject.Find("BossBars").GetComponent<BossBars>().LowerBars();
			}

			allEnemies = GameObject.FindGameObjectsWithTag("Enemy");
			foreach (GameObject enem in allEnemies) {
				
				if (enem != null) {
					enemyScript = enem.GetComponent<EnemyMain>();
					enemyScript.playerFightingBoss = false;
				}
			}
			
			if (!bossMusicEnded) {
				bossMusicEnded = true;
				
				if (musicManagerScript.musicOn) {
					musicManagerScript.CrossFadeMusic (musicManagerScript.minesMusic, 1f);
				}
				
				if (!musicManagerScript.musicOn) {
					musicManagerScript.CrossFadeMusic (musicManagerScript.minesMusic, 1f);
				}
			}
			
			if (fsCol != null) {
				fsCol.collider.enabled = false;
			}
		}


		// Mirror checks for the non-B boss, keyed on Guardian_DrillerB.
		if (!thisIsDrillerB && GameObject.Find("Guardian_DrillerB") == null && GameObject.FindGameObjectWithTag ("Key") == null) {
			Instantiate (key, transform.position, Quaternion.identity);
			Instantiate (boom2, transform.position, Quaternion.identity);
			
			narrationManagerScript.DrillerWinLines ();
			
			allDoors = GameObject.FindGameObjectsWithTag ("Door");
			foreach (GameObject door in allDoors) {
				if (door != null) {
					doorScript = door.GetComponent<Door> ();
					doorScript.UnlockThis ();
				}
			}
			
			if (GameObject.Find ("BossBars") != null) {
				GameObject.Find("BossBars").GetComponent<BossBars>().LowerBars();
			}

			allEnemies = GameObject.FindGameObjectsWithTag("Enemy");
			foreach (GameObject enem in allEnemies) {
				
				if (enem != null) {
					enemyScript = enem.GetComponent<EnemyMain>();
					enemyScript.playerFightingBoss = false;
				}
			}
			
			if (!bossMusicEnded) {
				bossMusicEnded = true;
				
				if (musicManagerScript.musicOn) {
					musicManagerScript.CrossFadeMusic (musicManagerScript.minesMusic, 1f);
				}
				
				if (!musicManagerScript.musicOn) {
					musicManagerScript.CrossFadeMusic (musicManagerScript.minesMusic, 1f);
				}
			}
			
			if (fsCol != null) {
				fsCol.collider.enabled = false;
			}
		}

		if (!thisIsDrillerB && GameObject.Find ("Guardian_DrillerB") != null && GameObject.Find ("Guardian_DrillerB").GetComponent<BossDriller> ().fainted && GameObject.FindGameObjectWithTag ("Key") == null) {
			Instantiate (key, transform.position, Quaternion.identity);
			Instantiate (boom2, transform.position, Quaternion.identity);
			
			narrationManagerScript.DrillerWinLines ();
			
			allDoors = GameObject.FindGameObjectsWithTag ("Door");
			foreach (GameObject door in allDoors) {
				if (door != null) {
					doorScript = door.GetComponent<Door> ();
					doorScript.UnlockThis ();
				}
			}
			
			if (GameObject.Find ("BossBars") != null) {
				GameObject.Find("BossBars").GetComponent<BossBars>().LowerBars();
			}

			allEnemies = GameObject.FindGameObjectsWithTag("Enemy");
			foreach (GameObject enem in allEnemies) {
				
				if (enem != null) {
					enemyScript = enem.GetComponent<EnemyMain>();
					enemyScript.playerFightingBoss = false;
				}
			}
			
			if (!bossMusicEnded) {
				bossMusicEnded = true;
				
				if (musicManagerScript.musicOn) {
					musicManagerScript.CrossFadeMusic (musicManagerScript.minesMusic, 1f);
				}
				
				if (!musicManagerScript.musicOn) {
					musicManagerScript.CrossFadeMusic (musicManagerScript.minesMusic, 1f);
				}
			}
			
			if (fsCol != null) {
				fsCol.collider.enabled = false;
			}
		}


		// The model vanishes 4.8 s after death and the object is destroyed at 6.8 s; the boss
		// needs a parent, since transform.parent.gameObject is destroyed too.
		drillerModel.renderer.enabled = false;
		yield return new WaitForSeconds (2f);
		Destroy (transform.parent.gameObject);
		Destroy (this.gameObject);
	}

	/// <summary>
	/// Shows flashMaterial for 0.15 seconds, then leaves staggerMaterial on, with flashing set to
	/// hold off Update's material reset. Both branches do the same; the second condition is checked
	/// after the first wait, so HP dropping to half or less during that wait gives two flashes.
	/// </summary>
	public IEnumerator Flash () {
		if (vitalScript.curHP > vitalScript.maxHP / 2) {
			flashing = true;
			drillerModel.renderer.material = flashMaterial;
			yield return new WaitForSeconds (.15f);
			drillerModel.renderer.material = staggerMaterial;
			flashing = false;
		}
		
		if (vitalScript.curHP <= vitalScript.maxHP / 2) {
			flashing = true;
			drillerModel.renderer.material = flashMaterial;
			yield return new WaitForSeconds (.15f);
			drillerModel.renderer.material = staggerMaterial;
			flashing = false;
		}
	}

	/// <summary>
	/// Death blink: ten flash/stagger cycles with a random 0.1-0.3 s per half, then flashMaterial
	/// is left on and flashing stays true. With 0.2 every time it lasts 10 × 0.4 + 0.6 = 4.6 s,
	/// just under FinalBoom's 4.8 s; the longest draw, 6.6 s, runs past the model being hidden.
	/// </summary>
	public IEnumerator FinalFlashes () {

		flashing = true;

		for (int i = 0; i < 10; i ++) {
			float rand = Random.Range (.1f, .3f);
			drillerModel.renderer.material = flashMaterial;
			yield return new WaitForSeconds (rand);
			drillerModel.renderer.material = staggerMaterial;
			yield return new WaitForSeconds (rand);
		}

		yield return new WaitForSeconds (.6f);
		drillerModel.renderer.material = flashMaterial;

	}

	/// <summary>
	/// Puts the animator in its running state at full speed.
	/// </summary>
	void Run () {
		curMoveSpeed = moveSpeed;

		anim.SetBool ("staggering", false);
		anim.SetBool ("attacking", false);
		anim.SetBool ("running", true);
	}

	public bool attackCanStart;
	public int attackCount;

	public GameObject shield;
	public bool fakeAttacking;

	/// <summary>
	/// Moves the boss along a waypoint graph rather than at the player: the first call of a run
	/// sets attacking and the running animation, then each call steps toward runTargetObj and turns
	/// to face it.
	/// </summary>
	void Attack () {
		if (attackCanStart && !attacking && vitalScript.curHP > 0) {
			attacking = true;
			
			anim.SetBool ("running", true);
			anim.SetBool ("staggering", false);
			anim.SetBool ("attacking", false);
		}

		// On arrival within 0.05 units, randWP is 1, 2 or 3 (the int Random.Range excludes 4) and
		// picks the next waypoint from a fixed table: 1 to 2/3/4, 2 to 1/3/5, 3 to 1/2/6, 4 to
		// 1/5/6, 5 to 2/4/6, 6 to 3/4/5.
		float distToRunTargetObj = Vector3.Distance (transform.position, runTargetObj.transform.position);

		if (distToRunTargetObj <= .05f && !reachedDest) {
			reachedDest = true;
			randWP = Random.Range (1,4);

			// Each block clears reachedDest after reassigning runTargetObj, so the later blocks,
			// which also need reachedDest, cannot chain a second move in the same call; e.g. going
			// from 1 to 2 does not then run the waypoint 2 block.
			if (runTargetObj == drillerWaypoints[1] && reachedDest) {
				if (randWP == 1) {
					runTargetObj = drillerWaypoints[2];
				}
				
				if (randWP == 2) {
					runTargetObj = drillerWaypoints[3];
				}

				if (randWP == 3) {
					runTargetObj = drillerWaypoints[4];
				}
				reachedDest = false;
			}
			
			if (runTargetObj == drillerWaypoints[2] && reachedDest) {
				if (randWP == 1) {
					runTargetObj = drillerWaypoints[1];
				}
				
				if (randWP == 2) {
					runTargetObj = drillerWaypoints[3];
				}

				if (randWP == 3) {
					runTargetObj = drillerWaypoints[5];
				}
				reachedDest = false;
			}
			
			if (runTargetObj == drillerWaypoints[3] && reachedDest) {
				if (randWP == 1) {
					runTargetObj = drillerWaypoints[1];
				}
				
				if (randWP == 2) {
					runTargetObj = drillerWaypoints[2];
				}

				if (randWP == 3) {
					runTargetObj = drillerWaypoints[6];
				}
				reachedDest = false;
			}
			
			if (runTargetObj == drillerWaypoints[4] && reachedDest) {
				if (randWP == 1) {
					runTargetObj = drillerWaypoints[1];
				}
				
				if (randWP == 2) {
					runTargetObj = drillerWaypoints[5];
				}

				if (randWP == 3) {
					runTargetObj = drillerWaypoints[6];
				}
				reachedDest = false;
			}

			if (runTargetObj == drillerWaypoints[5] && reachedDest) {
				if (randWP == 1) {
					runTargetObj = drillerWaypoints[2];
				}
				
				if (randWP == 2) {
					runTargetObj = drillerWaypoints[4];
				}

				if (randWP == 3) {
					runTargetObj = drillerWaypoints[6];
				}
				reachedDest = false;
			}

			if (runTargetObj == drillerWaypoints[6] && reachedDest) {
				if (randWP == 1) {
					runTargetObj = drillerWaypoints[3];
				}
				
				if (randWP == 2) {
					runTargetObj = drillerWaypoints[4];
				}

				if (randWP == 3) {
					runTargetObj = drillerWaypoints[5];
				}
				reachedDest = false;
			}
		}

		// MoveTowards never overshoots, so the boss lands exactly on the waypoint and the 0.05
		// check fires.
		transform.position = Vector3.MoveTowards(transform.position, runTargetObj.transform.position, curMoveSpeed * Time.deltaTime);
		
		_direction = (runTargetObj.transform.position - transform.position).normalized;
		// On the waypoint the direction is zero; the previous look rotation is kept instead of
		// calling LookRotation with a zero vector.
		if (_direction != Vector3.zero) {
			_lookRotation = Quaternion.LookRotation(_direction);
		}
		transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, Time.deltaTime * turnSpeed);
	}
	
	/// <summary>
	/// Called every frame of a stagger; clearing attacking lets Attack's opening block run again
	/// when the next run starts.
	/// </summary>
	void Stagger () {
		attacking = false;
		
		anim.SetBool ("running", false);
		anim.SetBool ("attacking", false);
		anim.SetBool ("staggering", true);
		
		curMoveSpeed = 0f;
	}

	/// <summary>
	/// Restores the run look (circle hidden, shield on, stun off) and finishes after one frame.
	/// </summary>
	IEnumerator AttackWait () {
		circle.GetComponent<Canvas> ().enabled = false;
		shield.SetActive (true);
		stunEffect.SetActive (false);

		yield return null;
	}

	/// <summary>
	/// Starts a run phase: restores shield, dust and the normal eye colour, waits 5 seconds for
	/// either boss, then sets staggering so Update enters the stagger phase, and clears
	/// staggerWaiting so the next run can start it again.
	/// </summary>
	IEnumerator StaggerWait () {
		circle.GetComponent<Canvas> ().enabled = false;
		shield.SetActive (true);
		stunEffect.SetActive (false);

		dustEffect.SetActive (true);

		eyeLight.color = new Color (.515f, 1f, .175f, 1f);
		eyeLight2.color = new Color (.515f, 1f, .175f, 1f);

		if (!thisIsDrillerB) {
			yield return new WaitForSeconds (5f);
		}

		if (thisIsDrillerB) {
			yield return new WaitForSeconds (5f);
		}

		staggering = true;
		staggerWaiting = false;
	}

	/// <summary>
	/// reachedDest is only true inside Attack's waypoint selection.
	/// </summary>
	public bool reachedDest;
	public int randWP;

	public bool thisIsDrillerB;
	
	/// <summary>
	/// Slots 1-6 are filled by Start; slot 0 is unused.
	/// </summary>
	public GameObject[] drillerWaypoints;
	public GameObject dustEffect;
	public GameObject runTargetObj;

	public Light eyeLight;
	public Light eyeLight2;
}
