/*
 * Configures the level Generator on the same object for one of five areas, or marks the tutorial,
 * and switches lights between menu and play. Each area Setup method sets one in* flag, copies that
 * area's room count into the generator, fills its room prefab arrays from Resources folders, picks
 * start, boss and wall prefabs, tints the main light and writes the area title. Start leaves the
 * tutorial flag set and the menu light on, and Update then follows MainMenu.inMainMenu every
 * frame.
 */
using UnityEngine;

public class SetupLevelGen : MonoBehaviour {
	
	/// <summary>
	/// Taken from this same GameObject in Start, so a Generator component must sit beside this
	/// script.
	/// </summary>
	Generator generatorScript;
	
	public Light mainLight;
    public Light menuLight;
	
	public LevelNameText levelNameTextScript;
	
	public MainMenu mainMenuScript;
	
	/// <summary>
	/// Exactly one of these is true after Start or any Setup call.
	/// </summary>
	public bool inDungeon, inCastle, inWoods, inMines, inSnow, inTutorial;
	
	/// <summary>
	/// Set in the Inspector; the matching Setup method copies one of these into
	/// generatorScript.roomNumber.
	/// </summary>
	public int dungeonRoomNumber, castleRoomNumber, woodsRoomNumber, minesRoomNumber, snowRoomNumber;

    public bool thisIsDemo;
	
	
	// Use this for initialization
	void Start () {
		
		generatorScript = GetComponent<Generator>();
		
		// Both lookups go by scene object name; GameObject.Find returns null for a missing name,
		// so renaming LevelNameText or MainMenuCanvas makes Start throw.
		levelNameTextScript = GameObject.Find("LevelNameText").GetComponent<LevelNameText>();
		mainMenuScript = GameObject.Find("MainMenuCanvas").GetComponent<MainMenu>();
		
		// The game opens in the tutorial state; no area is active until a Setup method is called.
		inDungeon = false;
		inCastle = false;
		inWoods = false;
		inMines = false;
		inSnow = false;
		inTutorial = true;
		

        menuLight.enabled = true;
        mainLight.enabled = false;
		
	}
	
	void Update () {
		
		// The two checks are complementary, so once Update runs one light is on and the other off,
		// and the lights are reasserted every frame, overriding changes made elsewhere.
		if(mainMenuScript.inMainMenu){
			mainLight.enabled = false;
            menuLight.enabled = true;
        }
		if(!mainMenuScript.inMainMenu){
			mainLight.enabled = true;
            menuLight.enabled = false;
        }
		
	}
	
	/// <summary>
	/// Like the other area setups, this overwrites the generator fields it sets, so calling a
	/// different Setup afterward replaces the previous area's prefabs.
	/// </summary>
	public void SetupDungeon(){

		inDungeon = true;
		inCastle = false;
		inWoods = false;
		inMines = false;
		inSnow = false;
		inTutorial = false;
		
		generatorScript.roomNumber = dungeonRoomNumber;
		
		// LoadAll returns every GameObject in that Resources folder; an empty or missing folder
		// yields an empty array rather than null.
		generatorScript.rooms = Resources.LoadAll<GameObject>("rooms");
		generatorScript.normalSiderooms = Resources.LoadAll<GameObject>("normalSiderooms");
		generatorScript.combatSiderooms = Resources.LoadAll<GameObject>("combatSiderooms");
		generatorScript.magicSiderooms = Resources.LoadAll<GameObject>("magicSiderooms");
		generatorScript.dealSiderooms = Resources.LoadAll<GameObject>("dealSiderooms");
		
		// Resources.Load returns null when no asset exists at the path, and the cast lets that
		// null through.
		generatorScript.startRoom = (GameObject)Resources.Load("startrooms/xDungeonRoomBareStart", typeof(GameObject));
		generatorScript.bossRoom = (GameObject)Resources.Load("bossrooms/xDungeonRoomBareBoss", typeof(GameObject));
		
		// Dungeon and castle share the same wall and door prefabs.
		generatorScript.wall = (GameObject)Resources.Load("walls/xWall_Single10", typeof(GameObject));
		generatorScript.plus = (GameObject)Resources.Load("walls/xWall_Plus10", typeof(GameObject));
		generatorScript.corner = (GameObject)Resources.Load("walls/xWall_Corner10", typeof(GameObject));
		generatorScript.t = (GameObject)Resources.Load("walls/xWall_T10", typeof(GameObject));
		generatorScript.door = (GameObject)Resources.Load("walls/xDoor10", typeof(GameObject));
		
		// Main light settings persist until another Setup call changes them.
		mainLight.color = new Color(0.16f, 0.255f, 0.395f, 1);//gray
		mainLight.intensity = 0.6f;
		
		// The dashes around the area name are part of the displayed title.
		levelNameTextScript.thisText.text = "- Dungeon -";
		
	}
	
