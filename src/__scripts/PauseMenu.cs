/*
 * Runs the in-game pause menu. The pause key freezes time through Time.timeScale and pauses
 * sounds, and button handlers move between the pause list, a quit confirmation, a skip-tutorial
 * confirmation and the options canvas. The handlers only change flags and the enabled state of
 * images and texts. Update redraws the two confirmation dialogs every frame from
 * showConfirmationMenu and showSkipConfirm, and hides the whole menu once no pause source is
 * active. Start must run first because it caches the components that every other method uses, and
 * returning to the main menu goes through a coroutine that saves, tears down the level, resets the
 * player and sets up the tutorial again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PauseMenu : MonoBehaviour {
	/// <summary>
	/// True only while this menu has frozen time: the pause key sets it, and UnPauseGame,
	/// SkipTutorial and the return to the main menu clear it.
	/// </summary>
	public bool gamePaused = false;	
	/// <summary>
	/// Every handler that raises one of these two dialog flags lowers the other, so at most one is
	/// true, and Update draws the matching dialog from them each frame.
	/// </summary>
	private bool showConfirmationMenu = false;
	private bool showSkipConfirm = false;
	public bool showOptions = false;
	
	public Image continueButton = null;
	public Image backToMainMenuButton = null;
	public Image bgImage = null;
	public Image gamePausedImage = null;
	public Image noButton = null;
	public Image yesButton = null;
	public Image optionsButton = null;
	public Image skipTutorialButton = null;
	public Image yesToSkipButton = null;
		
	public Text continueText = null;
	public Text backToMainMenuText = null;
	public Text gamePausedText = null;
	public Text noText = null;
	public Text yesText = null;
	public Text areYouSureText = null;
	public Text optionsText = null;
	public Text skipTutorialText = null;
	public Text yesToSkipText = null;
	
	public Canvas mainMenuCanvas = null;
	public Canvas optionsCanvas = null;
	private MainMenu mainMenuScript = null;
	
	public GameObject manager = null;
	private Generator generatorScript = null;

	public GameObject musicManager = null;
	private MusicManager musicManagerScript = null;

	public GameObject soundManager = null;
	private SoundManager soundManagerScript = null;

	public GameObject levelNameTextObject = null;
	private LevelNameText levelNameTextScript = null;
	
	private Remapper remapperScript = null;
	private DealManager dealScript = null;
	private OptionsMenu optionsScript = null;

	public GameObject player = null;
	public GameObject boy = null;
	private VitalManager playerVitalScript = null;
	public GameObject faderObject = null;
	private GameObject narrationManager = null;
	private NarrationManager narrationManagerScript = null;
	public PlayerAnimations playerAnimScript = null;
	private SetupLevelGen levelSetupScript = null;
	private Cheats cheatScript = null;
	public PickUpManager pickUpManagerScript = null;
	public CreditManager creditManagerScript = null;
	/// <summary>
	/// While any of these three flags is set, the pause key backs out of that submenu instead of
	/// toggling the pause.
	/// </summary>
	public bool inQuitMenu = false;
	public bool inSkipMenu = false;
	public bool inOptionsMenu = false;
	
	/// <summary>
	/// Resets the time scale so play starts at normal speed, hides the pause list and caches
	/// components. The objects found by name and by the Player tag must exist when Start runs,
	/// because GameObject.Find returns null for a missing object and the GetComponent call on that
	/// null would throw.
	/// </summary>
	void Start () {
		Time.timeScale = 1;
		mainMenuScript = mainMenuCanvas.GetComponent<MainMenu>();
		continueButton.enabled = false;
		continueText.enabled = false;
		backToMainMenuButton.enabled = false;
		backToMainMenuText.enabled = false;
		optionsButton.enabled = false;
		optionsText.enabled = false;
		skipTutorialButton.enabled = false;
		skipTutorialText.enabled = false;
		yesToSkipButton.enabled = false;
		yesToSkipText.enabled = false;
		generatorScript = manager.GetComponent<Generator>();
		musicManagerScript = musicManager.GetComponent<MusicManager>();
		soundManagerScript = soundManager.GetComponent<SoundManager>();
		levelSetupScript = manager.GetComponent<SetupLevelGen>();
		levelNameTextScript = levelNameTextObject.GetComponent<LevelNameText>();
		remapperScript = GameObject.Find("BindCanvas").GetComponent<Remapper>();
		optionsScript = GameObject.Find ("OptionsCanvas").GetComponent<OptionsMenu>();
		pickUpManagerScript = GameObject.Find ("xxxPickUpManager").GetComponent<PickUpManager>();
		narrationManager = GameObject.Find ("xNarrationManager");
		narrationManagerScript = narrationManager.GetComponent<NarrationManager>();
		creditManagerScript = narrationManager.GetComponent<CreditManager>();
		playerVitalScript = boy.GetComponent<VitalManager>();
		playerAnimScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerAnimations>();
		dealScript = GameObject.Find("DealCanvas").GetComponent<DealManager>();
		cheatScript = GameObject.Find ("xManager").GetComponent<Cheats>();
	}
	
	/// <summary>
	/// Swaps the pause list and its background for the options canvas. Time stays frozen and
	/// gamePaused stays true, so closing options lands back in the paused game.
	/// </summary>
	public void OptionsPress(){
		inOptionsMenu = true;
		showConfirmationMenu = false;
		showSkipConfirm = false;
		showOptions = true;
		continueButton.enabled = false;
		continueText.enabled = false;
		backToMainMenuButton.enabled = false;
		backToMainMenuText.enabled = false;
		optionsButton.enabled = false;
		optionsText.enabled = false;	
		bgImage.enabled = false;
		skipTutorialButton.enabled = false;
		skipTutorialText.enabled = false;
		yesToSkipButton.enabled = false;
		yesToSkipText.enabled = false;
		optionsCanvas.GetComponent<OptionsMenu>().bgImage.enabled = true;
		optionsCanvas.enabled = true;
	}
	
	public void BackToMainMenu(){
		StartCoroutine("BackToMainMenuCoroutine");
	}
	
	/// <summary>
	/// Confirms the skip: it restores normal time, lowers both dialog flags and hides the pause
	/// buttons, then starts the dungeon through the main menu script.
	/// </summary>
	public void SkipTutorial(){
		gamePaused = false;
		inSkipMenu = false;
		Time.timeScale = 1;
		showConfirmationMenu = false;
		showSkipConfirm = false;
		continueButton.enabled = false;
		continueText.enabled = false;
		backToMainMenuButton.enabled = false;
		backToMainMenuText.enabled = false;
		optionsButton.enabled = false;
		optionsText.enabled = false;
		skipTutorialButton.enabled = false;
		skipTutorialText.enabled = false;
		yesToSkipButton.enabled = false;
		yesToSkipText.enabled = false;
		mainMenuScript.PlayDungeon();
	}
	
	/// <summary>
	/// All of the work runs in the first frame, and the single yield null at the end only finishes
	/// the coroutine.
	/// </summary>
	public IEnumerator BackToMainMenuCoroutine()
	{
		// Saving comes before anything is destroyed or reset, so the run's state is still present
		// when it is written.
		SaveManager.saveManager.Save ();
		Time.timeScale = 1;
		// Dungeon music is crossfaded in when the player is outside both the dungeon and the
		// tutorial, or is in the dungeon with a spinner guardian whose playerNoticed is set. In
		// every other case the current track is not changed here.
		if(!levelSetupScript.inDungeon && !levelSetupScript.inTutorial){
			musicManagerScript.CrossFadeMusic(musicManagerScript.dungeonMusic, 1);
		}
	    if(levelSetupScript.inDungeon && GameObject.Find ("Guardian_Spinner1") != null && GameObject.Find ("Guardian_Spinner1").GetComponent<BossSpinner>().playerNoticed){
			musicManagerScript.CrossFadeMusic(musicManagerScript.dungeonMusic, 1);
		}
		
		// Once inMainMenu is set, Update ignores the pause key, and clearing canOpenPauseMenu
		// keeps the pause menu shut until the main menu allows it again.
		mainMenuScript.inMainMenu = true;
		mainMenuScript.canOpenPauseMenu = false;
		mainMenuScript.canPlayFootStepSound = false;
		showConfirmationMenu = false;
		showSkipConfirm = false;
		
		// Find returns a single match, so each call removes at most one armor effect clone.
		if(GameObject.Find("Spell_Effect_Ancient_Armor_PREFAB(Clone)") != null){
			Destroy (GameObject.Find("Spell_Effect_Ancient_Armor_PREFAB(Clone)"));
		}
		
		// Level objects are destroyed before the player is moved to the origin and its model, mask
		// and weapon renderers are hidden.
		generatorScript.DestroyEverything();
		remapperScript.spellBindText1.enabled = false;
		remapperScript.spellBindText2.enabled = false;
		remapperScript.spellBindText3.enabled = false;
		remapperScript.spellBindText4.enabled = false;
		remapperScript.spellBindText5.enabled = false;
		remapperScript.spellBindText6.enabled = false;
		boy.transform.position = new Vector3(0, 0, 0);
		boy.GetComponent<VitalManager>().model.renderer.enabled = false;
		boy.GetComponent<VitalManager>().mask.renderer.enabled = false;
		boy.GetComponent<VitalManager>().weapon.renderer.enabled = false;
		
		boy.GetComponent<PlayerMain>().uiCircle.enabled = false;
		boy.GetComponent<PlayerMain>().magicCircle.enabled = false;
		
		// Each list is cleared and then updated, so spells, passives and deals all start empty.
		boy.GetComponent<SpellManager>().ClearSpells();
		boy.GetComponent<SpellManager>().UpdateSpells();
		boy.GetComponent<PassiveManager>().ClearPassives();
		boy.GetComponent<PassiveManager>().UpdatePassives();
		dealScript.ClearDeals();
		dealScript.UpdateDeals();
		
		// Reset runs before the explicit values below, so the player ends at 2 of 3 health and 2
		// of 3 mana whatever Reset assigned.
		boy.GetComponent<VitalManager>().Reset();
		boy.GetComponent<VitalManager>().vitalCanvas.GetComponent<VitalUI>().UpdateVitals();
		boy.GetComponent<VitalManager>().vitalCanvas.GetComponent<VitalUI>().StartCoroutine("UpdateVitals2");
		playerVitalScript.maxHP = 3;
		playerVitalScript.curHP = 2;
		playerVitalScript.maxMP = 3;
		playerVitalScript.curMP = 2;
		gamePaused = false;
		mainMenuScript.inMainMenu = true;
		mainMenuScript.quitMenu.enabled = false;
		mainMenuScript.playButton.enabled = true;
		mainMenuScript.playText.enabled = true;
		mainMenuScript.quitButton.enabled = true;
		mainMenuScript.quitText.enabled = true;
		mainMenuScript.optionsButton.enabled = true;
		mainMenuScript.optionsText.enabled = true;
		mainMenuScript.versionText.enabled = true;
		mainMenuScript.creditsButton.enabled = true;
		mainMenuScript.creditsText.enabled = true;
		mainMenuScript.statsButton.enabled = true;
		mainMenuScript.statsText.enabled = true;
		mainMenuScript.supportImage.enabled = true;
		mainMenuScript.IGLink.enabled = true;
		mainMenuScript.GRLink.enabled = true;
		mainMenuScript.logoImage.enabled = true;
		mainMenuScript.bgImage.enabled = true;
		mainMenuScript.menuBubbles.SetActive(true);
		mainMenuScript.mainMenuBoy.SetActive(true);
		mainMenuScript.mainMenuSnow.SetActive(true);
		levelSetupScript.menuLight.enabled = true;
		levelSetupScript.mainLight.enabled = false;
		levelNameTextScript.Reset();
		levelNameTextScript.thisText.color = new Color(255.0f, 255.0f, 255.0f, 0f);
		
		// Narration is cleared before SetupTutorial is called, and the pick-ups are cleared after
		// it.
		narrationManagerScript.Clear();
		levelSetupScript.SetupTutorial();
		inQuitMenu = false;
		pickUpManagerScript.ClearPickUps();
		// Both flags on the power-up script go back to false together with the rest of the run
		// state.
		dealScript.powerUpScript.gavePassive = false;
		dealScript.powerUpScript.gaveSpell = false;
		yield return null;
	}
	
	/// <summary>
	/// Hides the pause list and raises the quit dialog flag, and Update shows the dialog on the
	/// next frame. Time stays frozen throughout.
	/// </summary>
	public void QuitConfirmation(){
		inQuitMenu = true;
		continueButton.enabled = false;
		continueText.enabled = false;
		backToMainMenuButton.enabled = false;
		backToMainMenuText.enabled = false;
		optionsButton.enabled = false;
		optionsText.enabled = false;
		skipTutorialButton.enabled = false;
		skipTutorialText.enabled = false;
		yesToSkipButton.enabled = false;
		yesToSkipText.enabled = false;
		showSkipConfirm = false;
		showConfirmationMenu = true;
	}
	
	/// <summary>
	/// Works like QuitConfirmation but raises the skip dialog, whose confirm button is
	/// yesToSkipButton rather than yesButton.
	/// </summary>
	public void SkipConfirmation(){
		inSkipMenu = true;
		continueButton.enabled = false;
		continueText.enabled = false;
		backToMainMenuButton.enabled = false;
		backToMainMenuText.enabled = false;
		optionsButton.enabled = false;
		optionsText.enabled = false;
		skipTutorialButton.enabled = false;
		skipTutorialText.enabled = false;
		yesToSkipButton.enabled = false;
		yesToSkipText.enabled = false;
		showConfirmationMenu = false;
		showSkipConfirm = true;
	}
	
	/// <summary>
	/// Shared No handler for both dialogs. It restores the pause list, adding the skip button only
	/// in the tutorial, and lowers both dialog flags while the game stays paused.
	/// </summary>
	public void DontQuit(){
		inQuitMenu = false;
		inSkipMenu = false;
		continueButton.enabled = true;
		continueText.enabled = true;
		backToMainMenuButton.enabled = true;
		backToMainMenuText.enabled = true;
		optionsButton.enabled = true;
		optionsText.enabled = true;
		if(levelSetupScript.inTutorial){
			skipTutorialButton.enabled = true;
			skipTutorialText.enabled = true;
		}
		showConfirmationMenu = false;
		showSkipConfirm = false;
	}
	
	void Update () {
		if(!mainMenuScript.inMainMenu){
			// One press of the bound pause key either pauses, unpauses, or backs out of one
			// submenu level.
			if(Input.GetKeyDown(remapperScript.kcPause)){
				// Pausing needs all of these: not already paused, pausing allowed by the main
				// menu, player not fainted, no submenu open and no demo end screen.
				if(!gamePaused && mainMenuScript.canOpenPauseMenu && !playerAnimScript.fainted && !inQuitMenu && !inSkipMenu && !inOptionsMenu && !creditManagerScript.inDemoEndScreen){
					Time.timeScale = 0;
					soundManagerScript.PauseAllSounds();
					mainMenuScript.canPlayFootStepSound = false;
					gamePaused = true;
					continueButton.enabled = true;
					continueText.enabled = true;
					backToMainMenuButton.enabled = true;
					backToMainMenuText.enabled = true;
					optionsButton.enabled = true;
					optionsText.enabled = true;
					bgImage.enabled = true;
					if(levelSetupScript.inTutorial){
						skipTutorialButton.enabled = true;
						skipTutorialText.enabled = true;
					}
				}
				else if(mainMenuScript.canOpenPauseMenu && !playerAnimScript.fainted && !inQuitMenu && !inSkipMenu && !inOptionsMenu){
					UnPauseGame();
				}
				// A press inside a dialog returns to the pause list without unpausing, because
				// both branches above are skipped while a submenu flag is set.
				if(inQuitMenu || inSkipMenu){
					DontQuit();
				}
				// From the key-binding screen a press only steps back to options. From options it
				// closes them and clears inOptionsMenu, leaving the game paused.
				if(inOptionsMenu && !optionsScript.inBindMenu){
					optionsScript.Back();
					inOptionsMenu = false;
				}
				if(optionsScript.inBindMenu){
					remapperScript.BackToOptions();
				}
			}
		}
		
		// Since the dialog flags are never both true, each frame shows the quit dialog, the skip
		// dialog, or neither. The No label is rewritten to fit whichever dialog is open.
		if(!showSkipConfirm && showConfirmationMenu){
			areYouSureText.enabled = true;
			yesButton.enabled = true;
			yesText.enabled = true;
			noButton.enabled = true;
			noText.text = "No!";
			noText.enabled = true;
		}
		if(!showSkipConfirm && !showConfirmationMenu){
			areYouSureText.enabled = false;
			yesButton.enabled = false;
			yesText.enabled = false;
			noButton.enabled = false;
			noText.enabled = false;
			yesToSkipButton.enabled = false;
			yesToSkipText.enabled = false;
		}
		
		if(!showConfirmationMenu && showSkipConfirm){
			areYouSureText.enabled = true;
			yesToSkipButton.enabled = true;
			yesToSkipText.enabled = true;
			noButton.enabled = true;
			noText.text = "No...?";
			noText.enabled = true;
		}
		if(!showConfirmationMenu && !showSkipConfirm){
			areYouSureText.enabled = false;
			yesButton.enabled = false;
			yesText.enabled = false;
			noButton.enabled = false;
			noText.enabled = false;
			yesToSkipButton.enabled = false;
			yesToSkipText.enabled = false;
		}	
		
		// The paused title is only switched on here, and only the block below hides it.
		if(gamePaused){
			gamePausedImage.enabled = true;
			gamePausedText.enabled = true;
		}
		
		// The pause list is hidden only when this menu, the deal screen and the cheat short pause
		// are all inactive. After an unpause by key, this happens in the same frame, because
		// UnPauseGame runs earlier in this Update.
		if(!gamePaused && !dealScript.gamePaused && !cheatScript.shortPause){
			bgImage.enabled = false;
			gamePausedImage.enabled = false;
			gamePausedText.enabled = false;
			continueButton.enabled = false;
			continueText.enabled = false;
			backToMainMenuButton.enabled = false;
			backToMainMenuText.enabled = false;
			optionsButton.enabled = false;
			optionsText.enabled = false;
			skipTutorialButton.enabled = false;
			skipTutorialText.enabled = false;
			yesToSkipButton.enabled = false;
			yesToSkipText.enabled = false;
		}
	}
	
	/// <summary>
	/// Guarded by gamePaused, so a call while not paused changes nothing and audio is never resumed
	/// twice. Hiding the menu elements is left to Update.
	/// </summary>
	public void UnPauseGame(){
		if(gamePaused){
			Time.timeScale = 1;
			soundManagerScript.UnPauseAllAudio();
			mainMenuScript.canPlayFootStepSound = true;
			gamePaused = false;
		}
	}
}
