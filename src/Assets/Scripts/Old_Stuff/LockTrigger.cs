/*
 * Locks a room when the player walks in and starts its boss encounter. Start disables this
 * trigger's collider, and a coroutine re-enables it five seconds later. Update looks up the boss
 * bars once and keeps the "fsCol" collider off. On the first player entry, it plays narration for
 * the current area and either locks the doors or closes the boss bars. It also flags enemies as in
 * a boss fight, then destroys this object.
 */
using System.Collections;
using UnityEngine;
	public class LockTrigger : MonoBehaviour {
		public GameObject[] allDoors;
		public Door doorScript;
		public GameObject[] allEnemies;
		public EnemyMain enemyScript;
		public EnemyAnimations enemyAnimScript;
		public bool triggered;
		public GameObject fsCol; //for final boss fight
	public GameObject narrationManager;
	private NarrationManager narrationManagerScript;

	public SetupLevelGen levelSetupScript;
	public bool thisRoomHasBars; //ONLY for boss rooms
	public GameObject bossBars; //the spinner/boomer/gasser/driller bars (found once in Update)
	public bool bossBarsFound; //so u only find it once

		void Start(){
		narrationManager = GameObject.Find ("xNarrationManager");
		narrationManagerScript = narrationManager.GetComponent<NarrationManager>();

		levelSetupScript = GameObject.Find ("xManager").GetComponent<SetupLevelGen> ();
		// The trigger is off until EnableAfterSeconds finishes, so OnTriggerEnter cannot fire
		// during the first five seconds.
		collider.enabled = false;
		StartCoroutine ("EnableAfterSeconds");
		}

		void Update(){
			// The search runs on the first Update only, because bossBarsFound is set even when the
			// find returns null.
			if (thisRoomHasBars && !bossBarsFound) {
				bossBars = GameObject.Find ("BossBars");
				bossBarsFound = true;
			}
			// While "fsCol" exists, its collider is switched off again every frame.
			if (GameObject.Find ("fsCol") != null) {
				fsCol = GameObject.Find ("fsCol");
				fsCol.collider.enabled = false;
			}
		}

		IEnumerator EnableAfterSeconds(){
			yield return new WaitForSeconds (5.0f);
			collider.enabled = true;
		}

		void OnTriggerEnter(Collider other){
			if(other.gameObject.tag == "Player"){
				//FIND DOORS*********
				allDoors = GameObject.FindGameObjectsWithTag ("Door");
				allEnemies = GameObject.FindGameObjectsWithTag ("Enemy");


			// The area flags are checked one by one, so if several are true, several narration
			// sets play.
			if(triggered == false){
				triggered = true;

				//Dungeon
				if(levelSetupScript.inDungeon == true){
					narrationManagerScript.SpinnerLines();
				}

				if(levelSetupScript.inCastle == true){
					narrationManagerScript.BoomerLines();
				}

				if(levelSetupScript.inWoods == true){
					narrationManagerScript.GasserLines();
				}

				if(levelSetupScript.inMines == true){
					narrationManagerScript.DrillerLines();
				}

				if(levelSetupScript.inSnow == true){
					narrationManagerScript.FinalBossLines();
				}

				
				//for other bosses besides spinner
				if(thisRoomHasBars == false){

					//Lock Doors*********
					foreach(GameObject thisDoor in allDoors){
						if(thisDoor != null){
						doorScript =  thisDoor.GetComponent<Door>();
							// Doors that are already locked are skipped, so LockThis runs only on
							// unlocked ones.
							if(doorScript.locked == false){
						        doorScript.LockThis();
								}
						}
					}
					//***********

					//FIND Enemies
					foreach(GameObject thisEnemy in allEnemies){
						if(thisEnemy != null){
							enemyScript = thisEnemy.GetComponent<EnemyMain>();
							enemyAnimScript = thisEnemy.GetComponent<EnemyAnimations>();
							enemyScript.playerFightingBoss = true;
						}
					}
					//***********

					if(fsCol != null){
					fsCol.collider.enabled = true;
					}
				}

				//for spinner boss
				if(thisRoomHasBars == true){




					// In the tutorial the bars still close, but enemies are not put into
					// boss-fight mode.
					if(levelSetupScript.inTutorial == false){//only do this for spinner boss, but not after tutorial door!

						//FIND Enemies
						foreach(GameObject thisEnemy in allEnemies){
							if(thisEnemy != null){
								enemyScript = thisEnemy.GetComponent<EnemyMain>();
								enemyAnimScript = thisEnemy.GetComponent<EnemyAnimations>();
								enemyScript.playerFightingBoss = true;
							}
						}
						//***********
					}




						//call game object's closebars function
					bossBars.GetComponent<BossBars>().CloseBars();
					bossBars.GetComponent<BossBars>().StartCoroutine("BarAudio");

				}



				Destroy(gameObject);
				}
			}
		}

		void OnTriggerStay(Collider other){
			if(other.gameObject.tag == "Player"){

			}
		}
	}