	public void SetupCastle(){
		
		inDungeon = false;
		inCastle = true;
		inWoods = false;
		inMines = false;
		inSnow = false;
		inTutorial = false;
		
		generatorScript.roomNumber = castleRoomNumber;
		
		// Castle main rooms come from roomscastle, not from the rooms folder the dungeon uses.
		generatorScript.rooms = Resources.LoadAll<GameObject>("roomscastle");
		generatorScript.normalSiderooms = Resources.LoadAll<GameObject>("normalSideroomsCastle");
		// Castle reuses the dungeon's combat and magic side-room folders, while its normal and
		// deal side rooms come from castle folders.
		generatorScript.combatSiderooms = Resources.LoadAll<GameObject>("combatSiderooms");
		generatorScript.magicSiderooms = Resources.LoadAll<GameObject>("magicSiderooms");
		generatorScript.dealSiderooms = Resources.LoadAll<GameObject>("dealSideroomsCastle");
		
		generatorScript.startRoom = (GameObject)Resources.Load("startrooms/xCastleRoomBareStart", typeof(GameObject));
		generatorScript.bossRoom = (GameObject)Resources.Load("bossrooms/xCastleRoomBareBoss", typeof(GameObject));
		
		generatorScript.wall = (GameObject)Resources.Load("walls/xWall_Single10", typeof(GameObject));
		generatorScript.plus = (GameObject)Resources.Load("walls/xWall_Plus10", typeof(GameObject));
		generatorScript.corner = (GameObject)Resources.Load("walls/xWall_Corner10", typeof(GameObject));
		generatorScript.t = (GameObject)Resources.Load("walls/xWall_T10", typeof(GameObject));
		generatorScript.door = (GameObject)Resources.Load("walls/xDoor10", typeof(GameObject));
		
		
		mainLight.color = new Color(0.175f, 0.16f, 0.145f, 1);//brown level 2 (C)
		mainLight.intensity = 0.75f;
		
		levelNameTextScript.thisText.text = "- Castle -";
		
	}
	
	public void SetupWoods(){
		
		inDungeon = false;
		inCastle = false;
		inWoods = true;
		inMines = false;
		inSnow = false;
		inTutorial = false;
		
		generatorScript.roomNumber = woodsRoomNumber;
		
		generatorScript.rooms = Resources.LoadAll<GameObject>("roomswoods");
		generatorScript.normalSiderooms = Resources.LoadAll<GameObject>("normalSideroomsWoods");
		generatorScript.combatSiderooms = Resources.LoadAll<GameObject>("combatSideroomsWoods");
		generatorScript.magicSiderooms = Resources.LoadAll<GameObject>("magicSideroomsWoods");
		generatorScript.dealSiderooms = Resources.LoadAll<GameObject>("dealSideroomsWoods");
		
		generatorScript.startRoom = (GameObject)Resources.Load("startrooms/xWoodsRoomBareStart", typeof(GameObject));
		generatorScript.bossRoom = (GameObject)Resources.Load("bossrooms/xWoodsRoomBareBoss", typeof(GameObject));
		
		generatorScript.wall = (GameObject)Resources.Load("walls/xWoodsWall_Single", typeof(GameObject));
		generatorScript.plus = (GameObject)Resources.Load("walls/xWoodsWall_Plus", typeof(GameObject));
		generatorScript.corner = (GameObject)Resources.Load("walls/xWoodsWall_Corner", typeof(GameObject));
		generatorScript.t = (GameObject)Resources.Load("walls/xWoodsWall_T", typeof(GameObject));
		// Woods, mines and snow all use the Empty prefab as door, where dungeon and castle use
		// xDoor10.
		generatorScript.door = (GameObject)Resources.Load("walls/Empty", typeof(GameObject));
		
		mainLight.color = new Color(0.21f, 0.215f, 0.255f, 1);//gray level 2 (A)
		mainLight.intensity = 0.8f;
		
		levelNameTextScript.thisText.text = "- Woods -";
		
	}
	
