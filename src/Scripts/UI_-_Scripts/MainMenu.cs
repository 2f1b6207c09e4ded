using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using UnityEngine.UI;

// This script determines what shows up on the main menu screen and what buttons do
public class MainMenu : MonoBehaviour {
	
	// Reference to the quitMenu
	public Canvas quitMenu;
	
	// Reference to the options canvas UI thing
	public Canvas optionsMenu;
	
	// Reference to the credits canvas UI thing
	public Canvas creditsMenu;
	
	// Reference to the stats canvas UI thing
	public Canvas statsMenu;
	
	// The button that starts the game
	public Image playButton;
	
	// The button that opens the quit menu
	public Image quitButton;
	
	// The main menu layout image thing
	public Image logoImage;
	
	// The options menu button
	public Image optionsButton;
	
	// The button to open the credits
	public Image creditsButton;
	
	// Link to support forums
	public Image supportImage;
	
	// The bg image of the mainmenu
	public Image bgImage;
	
	// The continue button UI thing
	public Image continueButton;
	
	// The button to open the stats menu
	public Image statsButton;
	
	// A link to an external site
	public Image IGLink;
	
	// Another link to an external site
	public Image GRLink;
	
	// The level select buttons
	public Image tutorialButton;
	public Image dungeonButton;
	public Image castleButton;
	public Image woodsButton;
	public Image minesButton;
	public Image snowFieldButton;
	public Image lvlSelectBackButton;
	
	// The level select texts
	public Text tutorialText;
	public Text dungeonText;
	public Text castleText;
	public Text woodsText;
	public Text minesText;
	public Text snowFieldText;
	public Text levelSelectText;
	public Text lvlSelectBackText;
	
	// The text of the play button
	public Text playText;
	
	// The text of the quit button
	public Text quitText;
	
	// The text of the version thing
	public Text versionText;
	
	// The text of the options button thing
	public Text optionsText;
	
	// The text of the credits button
	public Text creditsText;
	
	// The alpha release text
	public Text alphaText;
	
	// The text of the continue button
	public Text continueText;
	
	// The text of the stats button
	public Text statsText;
	
	// Keeping track of when we're in the Main Menu
	public bool inMainMenu;
	
	// A ref to the player for their vital cicile and vital values
	public GameObject player;
	
	// A ref to the boy so we can deactivate his collider
	public GameObject boy;
	
	// A ref to the bubbles in the mm so we can turn them off
	public GameObject menuBubbles;
	
	// Contains the script so we can show level name text at good times
	public GameObject levelNameTextObject;
	/// <summary>
	/// Private references are filled in Start, so the public GameObjects they come from must be
	/// assigned before it runs.
	/// </summary>
	private LevelNameText levelNameTextScript;
	
	// Ref to the fader
	public GameObject faderObject;
	
	// Ref to the Manager object in order to turn on it and generator
	public GameObject manager;
	private Generator generatorScript;
	
	// Ref to the Music Manager for when we click on buttuns
	public GameObject musicManager;
	
	// Ref to the Sound Manager and its script
	public GameObject soundManager;
	private SoundManager soundManagerScript;
	
	// Ref to the remapper script with all the bindings in it
	private Remapper remapperScript;
	
	// Ref to the camera script so we can disable it when we're in the MM
	private PlayerCam cameraScript;
	
	// Ref to the VitalManager of the Player so we can update the textures
	private VitalManager playerVitalScript;
	
	// Ref to the options script for when we cancel and all that
	private OptionsMenu optionsScript;
	
	// Ref to the narration manager
	public GameObject narrationManager;
	private NarrationManager narrationManagerScript;
	
	// Ref to the lvlsetup
	private SetupLevelGen levelSetupScript;
	
	// A way to be able to turn off pause
	public bool canOpenPauseMenu;
	
	public bool canPlayFootStepSound;
	
	// The boy and the snowman in the MM
	public GameObject mainMenuBoy;
	public GameObject mainMenuSnow;
	
	// The GameStats script
	private GameStats statScript;
	
	// The SpellManager script
	private SpellManager spellScript;

