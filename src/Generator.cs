/*
 * Tears down the current level and builds a new one. WaitAndReset starts the fader, waits a
 * second, then calls Reset and starts Scan. Reset first calls DestroyEverything, which restores
 * the player's state and destroys tagged level objects. It then runs the area setup chosen by the
 * SetupLevelGen flags. It builds either the room grid (RoomsToTheGrid, then SideroomsToTheGrid,
 * then RoomInstantiator) or the tutorial room, respawns the player and unlocks all doors. Start
 * must run first, because Reset reads levelSetupScript.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Generator : MonoBehaviour {
	public GameObject wall;
	public GameObject door;
	public GameObject plus;
	public GameObject corner;
	public GameObject t;
	public GameObject startRoom;
  public GameObject bossRoom;
	public GameObject[] rooms;
	public GameObject[] normalSiderooms;
	public GameObject[] combatSiderooms;
	public GameObject[] magicSiderooms;
	public GameObject[] dealSiderooms;
	public GameObject tutorialRoom;
	[Range(0,100)]
	public int sideRoomProbability;
	[Range(0f,100f)]
	public float scale;
	[Range(3, 20)]
	public int roomNumber;
	/// <summary>
	/// These arrays are refilled by the tag searches on every DestroyEverything call and are only
	/// used inside it.
	/// </summary>
	public GameObject[] allWalls;
	public GameObject[] allDoors;
	public GameObject[] allRooms;
	public GameObject[] allContainers;
	public GameObject[] allChests;
	public GameObject[] allOrbs;
	public GameObject[] allPickUps;
	public GameObject[] allEnemies;
	public GameObject[] allEnemyParents;
	public GameObject[] allSpells;
	public GameObject[] allTraps;
	public GameObject boss;
	public GameObject[] allDoors2;
	public Door doorScript;
	public AstarPath myAstar;
	public Fader fader;
	public GameObject musicManager;
	public MusicManager musicManagerScript;
	public SetupLevelGen levelSetupScript;
	public GameObject player;
	
	void Start () {
		musicManager = GameObject.Find("xMusicManager");
		musicManagerScript = musicManager.GetComponent<MusicManager>();
		levelSetupScript = GetComponent<SetupLevelGen>();
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.R)) {
		}
	}
	
	/// <summary>
	/// The one-second wait lets the transition play before the rebuild. Scan is started after Reset
	/// so the pathfinding graph is built from the new rooms.
	/// </summary>
	public IEnumerator WaitAndReset(){
		fader = GameObject.Find("Fader").GetComponent<Fader>();
		fader.StartCoroutine("LevelTransition");
		yield return new WaitForSeconds(1.0f);
		Reset();
		StartCoroutine("Scan");
	}
	
	public void DestroyEverything () {
		if(GameObject.FindGameObjectWithTag("Player") != null){
			player = GameObject.FindGameObjectWithTag("Player");
			player.GetComponent<PlayerPath>().attackTarget = null;
			player.GetComponent<PlayerAnimations>().Idling();
			player.GetComponent<SpellManager>().model.renderer.material = GameObject.FindGameObjectWithTag("Player").GetComponent<SpellManager>().normalMaterial;
			player.GetComponent<SpellManager>().mask.renderer.material = GameObject.FindGameObjectWithTag("Player").GetComponent<SpellManager>().maskMaterial;
			player.GetComponent<PlayerAnimations>().canRoll = true;
			player.GetComponent<PlayerAnimations>().sneaking = false;
			player.GetComponent<PlayerAnimations>().idling = false;
			player.GetComponent<PlayerAnimations>().fainted = false;	
			player.GetComponent<PlayerMain>().playerNoticed = false;
			player.GetComponent<PlayerMain>().playerInRange = false;
			player.GetComponent<PlayerAnimations>().swordCone.GetComponent<WeaponSword>().canHit = true;
			player.GetComponent<PlayerAnimations>().swordCone.GetComponent<SwordAudio>().ClearAddedAudiosources();
			player.GetComponent<VitalManager>().invincible = false;
			player.GetComponent<FootprintSpawner>().reachedSpawnEnd = true;
			player.GetComponent<FootprintSpawner>().reachedSpawnEnd2 = true;
			// Vitals, spells and the Ancient Armor effect are reset only in the dungeon; other
			// areas keep them.
			if(levelSetupScript.inDungeon){
				player.GetComponent<VitalManager>().Reset();
				player.GetComponent<SpellManager>().ClearSpells();
				player.GetComponent<SpellManager>().ClearSpellIcons();
				if(GameObject.Find("Spell_Effect_Ancient_Armor_PREFAB(Clone)") != null){
					Destroy(GameObject.Find("Spell_Effect_Ancient_Armor_PREFAB(Clone)"));
				}
			}
			// Inside the player check, so pick-ups are cleared only when a Player-tagged object
			// exists.
			GameObject.Find("xxxPickUpManager").GetComponent<PickUpManager>().ClearPickUps();
		}
		allWalls = GameObject.FindGameObjectsWithTag ("Wall");	
		allDoors = GameObject.FindGameObjectsWithTag ("DoorCol");	
		allRooms = GameObject.FindGameObjectsWithTag ("Room");
		allContainers = GameObject.FindGameObjectsWithTag ("Container");
		allChests = GameObject.FindGameObjectsWithTag ("Chest");
		allOrbs = GameObject.FindGameObjectsWithTag ("Orb");
		allPickUps = GameObject.FindGameObjectsWithTag ("PickUp");
		allEnemies = GameObject.FindGameObjectsWithTag ("Enemy");	
		allEnemyParents = GameObject.FindGameObjectsWithTag ("EnemyParent");
		allSpells = GameObject.FindGameObjectsWithTag ("Spell");
		allTraps = GameObject.FindGameObjectsWithTag ("Trap");
		if(GameObject.FindGameObjectWithTag ("Boss") != null){
			boss = GameObject.FindGameObjectWithTag ("Boss");	
		}
		
		foreach (GameObject g in allWalls){
			Destroy(g);
		}	
		foreach (GameObject g in allDoors){
			Destroy(g);
		}
		foreach (GameObject g in allRooms){
			Destroy(g);
		}
		foreach (GameObject g in allContainers){
			Destroy(g);
		}
		foreach (GameObject g in allChests){
			Destroy(g);
		}
		foreach (GameObject g in allOrbs){
			Destroy(g);
		}
		foreach (GameObject g in allPickUps){
			Destroy(g);
		}
		foreach (GameObject g in allEnemies){
			Destroy(g);
		}	
		foreach (GameObject g in allEnemyParents){
			Destroy(g);
		}
		foreach (GameObject spell in allSpells){
			if(spell.name != "Spell_Effect_Ancient_Armor_PREFAB(Clone)"){
				Destroy(spell);
			}
		}
		foreach (GameObject g in allTraps){
			Destroy(g);
		}
		if(boss != null){
			Destroy(boss);
		}
		Destroy(GameObject.Find("MovementFlag"));
		if(GameObject.FindGameObjectWithTag("Key") != null){
			Destroy(GameObject.FindGameObjectWithTag("Key"));
		}
	}
	
	/// <summary>
	/// DestroyEverything must run first, because the new rooms are spawned with the same tags that
	/// the sweep searches for.
	/// </summary>
	public void Reset () {
		DestroyEverything ();
		if(GameObject.FindGameObjectWithTag("Player") != null){
			player = GameObject.FindGameObjectWithTag("Player");
			player.GetComponent<PlayerAnimations>().addedFaintSource = false;
			player.GetComponent<PlayerAnimations>().addedFootStepSource = false;
			player.GetComponent<PlayerAnimations>().addedRollSource = false;
		}
		// The area flags are checked independently, so if more than one is set, each matching
		// setup runs in this order.
		if(levelSetupScript.inDungeon){
			levelSetupScript.SetupDungeon();
		}
		if(levelSetupScript.inCastle){
			levelSetupScript.SetupCastle();
		}
		if(levelSetupScript.inWoods){
			levelSetupScript.SetupWoods();
		}
		if(levelSetupScript.inMines){
			levelSetupScript.SetupMines();
		}
		if(levelSetupScript.inSnow){
			levelSetupScript.SetupSnow();
		}
		// The grid has 2*roomNumber+1 rows and 7 columns; roomNumber 5 gives 11 by 7.
		// RoomsToTheGrid writes the main path, SideroomsToTheGrid turns some door codes into
		// side-room codes, and RoomInstantiator spawns a prefab per cell at (row*scale, 0,
		// column*scale). The order is required because each step reads the codes the previous step
		// wrote.
		if(!levelSetupScript.inTutorial){
			int[,] grid = new int[2*roomNumber+1, 7];
			RoomsToTheGrid roomsToTheGrid = gameObject.AddComponent<RoomsToTheGrid>();
			roomsToTheGrid.PutRoomsToTheGrid(ref grid, roomNumber);
			SideroomsToTheGrid sideroomsToTheGrid = gameObject.AddComponent<SideroomsToTheGrid>();
			// Returns three special side rooms, one per type, which RoomInstantiator takes in grid
			// order for codes 35 to 38.
			List<GameObject> specialSideroomsList = sideroomsToTheGrid.PutSideRoomsToTheGrid(ref grid, roomNumber, sideRoomProbability, combatSiderooms, magicSiderooms, dealSiderooms);
			RoomInstantiator roomInstantiator = gameObject.AddComponent<RoomInstantiator>();
			roomInstantiator.InstantiateRooms(wall, door, plus, corner, t, startRoom, bossRoom, rooms, normalSiderooms, specialSideroomsList, scale, roomNumber, grid);
		}
		if(levelSetupScript.inTutorial){
			levelSetupScript.SetupTutorial();
			Instantiate(tutorialRoom, transform.position, Quaternion.identity);
		}
		// Looks the player up by object name here, whereas the other lookups use the Player tag.
		GameObject.Find("Player").GetComponent<PlayerSpawn>().Reset();
		allDoors2 = GameObject.FindGameObjectsWithTag ("Door");	
		foreach (GameObject g in allDoors2){
			// Skips entries that compare equal to null before calling UnlockThis.
			if(g != null){
				doorScript = g.GetComponent<Door>();
				doorScript.UnlockThis();
			}
		}
	}
  
  /// <summary>
  /// WaitForSeconds always yields at least one frame, so the scan runs after objects destroyed by
  /// Reset are gone.
  /// </summary>
  public IEnumerator Scan () {
    yield return new WaitForSeconds(0.05f);
    myAstar.Scan();
  }
}