	public void SetupMines(){
		
		inDungeon = false;
		inCastle = false;
		inWoods = false;
		inMines = true;
		inSnow = false;
		inTutorial = false;
		
		generatorScript.roomNumber = minesRoomNumber;
		
		generatorScript.rooms = Resources.LoadAll<GameObject>("roomsmines");
		generatorScript.normalSiderooms = Resources.LoadAll<GameObject>("normalSideroomsMines");
		generatorScript.combatSiderooms = Resources.LoadAll<GameObject>("combatSideroomsMines");
		generatorScript.magicSiderooms = Resources.LoadAll<GameObject>("magicSideroomsMines");
		generatorScript.dealSiderooms = Resources.LoadAll<GameObject>("dealSideroomsMines");
		
		generatorScript.startRoom = (GameObject)Resources.Load("startrooms/xMinesRoomBareStart", typeof(GameObject));
		generatorScript.bossRoom = (GameObject)Resources.Load("bossrooms/xMinesRoomBareBoss", typeof(GameObject));
		
		generatorScript.wall = (GameObject)Resources.Load("walls/xMinesWall_Single", typeof(GameObject));
		generatorScript.plus = (GameObject)Resources.Load("walls/xMinesWall_Plus", typeof(GameObject));
		generatorScript.corner = (GameObject)Resources.Load("walls/xMinesWall_Corner", typeof(GameObject));
		generatorScript.t = (GameObject)Resources.Load("walls/xMinesWall_T", typeof(GameObject));
		generatorScript.door = (GameObject)Resources.Load("walls/Empty", typeof(GameObject));
		
		mainLight.color = new Color(0.2f, 0.24f, 0.29f, 1);//gray level 3 (A)
		// Mines use the lowest main light intensity of the five areas, 0.33 against 0.6 to 0.8
		// elsewhere.
		mainLight.intensity = 0.33f;
		
		levelNameTextScript.thisText.text = "- Mines -";
		
	}
	
	public void SetupSnow(){
		
		inDungeon = false;
		inCastle = false;
		inWoods = false;
		inMines = false;
		inSnow = true;
		inTutorial = false;
		
		generatorScript.roomNumber = snowRoomNumber;
		
		//within a resourcesfolder, has to be a function to work with android
		generatorScript.rooms = Resources.LoadAll<GameObject>("roomssnow");
		generatorScript.normalSiderooms = Resources.LoadAll<GameObject>("normalSideroomsSnow");
		generatorScript.combatSiderooms = Resources.LoadAll<GameObject>("combatSideroomsSnow");
		generatorScript.magicSiderooms = Resources.LoadAll<GameObject>("magicSideroomsSnow");
		generatorScript.dealSiderooms = Resources.LoadAll<GameObject>("dealSideroomsSnow");
		
		generatorScript.startRoom = (GameObject)Resources.Load("startrooms/xSnowRoomBareStart", typeof(GameObject));
		generatorScript.bossRoom = (GameObject)Resources.Load("bossrooms/xSnowRoomBareBoss", typeof(GameObject));
		
		generatorScript.wall = (GameObject)Resources.Load("walls/xSnowWall_Single", typeof(GameObject));
		generatorScript.plus = (GameObject)Resources.Load("walls/xSnowWall_Plus", typeof(GameObject));
		generatorScript.corner = (GameObject)Resources.Load("walls/xSnowWall_Corner", typeof(GameObject));
		generatorScript.t = (GameObject)Resources.Load("walls/xSnowWall_T", typeof(GameObject));
		generatorScript.door = (GameObject)Resources.Load("walls/Empty", typeof(GameObject));
		
		// Snow uses the same light color and intensity as the dungeon.
		mainLight.color = new Color(0.16f, 0.255f, 0.395f, 1);//darker blue (A)
		mainLight.intensity = 0.6f;
		
		levelNameTextScript.thisText.text = "- Snow Field -";
		
	}
	
	/// <summary>
	/// Only the flags and title change here; generator fields and main light keep whatever the last
	/// area setup left in them.
	/// </summary>
	public void SetupTutorial(){
		
		inDungeon = false;
		inCastle = false;
		inWoods = false;
		inMines = false;
		inSnow = false;
		inTutorial = true;
		
		levelNameTextScript.thisText.text = "- Dream -";
		
	}
	
}
