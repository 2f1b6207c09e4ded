/*
 * Runs a gas-spewing boss that cycles through timed attack phases, stuns itself between them, and
 * plays a death sequence when its hit points reach zero. Update polls the player and VitalManager
 * each frame and derives fainted from curHP. While the boss is alive, Update drives Attack, which
 * starts AttackWait, and StaggerWait, which advances phaseNumber on timers and then sets
 * staggering. Staggering leads to Stagger and WaitAndWake, which open a window with the shield off
 * and then clear staggering so the cycle restarts. The flags attacking, staggerWaiting,
 * staggering2 and deathBoomInstantiated each make one coroutine start only once per cycle.
 */
using UnityEngine;
using System.Collections;
public class BossGasser : MonoBehaviour  {
	public GameObject player;	
	private OptionsMenu optionsScript;
	public bool canMove = true;
	public bool playerNoticed;	
	public bool markShown;	
	public bool fainted;
	public float distanceToPlayer;	
	public float noticeRange;
	public float turnSpeed;	
	public float moveSpeed;	
	public float curMoveSpeed;
	public Vector3 target;
	public bool attacking;
	public int attackAnimationNumber;
	public Animator anim;
	public VitalManager vitalScript;
	public CapsuleCollider col;
	public GameObject circle;
	public UnityEngine.UI.Image uiCircle;
	public bool mouseOver;
	public float wakeUpTime;
	public bool waking;
	public GameObject bomb1;
	public GameObject bomb2;	
	public GameObject bomb3;	
	public GameObject dropBomb;
	/// <summary>
	/// True while no WaitAndWake is running; Update clears it when starting one, and WaitAndWake
	/// sets it back when the stun ends.
	/// </summary>
	private bool staggering2 = true;
	public GameObject shootBurst;
	public Transform shooter;
	/// <summary>
	/// Start fills slots 1 through 8 and AttackWait reads the same slots, so the array needs at
	/// least nine entries; slot 0 is not used.
	/// </summary>
	public GameObject[] dropBomblocs;
	public GameObject deathBoom;	
	public GameObject boom2;
	public bool staggering;
	/// <summary>
	/// Set when StaggerWait is started so that only one runs; StaggerWait clears it only in the
	/// branches that also set staggering.
	/// </summary>
	private bool staggerWaiting;
	public bool deathBoomInstantiated;
	public Material normalMaterial;
	public Material flashMaterial;
	public Material staggerMaterial;
	public Material midMaterial;
	public GameObject gasserModel;
	public WeaponSword swordScript;
	public GameObject stunEffect;
	public bool grown;
	public GameObject key;
	/// <summary>
	/// While true, Update leaves the material alone so its health-based swap does not overwrite a
	/// flash.
	/// </summary>
	private bool flashing;
	public GameObject[] allDoors;
	public Door doorScript;
	public GameObject musicManager;
	public MusicManager musicManagerScript;
	public bool bossMusicStarted;
	public bool bossMusicEnded;
	public GameObject fsCol;
	public GameObject[] allEnemies;
	public EnemyMain enemyScript;
	GasserAudio audioScript;
	public GameObject narrationManager;
	NarrationManager narrationManagerScript;
	/// <summary>
	/// Keeps WaitAndWake from reapplying the stagger material; it is reset when the stun ends.
	/// </summary>
	public bool changedToStaggerMaterial;
	public int rotateSpeed;
	public Quaternion neededRotation;
	public Quaternion interpolatedRotation;
	public bool attackCanStart;
	public int attackCount;
	public GameObject shield;
	public bool fakeAttacking;
	public Light eyeLight;	
	public Light eyeLight2;
	/// <summary>
	/// Goes 1, then 2, then 3, then back to 1 once phase3Complete is set and the stun that follows
	/// ends.
	/// </summary>
	public int phaseNumber;
	public bool phase1Complete;
	public bool phase2Complete;
	public bool phase3Complete;
	/// <summary>
	/// The objects found by name here are dereferenced without a null check, so they must be
	/// present in the scene.
	/// </summary>
	void Start () {
		optionsScript = GameObject.Find("OptionsCanvas").GetComponent<OptionsMenu>();
		narrationManager = GameObject.Find("xNarrationManager");
		narrationManagerScript = narrationManager.GetComponent<NarrationManager>();
		anim = GetComponent<Animator>();
		vitalScript = GetComponent<VitalManager>();
		audioScript = GetComponent<GasserAudio>();
		col = GetComponent<CapsuleCollider>();
		bomb1 = (GameObject)Resources.Load("effects/GasBomb1", typeof(GameObject));
		bomb2 = (GameObject)Resources.Load("effects/GasBomb2", typeof(GameObject));
		bomb3 = (GameObject)Resources.Load("effects/GasBomb3", typeof(GameObject));
		shootBurst = (GameObject)Resources.Load("effects/GasserShootBurst1", typeof(GameObject));
		dropBomb = (GameObject)Resources.Load("effects/GasDropBomb1", typeof(GameObject));
		deathBoom = (GameObject)Resources.Load("effects/BoomerDeath_Effect", typeof(GameObject));
		boom2 = (GameObject)Resources.Load("effects/Boom2_Effect", typeof(GameObject));
		key = (GameObject)Resources.Load("drops/Key", typeof(GameObject));
		musicManager = GameObject.Find("xMusicManager");
		musicManagerScript = musicManager.GetComponent<MusicManager>();
		if(GameObject.Find("fsCol") != null){
			fsCol = GameObject.Find("fsCol");
		}
		attackCanStart = true;
		circle.GetComponent<Canvas>().enabled = false;
		shield.SetActive(true);
		stunEffect.SetActive(false);
		// A green eye light marks the active state; WaitAndWake turns it red-orange during a stun,
		// and FinalBoom turns it off.
		eyeLight.color = new Color(0.515f, 1, 0.175f, 1);
		eyeLight2.color = new Color(0.515f, 1, 0.175f, 1);
		dropBomblocs[1] = GameObject.Find("DropBombLoc1");
		dropBomblocs[2] = GameObject.Find("DropBombLoc2");
		dropBomblocs[3] = GameObject.Find("DropBombLoc3");
		dropBomblocs[4] = GameObject.Find("DropBombLoc4");
		dropBomblocs[5] = GameObject.Find("DropBombLoc5");
		dropBomblocs[6] = GameObject.Find("DropBombLoc6");
		dropBomblocs[7] = GameObject.Find("DropBombLoc7");
		dropBomblocs[8] = GameObject.Find("DropBombLoc8");
		phaseNumber = 1;
	}
	// Update is called once per frame
	void Update () {
		// Re-finds the player every frame; if no object has the Player tag, player keeps the last
		// object found, and the next step reads it.
		if (GameObject.FindGameObjectWithTag("Player") != null){
			player = GameObject.FindGameObjectWithTag("Player");
			swordScript = player.transform.Find("SwordCone").GetComponent<WeaponSword>();		
		}
		target = player.transform.position;	
		// fainted is recomputed from curHP every frame rather than latched.
		if(vitalScript.curHP <= 0){
			fainted = true;
		}
		if(vitalScript.curHP > 0){
			fainted = false;
		}
		if(fainted){
			circle.GetComponent<Canvas>().enabled = false;
			shield.SetActive(false);
			stunEffect.SetActive(false);
			anim.SetBool("attacking", false);
			anim.SetBool("running", false);
			anim.SetBool("fainted", true);
			col.enabled = false;
			swordScript.enemyInRange = false;
			stunEffect.SetActive(false);
			// deathBoomInstantiated makes the explosion, FinalBoom, FinalFlashes and the explosion
			// audio start only once, while the disabling steps around it repeat every frame.
			if(deathBoomInstantiated == false){
				Instantiate(deathBoom, transform.position, Quaternion.identity);
				StartCoroutine("FinalBoom");
				StartCoroutine("FinalFlashes");
				audioScript.finalBoom = true;
				audioScript.StartCoroutine("ExplosionAudio");
				deathBoomInstantiated = true;
			}
			GetComponent<CharacterController>().enabled = false;
			circle.SetActive(false);
		}
		if(fainted == false){
			col.enabled = true;
			distanceToPlayer = Vector3.Distance(transform.position, target);
			if(!fainted && mouseOver){
				uiCircle.color = new Color(1f, 1f, 1f, 1f);
			}
			if(!fainted && !mouseOver){
				uiCircle.color = optionsScript.enemyCirclesColor;
			}
			if(canMove){
				// Once set, playerNoticed is not cleared here, so leaving noticeRange does not end
				// the fight.
				if(distanceToPlayer <= noticeRange){
					playerNoticed = true;	
				}
				if(playerNoticed == true && bossMusicStarted == false){
					bossMusicStarted = true;
					// Either musicOn value leads to the same crossfade to bossMusic over 0.5 s;
					// bossMusicStarted limits it to the first frame the player is noticed.
					if(musicManagerScript.musicOn){
						musicManagerScript.CrossFadeMusic(musicManagerScript.bossMusic, 0.5f);			
					}
					if(musicManagerScript.musicOn == false){
						musicManagerScript.CrossFadeMusic(musicManagerScript.bossMusic, 0.5f);			
					}
				}
				if(playerNoticed == true){
					// On every frame of the fight, all Enemy-tagged objects have their notice,
					// sight and range flags cleared, so each of them must carry an EnemyMain.
					allEnemies = GameObject.FindGameObjectsWithTag("Enemy");
					foreach (GameObject enemy in allEnemies) {
						if(enemy != null){
							enemyScript = enemy.GetComponent<EnemyMain>();
							enemyScript.playerNoticed = false;
							enemyScript.playerInSight = false;
							enemyScript.playerInRange = false;
						}	
					}
				}	
			}
			if(playerNoticed && canMove){
				playerNoticed = true;
				// Sets curMoveSpeed to moveSpeed only when the boss is more than 2 units away and
				// not staggering.
				if(canMove && playerNoticed && !staggering && distanceToPlayer > 2){	
						curMoveSpeed = moveSpeed;
					if (distanceToPlayer <= 2){	
						curMoveSpeed = 0;
					}
				}
			}
			// Attack runs on every frame of an active phase; staggerWaiting makes a single
			// StaggerWait time the phases.
			if(playerNoticed && canMove && !staggering){
				Attack();
				if(!staggerWaiting){
					staggerWaiting = true;	
					StartCoroutine("StaggerWait");
				}
			}
			// Stagger repeats each frame to hold the stagger animation, but staggering2 lets only
			// one WaitAndWake run per stun.
			if(staggering){
				Stagger();
				if(staggering2 == true){
					staggering2 = false;
					StartCoroutine (WaitAndWake ());
				}
			}
			else{
				// Outside a stun or flash, the material shows health: normalMaterial above half of
				// maxHP, and midMaterial at or below it; for example, with maxHP 100, a curHP of
				// 50 gives midMaterial.
				if(vitalScript.curHP > vitalScript.maxHP/2 && flashing == false){
					gasserModel.renderer.material = normalMaterial;
				}
				if(vitalScript.curHP <= vitalScript.maxHP/2 && flashing == false){
					gasserModel.renderer.material = midMaterial;
				}
			}
		}
		// Turns the boss toward the player at up to rotateSpeed degrees per second, whether or not
		// it has fainted.
		if(fakeAttacking){
			neededRotation = Quaternion.LookRotation (target - transform.position);
			transform.rotation = Quaternion.RotateTowards(transform.rotation, neededRotation, Time.deltaTime * rotateSpeed);
		}
	}
	/// <summary>
	/// Stun sequence: 1.75 s with the stagger material and red eyes, then 6 s with the shield off,
	/// the stun effect on and the circle shown, 7.75 s in all; nothing happens if the boss has
	/// fainted.
	/// </summary>
	public IEnumerator WaitAndWake () {
		if(fainted == false){
			if(changedToStaggerMaterial == false){
				gasserModel.renderer.material = staggerMaterial;
				changedToStaggerMaterial = true;
			}
			eyeLight.color = new Color(0.96f, 0.195f, 0.04f, 1);
			eyeLight2.color = new Color(0.96f, 0.195f, 0.04f, 1);
			yield return new WaitForSeconds(1.75f);
			circle.GetComponent<Canvas>().enabled = true;
			shield.SetActive(false);
			stunEffect.SetActive(true);
			yield return new WaitForSeconds(6);
			// After the phase-2 stun, phaseNumber is already 3, so phase 3 follows; after the
			// phase-3 stun, phase3Complete is set, so all flags reset and the cycle restarts at
			// phase 1.
			if(phaseNumber == 2){
				phaseNumber = 3;
			}
			if(phaseNumber == 3 && phase3Complete == true){
				phase1Complete = false;
				phase2Complete = false;
				phase3Complete = false;
				phaseNumber = 1;
			}	
			// Clearing staggering lets Update call Attack again and start a new StaggerWait.
			staggering = false;
			staggering2 = true;
			changedToStaggerMaterial = false;
		}
	}
	/// <summary>
	/// Death sequence: the eyes go dark, and 4.8 s later come a second explosion, a Key drop, the
	/// win narration, unlocked doors, lowered boss bars, enemies released from the fight and
	/// woodsMusic; then the model is hidden and, 2 s later, the parent and this object are
	/// destroyed.
	/// </summary>
	public IEnumerator FinalBoom () {
		eyeLight.color = new Color(0, 0, 0, 0);
		eyeLight2.color = new Color(0, 0, 0, 0);
		yield return new WaitForSeconds(4.8f);
		Instantiate(boom2, transform.position, Quaternion.identity);
		Instantiate(key, transform.position, Quaternion.identity);
		narrationManagerScript.GasserWinLines();
		allDoors = GameObject.FindGameObjectsWithTag("Door");
		foreach (GameObject door in allDoors) {
			if(door != null){
				doorScript = door.GetComponent<Door>();
				doorScript.UnlockThis();
			}
		}
		if(GameObject.Find("BossBars") != null){
			GameObject.Find("BossBars").GetComponent<BossBars>().LowerBars();
		}
		allEnemies = GameObject.FindGameObjectsWithTag("Enemy");
		foreach (GameObject enemy in allEnemies) {
			if(enemy != null){
				enemyScript = enemy.GetComponent<EnemyMain>();
				enemyScript.playerFightingBoss = false;
			}	
		}
		if(bossMusicEnded == false){
			bossMusicEnded = true;
			if(musicManagerScript.musicOn){
				musicManagerScript.CrossFadeMusic(musicManagerScript.woodsMusic, 1f);			
			}
			if(musicManagerScript.musicOn == false){
				musicManagerScript.CrossFadeMusic(musicManagerScript.woodsMusic, 1f);			
			}
		}
		if(fsCol != null){
			// fsCol is optional, because Start only assigns it when an object with that name
			// exists.
			fsCol.collider.enabled = false;
		}
		gasserModel.renderer.enabled = false;
		yield return new WaitForSeconds(2f);
		// Requires the boss to have a parent transform, since its gameObject is read without a
		// check.
		Destroy(transform.parent.gameObject);
		Destroy(gameObject);
	}
	/// <summary>
	/// Shows flashMaterial for 0.15 s and then staggerMaterial; both health branches do the same,
	/// and flashing blocks Update's material swap for that time.
	/// </summary>
	public IEnumerator Flash () {
		if(vitalScript.curHP > vitalScript.maxHP/2){
			flashing = true;
			gasserModel.renderer.material = flashMaterial;
			yield return new WaitForSeconds(0.15f);
			gasserModel.renderer.material = staggerMaterial;
			flashing = false;
		}
		if(vitalScript.curHP <= vitalScript.maxHP/2){
			flashing = true;
			gasserModel.renderer.material = flashMaterial;
			yield return new WaitForSeconds(0.15f);
			gasserModel.renderer.material = staggerMaterial;
			flashing = false;
		}
	}
	/// <summary>
	/// Ten flashes, with each pair of waits using the same random 0.1 to 0.3 s, give 2 to 6 s of
	/// flashing, then 0.6 s and a final flashMaterial; flashing is left true, so Update's swap
	/// stays off.
	/// </summary>
	public IEnumerator FinalFlashes () {
		flashing = true;
		for (int i = 0; i < 10; i++){
			float rand = Random.Range(0.1f, 0.3f);
			gasserModel.renderer.material = flashMaterial;
			yield return new WaitForSeconds(rand);
			gasserModel.renderer.material = staggerMaterial;
			yield return new WaitForSeconds(rand);  
		}
		yield return new WaitForSeconds(0.6f);
		gasserModel.renderer.material = flashMaterial;
	}
	void Run(){
		curMoveSpeed = moveSpeed;
		anim.SetBool("staggering", false);
		anim.SetBool("attacking", false);
		anim.SetBool("running", true);
	}
	/// <summary>
	/// Sets the animator to attacking in phases 1 and 3 and to attacking2 in phase 2 on every
	/// frame, starts AttackWait while attacking is false, and spins the boss during phases 1 and 3.
	/// </summary>
	void Attack(){
		if(phaseNumber == 1 || phaseNumber == 3){
			anim.SetBool("running", false);
			anim.SetBool("staggering", false);
			anim.SetBool("attacking2", false);
			anim.SetBool("attacking", true);
		}
		if(phaseNumber == 2){
			anim.SetBool("running", false);
			anim.SetBool("staggering", false);
			anim.SetBool("attacking", false);
			anim.SetBool("attacking2", true);
		}
		// attacking is cleared only by Stagger, so one AttackWait runs per stretch between stuns.
		if(attackCanStart && !attacking && vitalScript.curHP > 0){
			if(phaseNumber == 1 || phaseNumber == 3){
				attacking = true;
				StartCoroutine("AttackWait");
			}
			if(phaseNumber == 2){
				attacking = true;
				StartCoroutine("AttackWait");
			}
		}
		if(attacking){
			if(phaseNumber == 1 || phaseNumber == 3){
				// Spins about world up at rotateSpeed degrees per second, which StaggerWait sets
				// to 200 in phase 1 and 65 in phase 3, sweeping the shots around.
				transform.Rotate (Vector3.up * Time.deltaTime * rotateSpeed, Space.World);
			}
		}
	}
	void Stagger(){
		attacking = false;
		anim.SetBool("running", false);
		anim.SetBool("attacking", false);
		anim.SetBool("attacking2", false);
		anim.SetBool("staggering", true);
		curMoveSpeed = 0;
	}
	/// <summary>
	/// Shows the shield and hides the circle, applies the same phase adjustment as WaitAndWake,
	/// then fires bombs for the current phase.
	/// </summary>
	IEnumerator AttackWait () {
		circle.GetComponent<Canvas>().enabled = false;
		shield.SetActive(true);
		stunEffect.SetActive(false);
		if(phaseNumber == 2){
			phaseNumber = 3;
		}
		if(phaseNumber == 3 && phase3Complete == true){
			phase1Complete = false;
			phase2Complete = false;
			phase3Complete = false;
			phaseNumber = 1;
		}
		if(phaseNumber == 1){
			// Phase 1 fires 40 bomb1 shots 0.2 s apart, 8 s in all, which matches the phase-1
			// timer in StaggerWait.
			for (int i = 0; i < 40; i++){	
				Quaternion rot = transform.rotation;
				// Zeroes the x and z components and takes y from the shooter's rotation, while w
				// stays from the boss's rotation.
				rot.x =0;
				rot.y = shooter.transform.rotation.y;
				rot.z =0;
				Instantiate(bomb1, shooter.position, rot);
				yield return new WaitForSeconds(0.2f);
			}
		}
		if(phaseNumber == 3){
			// Phase 3 fires 75 bomb2 shots 0.2 s apart, 15 s in all, which fits within the 16 s
			// phase-3 timer.
			for (int i = 0; i < 75; i++){	
				Quaternion rot = transform.rotation;
				rot.x =0;
				rot.y = shooter.transform.rotation.y;
				rot.z =0;
				Instantiate(bomb2, shooter.position, rot);
				yield return new WaitForSeconds(0.2f);
			}
		}
		if(phaseNumber == 2){
			yield return new WaitForSeconds(0.5f);
			// Two rounds over drop locations 1 to 8, with one drop every 0.5 s.
			for (int ii = 0; ii < 2; ii++){	
				for (int i = 1; i < 9; i++){	
					Instantiate(dropBomb, dropBomblocs[i].transform.position, dropBomblocs[i].transform.rotation);
					yield return new WaitForSeconds(0.25f);
					yield return new WaitForSeconds(0.25f);
				}
			}
		}
	}
	/// <summary>
	/// Phase 1 runs 8 s and then falls through to phase 2 in the same call, which runs 8.5 s, sets
	/// phaseNumber to 3 and starts a stun. The phase-3 branch is then skipped because staggering is
	/// true; it runs in the next call after the stun and lasts 16 s before another stun.
	/// </summary>
	IEnumerator StaggerWait () {
		eyeLight.color = new Color(0.515f, 1, 0.175f, 1);
		eyeLight2.color = new Color(0.515f, 1, 0.175f, 1);
		if(phaseNumber == 1 && phase1Complete == false && staggering == false){
			rotateSpeed = 200;
			yield return new WaitForSeconds(8f);
			phase1Complete = true;
			phaseNumber = 2;
		}
		if(phaseNumber == 2 && phase2Complete == false && staggering == false){
			yield return new WaitForSeconds(8f);
			yield return new WaitForSeconds(0.5f);
			phase2Complete = true;
			phaseNumber = 3;
			staggering = true;
			staggerWaiting = false;
		}
		if(phaseNumber == 3 && phase3Complete == false && staggering == false){
			rotateSpeed = 65;
			yield return new WaitForSeconds(16f);
			phase3Complete = true;
			staggering = true;
			staggerWaiting = false;
		}
	}
}
