using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Boss that notices the player within noticeRange, then loops: attacks for 8.8 s, staggers for 7.5
/// s with its shield down, grows once at half health, and on death explodes, drops a key and
/// unlocks the doors.
/// </summary>
public class BossBoomer : MonoBehaviour {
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
	
	public GameObject boom, deathBoom, boom2;
	
	public bool staggering;
	private bool staggering2 = true;
	private bool staggerWaiting;
	
	public bool deathBoomInstantiated;
	
	public Material normalMaterial, flashMaterial, staggerMaterial, midMaterial;
	public GameObject boomerModel;
	
	public WeaponSword swordScript;
	
	public GameObject stunEffect;
	
	public bool grown;
	
	public GameObject key;
	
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
	
	private BoomerAudio audioScript;
	
	public GameObject narrationManager;
	private NarrationManager narrationManagerScript;
	
	public bool changedToStaggerMaterial;
	
	public Light eyeLight, eyeLight2;
	
	public GameObject shield;
	
	// Use this for initialization
	void Start () {
		optionsScript = GameObject.Find("OptionsCanvas").GetComponent<OptionsMenu>();
		
		narrationManager = GameObject.Find("xNarrationManager"); 
		narrationManagerScript = narrationManager.GetComponent<NarrationManager>();
		
		anim = GetComponent<Animator>();
		vitalScript = GetComponent<VitalManager>();
		
		audioScript = GetComponent<BoomerAudio>();
		
		col = GetComponent<BoxCollider>();
		
		boom = (GameObject)Resources.Load("effects/Boom_Effect", typeof(GameObject));
		deathBoom = (GameObject)Resources.Load("effects/BoomerDeath_Effect", typeof(GameObject));
		boom2 = (GameObject)Resources.Load("effects/Boom2_Effect", typeof(GameObject));
		
		key = (GameObject)Resources.Load("drops/Key", typeof(GameObject));
		
		musicManager = GameObject.Find("xMusicManager");
		musicManagerScript = musicManager.GetComponent<MusicManager>();
		
		if(GameObject.Find("fsCol") != null){
			fsCol = GameObject.Find("fsCol");
		}
		
		eyeLight.color = new Color(.515f, 1f, .175f, 1f);
		eyeLight2.color = new Color(.515f, 1f, .175f, 1f);
		
		shield.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
		if(GameObject.FindGameObjectWithTag("Player") != null) { 		//this is for when the dragSword drops us as a an enemy and we need to retarget the player after it
			player = GameObject.FindGameObjectWithTag("Player"); 		//this is for when the dragSword drops us as a an enemy and we need to retarget the player after it
			// Needs a "SwordCone" child with a WeaponSword on the player, or this throws.
			swordScript = player.transform.Find("SwordCone").GetComponent<WeaponSword>();
		}
		
		// Needs a player found at least once; before that player is null.
		target = player.transform.position;
		
		
		
		
		//check to see if ded
		if(vitalScript.curHP <= 0){
			fainted = true;
		}
		
		if(vitalScript.curHP > 0){
			fainted = false;
		}
		
		if(fainted){
			
			anim.SetBool("attacking", false);
			anim.SetBool("running", false);
			anim.SetBool("fainted", true);
			col.enabled = false;
			
			swordScript.enemyInRange = false;
			
			stunEffect.SetActive(false);
			
			shield.SetActive(false);
	
			// The fainted block runs every frame until FinalBoom destroys us about 6.8 s later
			// (4.8 + 2), so this flag keeps the death sequence to one run.
			if(!deathBoomInstantiated)	{
				//final explosion and stuff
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
		
		if(!fainted){
		
		
			//this makes him grow once he gets to half health
			if(vitalScript.curHP > (vitalScript.maxHP / 2)){
				transform.localScale = new Vector3(1, 1, 1);
				circle.transform.localScale = new Vector2(1f, 1f);
			}
			if(vitalScript.curHP <= (vitalScript.maxHP / 2)){
				// Runs every frame at or below half. Each Lerp closes only a deltaTime/2.5 share
				// of the gap to 1.5 (about 0.0067 at 60 fps). Growth stops when the first GrowWait
				// sets grown 4 s later.
				Grow();
			}
			
			col.enabled = true;
	
			//check to see if we have to run
			distanceToPlayer = Vector3.Distance(transform.position, target);
			
			//control circle thing
			if(!fainted && mouseOver){
				//turn opaque
				uiCircle.color = new Color(1f, 1f, 1f, 1f);
			}
			if(!fainted && !mouseOver){
				//back to the options colour
				uiCircle.color = optionsScript.enemyCirclesColor;
			}
			
			if(canMove){
				if(distanceToPlayer <= noticeRange){
					playerNoticed = true;
				}
				
				//start boss music
				if(playerNoticed && !bossMusicStarted){
					bossMusicStarted = true;
							
					if(musicManagerScript.musicOn){
						musicManagerScript.CrossFadeMusic(musicManagerScript.bossMusic, .5f);
					}
					if(!musicManagerScript.musicOn){
						musicManagerScript.CrossFadeMusic(musicManagerScript.bossMusic, .5f);
					}
				}
				
				// Repeated every frame while noticed, so enemies spawned mid-fight are also kept
				// from chasing. Every Enemy-tagged object must have an EnemyMain.
				if(playerNoticed){
					//turn off all other enemies
					allEnemies = GameObject.FindGameObjectsWithTag("Enemy");
					
					foreach(GameObject enemy in allEnemies){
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
				//showing the exclamation mark when player is noticed
				playerNoticed = true;

				//show the exclamation mark, then hide it and set a bool to true so it doesn't do it again
				if(!markShown){
					// markShown is set only after the 0.8 s wait, so a new coroutine starts each
					// frame in that window.
					StartCoroutine(ShowExclamationMark());
				}
				
				//move toward the target until he's close enough
				if(canMove && playerNoticed && !staggering){
					if(distanceToPlayer > 2f) {
						
						curMoveSpeed = moveSpeed;	
						
						//stop when reached target so we don't walk in place
						if(distanceToPlayer <= 2f){
							curMoveSpeed = 0f;
						}
					}
					
				} 
 				
			}
	
			//check if the player is close enough to attack
			if(playerNoticed && canMove && !staggering){
				// The attacking flag lets only one AttackWait run at a time.
				Attack();
				
				// staggerWaiting keeps a single 8.8 s countdown to the next stagger running.
				if(!staggerWaiting){
					staggerWaiting = true;
					StartCoroutine("StaggerWait");
				}
			}
			
			if(staggering){
				//turn on circle
				circle.GetComponent<Canvas>().enabled = true;
				
				stunEffect.SetActive(true);
				
				Stagger();
				
				// Starts the 7.5 s wake timer once per stagger; WaitAndWake resets staggering2.
				if(staggering2){
					staggering2 = false;
					StartCoroutine(WaitAndWake());
				}
				
				//make eyes red
				if(!fainted){
					eyeLight.color = new Color(.96f, .195f, .04f, 1f);
					eyeLight2.color = new Color(.96f, .195f, .04f, 1f);
				}
			}
			
			else{
				//turn off circle
				circle.GetComponent<Canvas>().enabled = false;
				
				stunEffect.SetActive(false);
				// Skipped while flashing so a running flash isn't overwritten each frame.
				if(vitalScript.curHP > (vitalScript.maxHP / 2) && !flashing){
					boomerModel.renderer.material = normalMaterial;
				}
				if(vitalScript.curHP <= (vitalScript.maxHP / 2) && !flashing){
					boomerModel.renderer.material = midMaterial;
				}
			}
		
		}
	}
	
	public void Grow(){
		Vector3 min = transform.localScale;
		Vector3 max = new Vector3(1.5f, 1.5f, 1.5f);
		
		if(!grown){
			transform.localScale = Vector3.Lerp(min, max, Time.deltaTime/2.5f);
			
			StartCoroutine("GrowWait");
		}
	}
	
	/// <summary>
	/// The shield is off for the whole stagger; AttackWait turns it back on.
	/// </summary>
	public IEnumerator WaitAndWake(){
		shield.SetActive(false);
		
		yield return new WaitForSeconds(7.5f);
		staggering = false;
		staggering2 = true;
		changedToStaggerMaterial = false;
	}
	
	public IEnumerator GrowWait(){
		yield return new WaitForSeconds(4f);
		grown = true;
	}
	
	public IEnumerator ShowExclamationMark(){
		//show the mark
		vitalScript.showMark = true;
		
		//hang on it for a sec
		yield return new WaitForSeconds(.8f);
		
		//hid it
		vitalScript.showMark = false;
		markShown = true;
	}
	
	/// <summary>
	/// Order: eyes go dark, then after 4.8 s the explosion, key, door unlocks and enemy release.
	/// The model is hidden, and 2 s later the object is destroyed. Requires a parent object.
	/// </summary>
	public IEnumerator FinalBoom(){
		eyeLight.color = new Color(0f, 0f, 0f, 0f);
		eyeLight2.color = new Color(0f, 0f, 0f, 0f);
		
		yield return new WaitForSeconds(4.8f);

		Instantiate(boom2, transform.position, Quaternion.identity); 
		
		Instantiate(key, transform.position, Quaternion.identity);
		
		narrationManagerScript.BoomerWinLines();
		
		//unlock all the doors
		allDoors = GameObject.FindGameObjectsWithTag("Door");
			
		foreach(GameObject door in allDoors){
			if(door != null){
				doorScript = door.GetComponent<Door>();
				
				doorScript.UnlockThis();
			}
		}
		
		//turn them back on
		allEnemies = GameObject.FindGameObjectsWithTag("Enemy");
		
		foreach(GameObject enemy in allEnemies){
			if(enemy != null){
				enemyScript = enemy.GetComponent<EnemyMain>();
				
				enemyScript.playerFightingBoss = false;
			}
		}
		
		//for music
		if(!bossMusicEnded){
			bossMusicEnded = true;
			
			if(musicManagerScript.musicOn){
				musicManagerScript.CrossFadeMusic(musicManagerScript.castleMusic, 1f);
			}
			if(!musicManagerScript.musicOn){
				musicManagerScript.CrossFadeMusic(musicManagerScript.castleMusic, 1f);
			}
		}
		
		//turn of that flowerPatch collider so we can move
		if(fsCol != null){
			// fsCol is only set in Start if it existed then.
			fsCol.collider.enabled = false;
		}
		
		boomerModel.renderer.enabled = false;
		
		yield return new WaitForSeconds(2f);
		
		Destroy(transform.parent.gameObject);
		Destroy(gameObject);
	}
	
	public IEnumerator Flash(){
		if(vitalScript.curHP > (vitalScript.maxHP / 2)){
			flashing = true;
			
			boomerModel.renderer.material = flashMaterial;
			yield return new WaitForSeconds(.15f);
			boomerModel.renderer.material = staggerMaterial;
			
			flashing = false;
		}
		if(vitalScript.curHP <= (vitalScript.maxHP / 2)){
			flashing = true;
			
			boomerModel.renderer.material = flashMaterial;
			yield return new WaitForSeconds(.15f);
			boomerModel.renderer.material = staggerMaterial;
			
			flashing = false;
		}
	}
	
	/// <summary>
	/// Ten flash/stagger pairs of 0.2–0.6 s each, then 0.6 s, ending on the flash material.
	/// flashing is never cleared here.
	/// </summary>
	public IEnumerator FinalFlashes(){
		flashing = true;
		
		for(int i = 0; i < 10; i++){
			float rand = Random.Range(.1f, .3f);
			
			boomerModel.renderer.material = flashMaterial;
			yield return new WaitForSeconds(rand);
			boomerModel.renderer.material = staggerMaterial;
			yield return new WaitForSeconds(rand);
		}
		
		yield return new WaitForSeconds(.6f);
		
		boomerModel.renderer.material = flashMaterial;
	}
	
	//starts the running
	void Run(){
		//run faster
		curMoveSpeed = moveSpeed;
		
		//stop attacking/staggering
		anim.SetBool("staggering", false);
		anim.SetBool("attacking", false);
		
		//start running
		anim.SetBool("running", true);
	}
	
	void Attack() {
		if(!attacking && vitalScript.curHP > 0){
			//start attacking
			attacking = true;
			
			//stop running/staggering
			anim.SetBool("running", false);
			anim.SetBool("staggering", false);
			
			//actual attack
			anim.SetBool("attacking", true);

			StartCoroutine("AttackWait");
		}
	}

	/// <summary>
	/// Called every frame while staggering; changedToStaggerMaterial swaps the material once per
	/// stagger until WaitAndWake resets it.
	/// </summary>
	void Stagger(){
		//stop attacking
		attacking = false;
		
		anim.SetBool("running", false);
		anim.SetBool("attacking", false);
		
		//start staggering
		anim.SetBool("staggering", true);
		
		//stop moving
		curMoveSpeed = 0f;
		
		if(!changedToStaggerMaterial){
			boomerModel.renderer.material = staggerMaterial;
			changedToStaggerMaterial = true;
		}
	}

	/// <summary>
	/// The shield is up through the 2.25 s wind-up. The blast is skipped if a stagger began
	/// meanwhile. attacking clears 0.65 s later, so the boss attacks at most once every 2.9 s.
	/// </summary>
	IEnumerator AttackWait(){
		shield.SetActive(true);
		yield return new WaitForSeconds(2.25f);
		//attack #1
		
		if(!staggering && vitalScript.curHP > (vitalScript.maxHP / 2)){
			//expanding circle and damages thing
			Instantiate(boom, transform.position, Quaternion.identity);
			
			audioScript.StartCoroutine("ExplosionAudio");
		}
		else if(!staggering){
			//expanding circle and damages thing
			Instantiate(boom2, transform.position, Quaternion.identity);
			
			audioScript.StartCoroutine("ExplosionAudio");
		}
		
		yield return new WaitForSeconds(.65f);
		attacking = false;
	}
	
	IEnumerator StaggerWait(){	
		//normal eye colour when not staggered
		if(vitalScript.curHP > (vitalScript.maxHP / 2) && !staggering){
			eyeLight.color = new Color(.515f, 1f, .175f, 1f);
			eyeLight2.color = new Color(.515f, 1f, .175f, 1f);
		}
		if(vitalScript.curHP <= (vitalScript.maxHP / 2) && !staggering){
			eyeLight.color = new Color(.85f, .65f, 0f, 1f);
			eyeLight2.color = new Color(.85f, .65f, 0f, 1f);
		}

		//how long he waits before staggering again
		yield return new WaitForSeconds(8.8f);
		
		
		staggering = true;
		staggerWaiting = false;
	}
	
}