	//The variables that mark the player as pressing sub-menu buttons. These are all controlled
	//From the options menu variables.
	public bool inOptionsMenu;
	public bool inBindMenu;
 	public bool inlevelSelect;
	public bool inStatsScreen;
	public bool inCredits;
	public bool inQuitMenu;
	
	//The variables that determine how the main menu noise making thing works
	private bool addedSource;
	public AudioClip mySound;
	private AudioSource mySource;
	private float myActualPitch;

	// Find the references and turn things off and on
	void Start () {
		// We're in the Main Menu
		inMainMenu = true;
		
		// The menu boy and snowman are shown here; PlayCoroutine hides both when a level starts.
		mainMenuBoy.SetActive(true);
		mainMenuSnow.SetActive(true);
		
		// Quit menu script
		quitMenu = quitMenu.GetComponent<Canvas>();
		
		// Options menu script
		optionsMenu = optionsMenu.GetComponent<Canvas>();
		
		// Credits menu script
		creditsMenu = creditsMenu.GetComponent<Canvas>();
		
		// Stat Menu Script
		statScript = GameObject.Find("StatsCanvas").GetComponent<GameStats>();
		
		// Remapper Script
		remapperScript = GameObject.Find("BindCanvas").GetComponent<Remapper>();
		
		// Spell Manager Script
		spellScript = GameObject.FindGameObjectWithTag("Player").GetComponent<SpellManager>();
		
		// Setting up the sounds
		mySound = (AudioClip)Resources.Load("sounds/MarimbaNote", typeof(AudioClip));
		// Uses the legacy audio shortcut, so this GameObject needs an AudioSource. If MarimbaNote
		// isn't under a Resources folder, the load gives null and the clip is empty.
		audio.clip = mySound;
		
		// Make sure the quit menu is turned off
		quitMenu.enabled = false;
		
		// Same with options
		optionsMenu.enabled = false;
		
		// And credits
		creditsMenu.enabled = false;
		
		// Get the script on the levelname text so we can show the level name at certain points
		levelNameTextScript = levelNameTextObject.GetComponent<LevelNameText>();
		
		// Get the generator
		generatorScript = manager.GetComponent<Generator>();
		
		// Get the sound stuff
		soundManagerScript = soundManager.GetComponent<SoundManager>();
		
		// Get the camera script
		cameraScript = GameObject.Find("Main Camera").GetComponent<PlayerCam>();
		
		// Get the options menu
		optionsScript = optionsMenu.GetComponent<OptionsMenu>();
		
		//Have to check this or else Unity thinks it's enabled next time the game loads!
		optionsScript.bindMenu.enabled = false;
		
		// Get the narration manager
		narrationManagerScript = narrationManager.GetComponent<NarrationManager>();
		
		// Get the level setup manager
		levelSetupScript = GameObject.Find("xManager").GetComponent<SetupLevelGen>();
		
		// Just turn on the main menu
		Continue();
		
		// Gotta turn off the level select buttons
		tutorialButton.enabled = false;
		dungeonButton.enabled = false;
		castleButton.enabled = false;
		woodsButton.enabled = false;
		minesButton.enabled = false;
		snowFieldButton.enabled = false;
		lvlSelectBackButton.enabled = false;
		tutorialText.enabled = false;
		dungeonText.enabled = false;
		castleText.enabled = false;
		woodsText.enabled = false;
		minesText.enabled = false;
		snowFieldText.enabled = false;
		lvlSelectBackText.enabled = false;
		levelSelectText.enabled = false;
		
		// Turn off the player model in MM
		boy.GetComponent<VitalManager>().model.renderer.enabled = false;
		// The model, mask, weapon and both circles stay hidden until PlayCoroutine shows them
		// again 2 s after a level is picked.
		boy.GetComponent<VitalManager>().mask.renderer.enabled = false;
		boy.GetComponent<VitalManager>().weapon.renderer.enabled = false;
		boy.GetComponent<PlayerMain>().uiCircle.enabled = false;
		boy.GetComponent<PlayerMain>().magicCircle.enabled = false;
	}
	
