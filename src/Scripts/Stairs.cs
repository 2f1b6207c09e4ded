/*
 * Level exit trigger. When the player walks in, it picks the next area from the current one, sets
 * that area up, switches music and narration, records the furthest level reached and then saves.
 * Outside the demo the chain runs tutorial, dungeon, castle, woods, mines, snow. In the demo the
 * tutorial leads to the dungeon, and leaving the dungeon shows the demo end screen. Start looks up
 * every manager by object name or tag, so those objects must exist when it runs.
 */
using UnityEngine;

public class Stairs : MonoBehaviour {

	public GameObject       pauseMenuObject;
	public GameObject       player;
	public VitalManager		playerVitalScript;
	private PlayerCam		cameraScript;
	private GameObject		manager;

	private Generator       generatorScript;
    private LevelNameText   levelNameTextScript;
    private SetupLevelGen   levelSetupScript;
	private DealManager     dealScript;
	private MusicManager	musicManagerScript;
    private NarrationManager narrationManagerScript;
	/// <summary>
	/// Whichever branch fires first sets this. While it is true, no other branch in OnTriggerEnter
	/// runs for this stairs object.
	/// </summary>
	public bool				nextLevelChosen;

	public GameStats		statScript;
	public bool				changedStats;
    public CreditManager    creditManagerScript;

    public Remapper         remapperScript;

    // Use this for initialization
    void Start()
	{
		player = 					GameObject.FindGameObjectWithTag("Player");
		playerVitalScript = 		player.GetComponent <VitalManager>();
		cameraScript = 				GameObject.Find("Main Camera").GetComponent<PlayerCam>();
		levelNameTextScript =		GameObject.Find("LevelNameText").GetComponent <LevelNameText>();
		manager =					GameObject.Find("xManager");
		generatorScript =			manager.GetComponent <Generator>();
		levelSetupScript =			manager.GetComponent <SetupLevelGen>();
		dealScript =				GameObject.Find("DealCanvas").GetComponent <DealManager>();
		musicManagerScript =		GameObject.Find("xMusicManager").GetComponent <MusicManager>();
        narrationManagerScript =    GameObject.Find("xNarrationManager").GetComponent<NarrationManager>();

		statScript =				GameObject.Find("StatsCanvas").GetComponent <GameStats>();
        creditManagerScript =       GameObject.Find("xNarrationManager").GetComponent<CreditManager>();

        remapperScript = GameObject.Find ("BindCanvas").GetComponent <Remapper>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
			// On arrival the player's path target is set to the spot where it already stands, and
			// the player camera script is re-enabled.
			player.GetComponent<PlayerPath>().target =	player.transform.position;
			cameraScript.enabled =						true;

            // AKA NOT THE DEMO
            if (!levelSetupScript.thisIsDemo)
			{
				// Each branch sets nextLevelChosen before calling a Setup method, so at most one
				// branch fires per entry, even if that setup changes which in-level flag is true.
				// For example, from the dungeon only the castle branch runs.
				if(levelSetupScript.inDungeon && !nextLevelChosen)
				{
					nextLevelChosen = true;
					levelSetupScript.SetupCastle();
					musicManagerScript.CrossFadeMusic(musicManagerScript.castleMusic, 1);
                    narrationManagerScript.Clear();
                    narrationManagerScript.StartCoroutine ("CastleStartLines");
					// furthestLevelReached gets the new level's index: 1 for the dungeon, 2
					// castle, 3 woods, 4 mines, 5 snow.
					statScript.furthestLevelReached = 2;
				}

				if(levelSetupScript.inCastle && !nextLevelChosen) 
				{
					nextLevelChosen = true;
					levelSetupScript.SetupWoods();
					musicManagerScript.CrossFadeMusic(musicManagerScript.woodsMusic, 1);
                    narrationManagerScript.Clear();
                    narrationManagerScript.StartCoroutine ("WoodsStartLines");
					statScript.furthestLevelReached = 3;
				}

				if(levelSetupScript.inWoods && !nextLevelChosen)
				{
					nextLevelChosen = true;
					levelSetupScript.SetupMines();
					musicManagerScript.CrossFadeMusic(musicManagerScript.minesMusic, 1);
                    narrationManagerScript.Clear();
                    narrationManagerScript.StartCoroutine ("MinesStartLines");
					statScript.furthestLevelReached = 4;
				}

				if(levelSetupScript.inMines && !nextLevelChosen)
				{
					nextLevelChosen = true;
					levelSetupScript.SetupSnow();
					musicManagerScript.CrossFadeMusic(musicManagerScript.snowMusic, 1);
                    narrationManagerScript.Clear();
                    narrationManagerScript.StartCoroutine ("SnowStartLines");
					statScript.furthestLevelReached = 5;
				}

				// The tutorial branch does no music crossfade and hides the first spell binding
				// text.
				if(levelSetupScript.inTutorial && !nextLevelChosen)
				{
					nextLevelChosen = true;
					levelSetupScript.SetupDungeon();
                    narrationManagerScript.Clear();
                    narrationManagerScript.StartCoroutine ("StartLinesC");
					remapperScript.spellBindText1.enabled = false;
					statScript.furthestLevelReached = 1;
				}

				// These three calls run on every player entry outside the demo, whether or not a
				// branch above was taken.
				dealScript.NextLevelDealSetup();
				levelNameTextScript.StartCoroutine("WaitAndShowLevelName");
				generatorScript.StartCoroutine("WaitAndReset");
			}

            if (levelSetupScript.thisIsDemo) {
                if (levelSetupScript.inDungeon && !nextLevelChosen) {
                    nextLevelChosen = true;

					// changedStats keeps endOfDemoReached from counting more than once for this
					// stairs object.
					if (!changedStats)
					{
						changedStats = true;
						statScript.endOfDemoReached++;
					}
					creditManagerScript.StartCoroutine("DemoEndScreen");
                }

                if (levelSetupScript.inTutorial && !nextLevelChosen) {
                    nextLevelChosen = true;
                    levelSetupScript.SetupDungeon();
                    narrationManagerScript.Clear();
                    narrationManagerScript.StartCoroutine("StartLinesC");
                    dealScript.NextLevelDealSetup();
                    remapperScript.spellBindText1.enabled = false;
                    levelNameTextScript.StartCoroutine("WaitAndShowLevelName");
                    generatorScript.StartCoroutine("WaitAndReset");
                }
			}
			// This save runs on every player entry, in the demo or not.
			SaveManager.saveManager.Save();
        }
    }
}