	// Constantly check for Escape to destroy certain menus if we are in the mm
	void Update ()
	{
		// Check if key pressed and if in MM
		if ( inMainMenu && Input.GetKeyDown(remapperScript.kcPause) )
		{
			// We're in the level select, stats, credits or quit menu
			if ( inlevelSelect || inStatsScreen || inCredits || inQuitMenu )
			{
				// Go back
				optionsScript.Back();
			}
			
			// We're in the Options menu
			if ( inOptionsMenu )
			{ 
				// We're not in the bind menu
				if (!optionsScript.inBindMenu)
				{
					// Go back to the mm
					optionsScript.Back();
					
					// No longer in options
					inOptionsMenu = false;
				}
			}
			
			// We're in the bind menu
			if ( optionsScript.inBindMenu )
			{
				// Go back
				remapperScript.BackToOptions();
			}
		}
		
	}
	
	// Makes the main menu appear again
	public void Continue ()
	{
		// Turn off the quit menu
		quitMenu.enabled = false;
		
		// Turn on the stuff
		playButton.enabled = true;
		playText.enabled = true;
		quitButton.enabled = true;
		quitText.enabled = true;
		versionText.enabled = true;
		optionsButton.enabled = true;
		optionsText.enabled = true;
		creditsButton.enabled = true;
		creditsText.enabled = true;
		statsButton.enabled = true;
		statsText.enabled = true;
		supportImage.enabled = true;
		IGLink.enabled = true;
		GRLink.enabled = true;
		continueButton.enabled = true;
		logoImage.enabled = true;
		bgImage.enabled = true;
		// menuBubbles is a GameObject, so it is toggled with SetActive while the UI parts use
		// enabled.
		menuBubbles.SetActive(true);
		
		alphaText.enabled = false;
		
		// Turn off continue
		continueButton.enabled = false;
		continueText.enabled = false;
	}
	
	// Opens the quitMenu
	public void QuitPress () {
		
		// Change the boolean ref
		inQuitMenu = true;
		
		// Turn on the quit menu
		quitMenu.enabled = true;
		
		// Turn off the main menu stuff
		playButton.enabled = false;
		playText.enabled = false;
		quitButton.enabled = false;
		quitText.enabled = false;
		optionsButton.enabled = false;
		optionsText.enabled = false;
		creditsButton.enabled = false;
		creditsText.enabled = false;
		statsButton.enabled = false;
		statsText.enabled = false;
		// The logo stays on behind the quit menu.
		logoImage.enabled = true;
	}
	
	// Calls the quitting of the game
	public void QuitGame () {
		
		// Quits the game
		Application.Quit();
	}
	
	// Makes the Main Menu appear again
	public void NoQuitPress () {
		
		// Change the bool
		inQuitMenu = false;
		
		// Turn off the quit menu
		quitMenu.enabled = false;
		
		// Turn on the main menu stuff
		playButton.enabled = true;
		playText.enabled = true;
		quitButton.enabled = true;
		quitText.enabled = true;
		optionsButton.enabled = true;
		optionsText.enabled = true;
		creditsButton.enabled = true;
		creditsText.enabled = true;
		statsButton.enabled = true;
		statsText.enabled = true;
		logoImage.enabled = true;
	}
	
	// Opens the options menu
	public void OptionsPress () {
		
		// Change the bool
		inOptionsMenu = true;
		
		// Turn off the quit menu
		quitMenu.enabled = false;
		
		// Turn off the main menu stuff
		playButton.enabled = false;
		playText.enabled = false;
		quitButton.enabled = false;
		quitText.enabled = false;
		optionsButton.enabled = false;
		optionsText.enabled = false;
		creditsButton.enabled = false;
		creditsText.enabled = false;
		statsButton.enabled = false;
		statsText.enabled = false;
		supportImage.enabled = true;
		IGLink.enabled = true;
		GRLink.enabled = true;
		logoImage.enabled = true;
		
		// Turn off the stuff in the MM
		mainMenuBoy.SetActive(false);
		// Only the boy is hidden behind the options menu; the snowman stays active.
		mainMenuSnow.SetActive(true);
		
		// Get rid of its bg image
		optionsScript.bgImage.enabled = false;
		
		// Turn on the options menu
		optionsMenu.enabled = true;
	}
	
	// Opens the credits menu
	public void CreditsPress () {
		
		// Change the bool
		inCredits = true;
		
		// Turn off the quit menu
		quitMenu.enabled = false;
		
		// Turn off the main menu stuff
		playButton.enabled = false;
		playText.enabled = false;
		quitButton.enabled = false;
		quitText.enabled = false;
		optionsButton.enabled = false;
		optionsText.enabled = false;
		creditsButton.enabled = false;
		creditsText.enabled = false;
		statsButton.enabled = false;
		statsText.enabled = false;
		supportImage.enabled = true;
		IGLink.enabled = true;
		GRLink.enabled = true;
		logoImage.enabled = true;
		
		// Turn on the credits menu
		creditsMenu.enabled = true;
	}
	
	// Opens the stats menu
	public void StatsPress ()
	{
		// Change the bool
		inStatsScreen = true;
		
		// Turn off the quit menu
		quitMenu.enabled = false;
		
		// Turn off the main menu stuff
		playButton.enabled = false;
		playText.enabled = false;
		quitButton.enabled = false;
		quitText.enabled = false;
		optionsButton.enabled = false;
		optionsText.enabled = false;
		creditsButton.enabled = false;
		creditsText.enabled = false;
		statsButton.enabled = false;
		statsText.enabled = false;
		supportImage.enabled = true;
		IGLink.enabled = true;
		GRLink.enabled = true;
		logoImage.enabled = true;
		
		// Update the stats before I show the stats menu
		statScript.UpdateStats();
		
		// Turn on the stats menu
		statsMenu.enabled = true;
	}
	
	// Opens the level select
	public void ShowLevelSelect ()
	{
		// Change the bool
		inlevelSelect = true;
		
		// Turn off the quit menu
		quitMenu.enabled = false;
		
		// Turn off the main menu stuff
		playButton.enabled = false;
		playText.enabled = false;
		quitButton.enabled = false;
		quitText.enabled = false;
		
		// Turn on the version text
		versionText.enabled = true;
		optionsButton.enabled = false;
		optionsText.enabled = false;
		creditsButton.enabled = false;
		creditsText.enabled = false;
		statsButton.enabled = false;
		statsText.enabled = false;
		supportImage.enabled = true;
		IGLink.enabled = true;
		GRLink.enabled = true;
		continueButton.enabled = false;
		logoImage.enabled = true;
		bgImage.enabled = true;
		menuBubbles.SetActive(true);
		alphaText.enabled = false;
		continueButton.enabled = false;
		continueText.enabled = false;
		
		// Turn on the level select buttons
		tutorialButton.enabled = true;
		dungeonButton.enabled = true;
		
		// The back button is on in every build; only castle, woods, mines and snow field depend on
		// thisIsDemo.
		lvlSelectBackButton.enabled = true;
		
		// The other levels are not in the demo
		if (!levelSetupScript.thisIsDemo)
		{
			// In a demo these four stay off, as Start and PlayCoroutine leave them.
			castleButton.enabled = true;
			woodsButton.enabled = true;
			minesButton.enabled = true;
			snowFieldButton.enabled = true;
		}
		
		// Level Select Texts
		tutorialText.enabled = true;
		dungeonText.enabled = true;

		lvlSelectBackText.enabled = true;
		levelSelectText.enabled = true;
		
		// The other levels are not in the demo
		if (!levelSetupScript.thisIsDemo)
		{
			castleText.enabled = true;
			woodsText.enabled = true;
			minesText.enabled = true;
			snowFieldText.enabled = true;
		}
	}
	
	// Starts the play process in other scripts
	public void Play () {
		
		// Show the level select
		ShowLevelSelect();
	}
	
	// Functions to set up the levels when you click on specific buttons
	public void PlayTutorial ()
	{
		// Set up the tutorial level
		levelSetupScript.SetupTutorial();
		
		// Play the sequence AFTER things are set up
		StartCoroutine("PlayCoroutine");
	}
	/// <summary>
	/// Setup must come before StartCoroutine: PlayCoroutine runs at once up to its first wait and
	/// starts the generator in that same call, so the level has to be chosen already.
	/// </summary>
	public void PlayDungeon ()
	{
		// Set up the dungeon level
		levelSetupScript.SetupDungeon();
		// Play the sequence AFTER things are set up
		StartCoroutine("PlayCoroutine");
	}
	public void PlayCastle ()
	{
		// Set up the castle level
		levelSetupScript.SetupCastle();
		// Play the sequence AFTER things are set up
		StartCoroutine("PlayCoroutine");
	}
	public void PlayWoods ()
	{
		// Set up the woods level
		levelSetupScript.SetupWoods();
		// Play the sequence AFTER things are set up
		StartCoroutine("PlayCoroutine");
	}
	public void PlayMines ()
	{
		// Set up the mines level
		levelSetupScript.SetupMines();
		// Play the sequence AFTER things are set up
		StartCoroutine("PlayCoroutine");
	}
	public void PlaySnow ()
	{
		// Set up the snowField level
		levelSetupScript.SetupSnow();
		// Play the sequence AFTER things are set up
		StartCoroutine("PlayCoroutine");
	}
	
	// Opens the scene
	public IEnumerator PlayCoroutine () {
		
		// We're no longer in the MM
		inMainMenu = false;
		
		// Pausing stays off through the whole entry sequence and is allowed again 5.5 s in (2 +
		// 1.5 + 2).
		canOpenPauseMenu = false;

		statScript.deathByAdded = false;
		// Stop all coroutines in levelnametext just in case
		levelNameTextScript.StopAllCoroutines();
		// Reset already stops this script's coroutines, sets its showText false and blanks all
		// texts, so a name or spell banner from an earlier run can't come back.
		levelNameTextScript.Reset();
		
		// Stop the level name thing from showing
		levelNameTextScript.anim.SetBool("showText", false);
		
		// Cancel the pathing so the guy can get back to place he was
		boy.GetComponent<PlayerPath>().target = boy.transform.position;

		// Stop everything before you start
		soundManagerScript.ClearAllAudio();
		
		// Turn off the quit menu
		quitMenu.enabled = false;
		
		// Turn off the main menu stuff
		playButton.enabled = false;
		playText.enabled = false;
		quitButton.enabled = false;
		quitText.enabled = false;
		versionText.enabled = false;
		logoImage.enabled = false;
		optionsButton.enabled = false;
		optionsText.enabled = false;
		creditsButton.enabled = false;
		creditsText.enabled = false;
		supportImage.enabled = false;
		IGLink.enabled = false;
		GRLink.enabled = false;
		bgImage.enabled = false;
		menuBubbles.SetActive(false);
		mainMenuBoy.SetActive(false);
		mainMenuSnow.SetActive(false);
		
		// Invert the lights
		levelSetupScript.menuLight.enabled = false;
		// The menu light and the level light are swapped here, so only one is on at a time.
		levelSetupScript.mainLight.enabled = true;
		
		// Turn off the level select buttons
		tutorialButton.enabled = false;
		dungeonButton.enabled = false;
		castleButton.enabled = false;
		woodsButton.enabled = false;
		minesButton.enabled = false;
		snowFieldButton.enabled = false;
		lvlSelectBackButton.enabled = false;
		tutorialText.enabled = false;
		dungeonText.enabled = false;
		castleText.enabled = false;
		woodsText.enabled = false;
		minesText.enabled = false;
		snowFieldText.enabled = false;
		lvlSelectBackText.enabled = false;
		levelSelectText.enabled = false;
		
		// Turn on the camera
		cameraScript.enabled = true;
		
		// Turn on the generator and find the right level
		generatorScript.StartCoroutine("WaitAndReset");
		generatorScript.StartCoroutine("Scan");
		
		// Make sure the player can get back to main menu 
		GameObject.FindGameObjectWithTag("Player").GetComponent<VitalManager>().backToMMCoroutineStarted = false;
		
		// Wait a bit
		yield return new WaitForSeconds(2f);
		
		// Update the players vital circle
		StartCoroutine("UpdatePlayerVitalCircle");
		
		// Show the level name
		levelNameTextScript.ShowLevelName();
		
		// Turn on the player model
		boy.GetComponent<VitalManager>().model.renderer.enabled = true;
		boy.GetComponent<VitalManager>().mask.renderer.enabled = true;
		boy.GetComponent<VitalManager>().weapon.renderer.enabled = true;
		boy.GetComponent<PlayerMain>().uiCircle.enabled = true;
		boy.GetComponent<PlayerMain>().magicCircle.enabled = true;
		
		// Wait a bit to start the narration
		yield return new WaitForSeconds(1.5f);
		
		// Play the narration IF in the dungeon level
		if (levelSetupScript.inDungeon) {
			// The dungeon and tutorial checks are independent; each flag starts its own narration.
			narrationManagerScript.StartLines();
		}
		
		// Play the narration IF in tutorial level
		if (levelSetupScript.inTutorial) {
			// lineNumber goes back to 0 before TutorialLines, so the tutorial starts from its
			// first line.
			narrationManagerScript.lineNumber = 0;
			narrationManagerScript.TutorialLines();
		}
		
		// Make sure the narration is set up correctly
		narrationManagerScript.ResetNarration();
		
		// Update the binding texts
		
		// Show none first
		if (spellScript.currentSpellNames.Count <= 0)
		{
			// With no spells all six bind texts are hidden; this is the only place they are
			// switched off.
			remapperScript.spellBindText1.enabled = false;
			remapperScript.spellBindText2.enabled = false;
			remapperScript.spellBindText3.enabled = false;
			remapperScript.spellBindText4.enabled = false;
			remapperScript.spellBindText5.enabled = false;
			remapperScript.spellBindText6.enabled = false;
		}
		
		// Show the first one
		if (spellScript.currentSpellNames.Count >= 1)
		{
			// Each check only enables. With 3 spells, texts 1 to 3 turn on and 4 to 6 keep
			// whatever state they had. Counts above 6 still show just six.
			remapperScript.spellBindText1.enabled = true;
		}
		// Show the first and second
		if (spellScript.currentSpellNames.Count >= 2)
		{
			remapperScript.spellBindText2.enabled = true;
		}
		// Show the first, second, and third
		if (spellScript.currentSpellNames.Count >= 3)
		{
			remapperScript.spellBindText3.enabled = true;
		}
		// Show the first, second, third, and fourth
		if (spellScript.currentSpellNames.Count >= 4)
		{
			remapperScript.spellBindText4.enabled = true;
		}
		// Show the first, second, third, fourth, and fifth
		if (spellScript.currentSpellNames.Count >= 5)
		{
			remapperScript.spellBindText5.enabled = true;
		}
		// Show the first, second, third, fourth, fifth, and sixth
		if (spellScript.currentSpellNames.Count >= 6)
		{
			remapperScript.spellBindText6.enabled = true;
		}
		
		// Can play footsteps
		canPlayFootStepSound = true;
		
		// Wait to enable the pausing of game
		yield return new WaitForSeconds(2f);
		
		// Play can now pause
		canOpenPauseMenu = true;
		
	}
	
	// Updates the vital circle of the player
	private IEnumerator UpdatePlayerVitalCircle ()
	{
		// Wait 
		yield return 0;
		
		// Ask the vital circle to update its vital ring thingy
		boy.GetComponent<PlayerMain>().circle.GetComponent<VitalCircle>().UpdateVitalCircle();
	}
	
	// Starts the sound from menu buttons
	public void StartMyAudio (float myPitch)
	{
		// Stored before the coroutine starts because MyAudio reads this field instead of taking a
		// parameter. The pitch is kept even when menu sounds are off.
		myActualPitch = myPitch;
		if (!addedSource && optionsScript.menuSoundsOn)
		{
			// Started by name, so StopAllCoroutines or StopCoroutine with "MyAudio" can end it.
			StartCoroutine("MyAudio");
		}
	}

	// Coroutine for menu sounds
	public IEnumerator MyAudio () {
		
		// Mark the sound as playing
		addedSource = true;
		
		audio.pitch = myActualPitch;
		
		// Volume is refreshed before Play so the note uses the current setting.
		soundManagerScript.ChangeVolume();
		
		// Play restarts the source if the last note is still sounding, so quick presses cut off
		// the earlier note.
		audio.Play();
		
		addedSource = false;
		
		yield return null;
	}
}
