/*
 * Runs the options screen. Each public method is a UI callback that flips or cycles one setting,
 * applies it to Unity's Screen, QualitySettings, RenderSettings or the two scene lights, and
 * rewrites the matching label. The current choice lives in public flags and small indices such as
 * aa, shadowQuality, sixty and the colorNumber fields. UpdateOptions can rebuild the engine state
 * and every label from those fields alone. The colour toggles only change Color fields, and Update
 * copies those onto the HUD images every frame. Back returns to whichever menu opened this screen,
 * then calls the save manager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Public fields can be set in the inspector, and the private script references are cached in
/// Start. Every toggle keeps its field and its label text in step, so UpdateOptions can later
/// re-apply from the fields without reading the labels.
/// </summary>
public class OptionsMenu : MonoBehaviour {

    // Video settings
    public bool windowed;
    /// <summary>
    /// Index into the anti-aliasing cycle: 0 is Off, 1 is 2x, 2 is 4x and 3 is 8x. AAButton writes
    /// it and UpdateOptions reads it.
    /// </summary>
    public int aa;
    /// <summary>
    /// Guard that is local to one AAButton call, so that one press advances exactly one step.
    /// </summary>
    public bool aaValueChanged;
    public bool vSyncOn;
    /// <summary>
    /// Passed to every Screen.SetResolution call in this class. The sixty flag records which of the
    /// two values, 60 or 120, it currently holds.
    /// </summary>
    public int refreshRate = 60;
    public bool sixty = true;
    public bool anisoOn = true;
    public Light mainLight;
    public Light menuLight;
    /// <summary>
    /// 0 is Off, 1 is Hard and 2 is Soft. It starts at Hard, and the same mode is always given to
    /// both mainLight and menuLight.
    /// </summary>
    public int shadowQuality = 1;
    public bool shadowQualityChanged;
    /// <summary>
    /// The label names the mode the toggle would switch to, not the current one: it reads
    /// "Fullscreen" while windowed and "Windowed" while fullscreen.
    /// </summary>
    public Text fullscreenText;
    public Text refreshRateText;
    public Text aaText;
    public Text anisoText;
    public Text shadowText;
    public Text vSyncText;

    // Options Canvases
    public Canvas optionsMenu;
    public Canvas mainMenu;
    public Canvas pauseMenu;
    public Canvas bindMenu;
    public Slider musicSlider;
    public Slider soundSlider;
    public Slider narrationSlider;
    public Slider brightnessSlider;
    /// <summary>
    /// Filled in Start from the mainMenu and pauseMenu canvases. Back and GoToBindMenu read and
    /// clear their state flags.
    /// </summary>
    MainMenu mainMenuScript;
    PauseMenu pauseMenuScript;
    
    // Audio
    public GameObject musicManagerObject;
    public GameObject soundManagerObject;
    MusicManager musicManagerScript;
    SoundManager soundManagerScript;
    Remapper remapperScript;
    SetupLevelGen levelSetupScript;
    
    // Stat colors
    public Color ambientColor;
    public Image playerCircleImage;
    public Image enemyCirclesImage;
    public Image neutralCirclesImage;
    public Image spBarImage;
    public Image magicBarImage;
    public Image bgImage;
    public Color playerCircleColor;
    public Color enemyCirclesColor;
    public Color neutralCircleColor;
    public Color spBarColor;
    public Color magicBarColor;
    /// <summary>
    /// One guard per ColorToggle method, reset at the start of each call so that a press moves its
    /// colour exactly one step.
    /// </summary>
    bool colorChanged = false;
    bool colorChanged2 = false;
    bool colorChanged3 = false;
    bool colorChanged4 = false;
    bool colorChanged5 = false;
    /// <summary>
    /// Index of the colour last applied for its element. 0 is (0, .75, .15), 1 is (0, .5, 1), 2 is
    /// (0, .85, .85), 3 is (.85, 0, .85), 4 is (1, .1, 0) and 5 is (.85, .65, 0), which is the
    /// table UpdateOptions uses.
    /// </summary>
    public int colorNumber = 0;
    public int colorNumber2 = 0;
    public int colorNumber3 = 0;
    public int colorNumber4 = 0;
    public int colorNumber5 = 0;
    public GameObject[] allEnemies;
    public GameObject boss;
    public GameObject player;
    
    // Stat circle rotation
    public float rotateSpeed;
    public Slider rotateSlider;
    
    // Narration Subtitles
    public Text subtitlesText;
    public GameObject narrationCanvas;
    public bool subtitlesOn = false;
    
    // UI Sounds
    public Image menuSoundsImage;
    public Text menuSoundsText;
    public bool menuSoundsOn = false;
    
    // Key binds
    public bool inBindMenu;
    
    // Start resolution
    public int res1;
    public int res2;
    
    // Volumes
    public float soundVolume;
    /// <summary>
    /// musicVolume and soundVolume are seeded from their sliders in Start and refreshed by the
    /// slider callbacks before each manager's ChangeVolume runs.
    /// </summary>
    public float musicVolume;
    public float narrationVolume;
    /// <summary>
    /// Stored by ChangeBrightness so that UpdateOptions can rebuild the ambient light without
    /// reading the slider.
    /// </summary>
    public float brightnessValue;

    // Use this for initialization
    void Start () {
        // Start caches the components that the other methods call into. GameObject.Find returns
        // null when no object named "xManager" exists, so that object must be present when this
        // runs or the GetComponent call below fails.
        musicManagerScript = musicManagerObject.GetComponent<MusicManager>();
        soundManagerScript = soundManagerObject.GetComponent<SoundManager>();
        levelSetupScript = GameObject.Find("xManager").GetComponent<SetupLevelGen>();
        // The volume fields take the sliders' values at start-up, so they match the sliders before
        // any callback has fired.
        musicVolume = musicSlider.value;
        soundVolume = soundSlider.value;
        optionsMenu = optionsMenu.GetComponent<Canvas>();
        mainMenuScript = mainMenu.GetComponent<MainMenu>();
        pauseMenuScript = pauseMenu.GetComponent<PauseMenu>();
    }

    // Only when starting
    public void SetStartResolution()
    {
        // The two checks cover both values of windowed, so exactly one SetResolution call runs
        // with the stored res1 by res2 size and refreshRate. The label is then set to the opposite
        // mode.
        if (windowed)
        {
            Screen.SetResolution(res1, res2, false, refreshRate);
            fullscreenText.text = "Fullscreen";
        }
        if (!windowed)
        {
            Screen.SetResolution(res1, res2, true, refreshRate);
            fullscreenText.text = "Windowed";
        }
    }
    	
    void Update () {

        // A name lookup gates a tag lookup. The player field is only refreshed while an object
        // named "Player" exists, and it keeps its last value otherwise. ColorToggle4 and
        // ColorToggle5 use this field.
        if (GameObject.Find("Player") != null)
            player = GameObject.FindGameObjectWithTag("Player");

        // The colours are pushed to the images every frame. This is how a ColorToggle press
        // becomes visible on these images, because the toggles never touch the images themselves.
        playerCircleImage.color = playerCircleColor;
        enemyCirclesImage.color = enemyCirclesColor;
        neutralCirclesImage.color = neutralCircleColor;
        spBarImage.color = spBarColor;
        magicBarImage.color = magicBarColor;
    }

    // Bind menu
    public void GoToBindMenu()
    {
        // Hides the options canvas and shows the bind canvas, while inBindMenu records that the
        // bind screen is open.
        inBindMenu = true;
        optionsMenu.enabled = false;
        bindMenu.enabled = true;
        // Only when not in the main menu is the Remapper's own background image switched on behind
        // the bind controls.
        if (!mainMenuScript.inMainMenu) {
            bindMenu.GetComponent<Remapper>().bgImage.enabled = true;
        }
    }
    
    // MUSIC VOLUME
    public void ChangeMusicVolume (float value)
    {
        // The value is read from the slider rather than the parameter. musicVolume is updated
        // first, so it already holds the new value when the music manager's ChangeVolume runs.
        musicVolume = musicSlider.value;
        musicManagerScript.ChangeVolume();
    }
    
    // Sound VOLUME
    public void ChangeSoundVolume (float value)
    {
        // Same order as the music callback: soundVolume is stored from the slider before the sound
        // manager's ChangeVolume is called.
        soundVolume = soundSlider.value;
        soundManagerScript.ChangeVolume();
    }
    
    public void ChangeBrightness (float value)
    {
        // The slider value is stored for UpdateOptions, but the colour is built from the
        // parameter. Each channel is value/10, so a value of 5 gives a grey of 0.5 and 10 gives 1.
        // The Vector4 converts implicitly to a Color.
        brightnessValue = brightnessSlider.value;
        ambientColor = new Vector4(value/10f, value/10f, value/10f, 255);
        // RenderSettings.ambientLight is scene-wide, so the new brightness affects everything lit
        // by ambient light, not just the menu.
        RenderSettings.ambientLight = ambientColor;
    }

    public void ChangeRotateSpeed(float value)
    {
        // Only objects tagged VitalCircle at the moment of the call receive the new speed.
        // rotateSpeed keeps the value so that other code can read it later.
        rotateSpeed = rotateSlider.value;
        GameObject[] circles = GameObject.FindGameObjectsWithTag("VitalCircle");
        Rotate rotator;
        foreach (GameObject circle in circles)
        {
            // Every tagged object needs a Rotate component, or this lookup yields null and the
            // speed assignment throws.
            rotator = circle.GetComponent<Rotate>();
            rotator.speed = rotateSpeed;
        }
    }

    // COLORS!
    public void ColorToggle1 ()
    {
        // The flag is cleared, then set by whichever branch matches, so every later check in the
        // same call is skipped. Trace from 0: the first branch applies (0, .5, 1) and sets the
        // index to 1. The next check sees 1, but the flag is already set, so the call stops.
        // Without the flag, one press would fall through every branch and end on 0 with green.
        colorChanged = false;
        if (colorNumber == 0 && colorChanged == false)
        {
            playerCircleColor = new Color(0f, 0.5f, 1f, 1f);
            colorNumber = 1;
            colorChanged = true;
        }
        // The cycle order is 0 to 1 to 2 to 3 to 4 to 5 and back to 0. After each press the index
        // names the colour just applied.
        if (colorNumber == 1 && colorChanged == false)
        {
            playerCircleColor = new Color(0f, 0.85f, 0.85f, 1f);
            colorNumber = 2;
            colorChanged = true;
        }
        if (colorNumber == 2 && colorChanged == false)
        {
            playerCircleColor = new Color(0.85f, 0f, 0.85f, 1f);
            colorNumber = 3;
            colorChanged = true;
        }
        if (colorNumber == 3 && colorChanged == false)
        {
            playerCircleColor = new Color(1f, .1f, 0f, 1f);
            colorNumber = 4;
            colorChanged = true;
        }
        if (colorNumber == 4 && colorChanged == false)
        {
            playerCircleColor = new Color(.85f, .65f, 0, 1f);
            colorNumber = 5;
            colorChanged = true;
        }
        // The last step wraps to 0 with green, the colour UpdateOptions maps to index 0, so the
        // index and the colour agree after every press. An index outside 0 to 5 matches no branch
        // and leaves the colour unchanged.
        if (colorNumber == 5 && colorChanged == false)
        {
            playerCircleColor = new Color(0f, .75f, 0.15f, 1f);
            colorNumber = 0;
            colorChanged = true;
        }
    }
    
    public void ColorToggle2 ()
    {
        // The same six-step cycle and guard as ColorToggle1, applied to enemyCirclesColor, which
        // Update copies to enemyCirclesImage.
        colorChanged2 = false;
        if (colorNumber2 == 0 && colorChanged2 == false)
        {
            enemyCirclesColor = new Color(0f, 0.5f, 1f, 1f);
            colorNumber2 = 1;
            colorChanged2 = true;
        }
        if (colorNumber2 == 1 && colorChanged2 == false)
        {
            enemyCirclesColor = new Color(0f, 0.85f, 0.85f, 1f);
            colorNumber2 = 2;
            colorChanged2 = true;
        }
        if (colorNumber2 == 2 && colorChanged2 == false)
        {
            enemyCirclesColor = new Color(0.85f, 0f, 0.85f, 1f);
            colorNumber2 = 3;
            colorChanged2 = true;
        }
        if (colorNumber2 == 3 && colorChanged2 == false)
        {
            enemyCirclesColor = new Color(1f, .1f, 0f, 1f);
            colorNumber2 = 4;
            colorChanged2 = true;
        }
        if (colorNumber2 == 4 && colorChanged2 == false)
        {
            enemyCirclesColor = new Color(.85f, .65f, 0, 1f);
            colorNumber2 = 5;
            colorChanged2 = true;
        }
        if (colorNumber2 == 5 && colorChanged2 == false)
        {
            enemyCirclesColor = new Color(0f, .75f, 0.15f, 1f);
            colorNumber2 = 0;
            colorChanged2 = true;
        }
    }
    
    public void ColorToggle3 ()
    {
        // The same cycle again for neutralCircleColor. Unlike the first two toggles, this one then
        // refreshes the enemies' and the boss's vital canvases.
        colorChanged3 = false;
        if (colorNumber3 == 0 && colorChanged3 == false)
        {
            neutralCircleColor = new Color(0f, 0.5f, 1f, 1f);
            colorNumber3 = 1;
            colorChanged3 = true;
        }
        if (colorNumber3 == 1 && colorChanged3 == false)
        {
            neutralCircleColor = new Color(0f, 0.85f, 0.85f, 1f);
            colorNumber3 = 2;
            colorChanged3 = true;
        }
        if (colorNumber3 == 2 && colorChanged3 == false)
        {
            neutralCircleColor = new Color(0.85f, 0f, 0.85f, 1f);
            colorNumber3 = 3;
            colorChanged3 = true;
        }
        if (colorNumber3 == 3 && colorChanged3 == false)
        {
            neutralCircleColor = new Color(1f, .1f, 0f, 1f);
            colorNumber3 = 4;
            colorChanged3 = true;
        }
        if (colorNumber3 == 4 && colorChanged3 == false)
        {
            neutralCircleColor = new Color(.85f, .65f, 0, 1f);
            colorNumber3 = 5;
            colorChanged3 = true;
        }
        if (colorNumber3 == 5 && colorChanged3 == false)
        {
            neutralCircleColor = new Color(0f, .75f, 0.15f, 1f);
            colorNumber3 = 0;
            colorChanged3 = true;
        }
        // Every object tagged Enemy gets its VitalUI refreshed twice: at once through
        // UpdateVitals, and again through the UpdateVitals2 coroutine started by name on the
        // VitalUI. Each enemy must carry a VitalManager whose vitalCanvas holds a VitalUI.
        allEnemies = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject enemy in allEnemies)
        {
            enemy.GetComponent<VitalManager>().vitalCanvas.GetComponent<VitalUI>().UpdateVitals();
            enemy.GetComponent<VitalManager>().vitalCanvas.GetComponent<VitalUI>().StartCoroutine("UpdateVitals2");
        }
        // Only one Boss-tagged object is refreshed. Its lookup is repeated so that the boss field
        // holds it, and if no such object exists this step is skipped.
        if (GameObject.FindGameObjectWithTag("Boss") != null)
        {
            boss = GameObject.FindGameObjectWithTag("Boss");
            boss.GetComponent<VitalManager>().vitalCanvas.GetComponent<VitalUI>().UpdateVitals();
            boss.GetComponent<VitalManager>().vitalCanvas.GetComponent<VitalUI>().StartCoroutine("UpdateVitals2");
        }

    }
    
    public void ColorToggle4 ()
    {
        // The same cycle applied to spBarColor. Afterwards the player's vital canvas is refreshed
        // instead of the enemies'.
        colorChanged4 = false;
        if (colorNumber4 == 0 && colorChanged4 == false)
        {
            spBarColor = new Color(0f, 0.5f, 1f, 1f);
            colorNumber4 = 1;
            colorChanged4 = true;
        }
        if (colorNumber4 == 1 && colorChanged4 == false)
        {
            spBarColor = new Color(0f, 0.85f, 0.85f, 1f);
            colorNumber4 = 2;
            colorChanged4 = true;
        }
        if (colorNumber4 == 2 && colorChanged4 == false)
        {
            spBarColor = new Color(0.85f, 0f, 0.85f, 1f);
            colorNumber4 = 3;
            colorChanged4 = true;
        }
        if (colorNumber4 == 3 && colorChanged4 == false)
        {
            spBarColor = new Color(1f, .1f, 0f, 1f);
            colorNumber4 = 4;
            colorChanged4 = true;
        }
        if (colorNumber4 == 4 && colorChanged4 == false)
        {
            spBarColor = new Color(.85f, .65f, 0, 1f);
            colorNumber4 = 5;
            colorChanged4 = true;
        }
        if (colorNumber4 == 5 && colorChanged4 == false)
        {
            spBarColor = new Color(0f, .75f, 0.15f, 1f);
            colorNumber4 = 0;
            colorChanged4 = true;
        }
        // The guard looks for an object named "Player", but the refresh goes through the player
        // field that Update caches by tag, not through the object found here.
        if (GameObject.Find("Player") != null)
        {
            player.GetComponent<VitalManager>().vitalCanvas.GetComponent<VitalUI>().UpdateVitals();
            player.GetComponent<VitalManager>().vitalCanvas.GetComponent<VitalUI>().StartCoroutine("UpdateVitals2");
        }
    }

    public void ColorToggle5 ()
    {
        // The same cycle applied to magicBarColor, followed by the same player refresh as
        // ColorToggle4.
        colorChanged5 = false;
        if (colorNumber5 == 0 && colorChanged5 == false)
        {
            magicBarColor = new Color(0f, 0.5f, 1f, 1f);
            colorNumber5 = 1;
            colorChanged5 = true;
        }
        if (colorNumber5 == 1 && colorChanged5 == false)
        {
            magicBarColor = new Color(0f, 0.85f, 0.85f, 1f);
            colorNumber5 = 2;
            colorChanged5 = true;
        }
        if (colorNumber5 == 2 && colorChanged5 == false)
        {
            magicBarColor = new Color(0.85f, 0f, 0.85f, 1f);
            colorNumber5 = 3;
            colorChanged5 = true;
        }
        if (colorNumber5 == 3 && colorChanged5 == false)
        {
            magicBarColor = new Color(1f, .1f, 0f, 1f);
            colorNumber5 = 4;
            colorChanged5 = true;
        }
        if (colorNumber5 == 4 && colorChanged5 == false)
        {
            magicBarColor = new Color(.85f, .65f, 0, 1f);
            colorNumber5 = 5;
            colorChanged5 = true;
        }
        if (colorNumber5 == 5 && colorChanged5 == false)
        {
            magicBarColor = new Color(0f, .75f, 0.15f, 1f);
            colorNumber5 = 0;
            colorChanged5 = true;
        }
        // The refresh uses the cached player field again: UpdateVitals runs at once, and the
        // UpdateVitals2 coroutine is then started by name.
        if (GameObject.Find("Player") != null)
        {
            player.GetComponent<VitalManager>().vitalCanvas.GetComponent<VitalUI>().UpdateVitals();
            player.GetComponent<VitalManager>().vitalCanvas.GetComponent<VitalUI>().StartCoroutine("UpdateVitals2");
        }
    }

    //G0 B4CK
    public void Back()
    {
        // The pause menu's showOptions flag decides which menu this screen returns to. This branch
        // clears the flag, so the next Back goes to the main menu unless something sets it again.
        if(pauseMenuScript.showOptions == true)
        {
            optionsMenu.enabled = false;
            bindMenu.enabled = false;
            pauseMenuScript.inOptionsMenu = false;
            pauseMenuScript.continueButton.enabled = true;
            pauseMenuScript.continueText.enabled = true;
            pauseMenuScript.backToMainMenuButton.enabled = true;
            pauseMenuScript.backToMainMenuText.enabled = true;
            pauseMenuScript.optionsButton.enabled = true;
            pauseMenuScript.optionsText.enabled = true;
            pauseMenuScript.showOptions = false;
            pauseMenuScript.bgImage.enabled = true;
            // The skip-tutorial controls are restored only while levelSetupScript reports that the
            // tutorial is running.
            if (levelSetupScript.inTutorial == true)
            {
                pauseMenuScript.skipTutorialButton.enabled = true;
                pauseMenuScript.skipTutorialText.enabled = true;
            }
                
        }

        else
        {
            // Main-menu branch. It hides the options, bind, quit, credits and stats canvases,
            // clears every sub-menu flag, and re-enables the main menu's buttons, texts, logo and
            // scene objects.
            optionsMenu.enabled = false;
            bindMenu.enabled = false;
            mainMenuScript.inOptionsMenu = false;
            mainMenuScript.inCredits = false;
            mainMenuScript.inlevelSelect = false;
            mainMenuScript.inQuitMenu = false;
            mainMenuScript.inStatsScreen = false;
            mainMenuScript.quitMenu.enabled = false;
            mainMenuScript.playButton.enabled = true;
            mainMenuScript.playText.enabled = true;
            mainMenuScript.quitButton.enabled = true;
            mainMenuScript.quitText.enabled = true;
            mainMenuScript.versionText.enabled = true;
            mainMenuScript.logoImage.enabled = true;
            mainMenuScript.optionsButton.enabled = true;
            mainMenuScript.optionsText.enabled = true;
            mainMenuScript.creditsButton.enabled = true;
            mainMenuScript.creditsText.enabled = true;
            mainMenuScript.creditsMenu.enabled = false;
            mainMenuScript.statsButton.enabled = true;
            mainMenuScript.statsText.enabled = true;
            mainMenuScript.statsMenu.enabled = false;
            mainMenuScript.supportImage.enabled = true;
            mainMenuScript.mainMenuBoy.SetActive(true);
            mainMenuScript.mainMenuSnow.SetActive(true);
            // Every level-select button and text is switched off, so the main menu comes back at
            // its top level even if level select was open before.
            mainMenuScript.tutorialButton.enabled = false;
            mainMenuScript.dungeonButton.enabled = false;
            mainMenuScript.castleButton.enabled = false;
            mainMenuScript.woodsButton.enabled = false;
            mainMenuScript.minesButton.enabled = false;
            mainMenuScript.snowFieldButton.enabled = false;
            mainMenuScript.lvlSelectBackButton.enabled = false;
            mainMenuScript.tutorialText.enabled = false;
            mainMenuScript.dungeonText.enabled = false;
            mainMenuScript.castleText.enabled = false;
            mainMenuScript.woodsText.enabled = false;
            mainMenuScript.minesText.enabled = false;
            mainMenuScript.snowFieldText.enabled = false;
            mainMenuScript.lvlSelectBackText.enabled = false;
            mainMenuScript.levelSelectText.enabled = false;
        }
        // Runs after either branch. The credits are reset through an object named "CreditsCanvas",
        // which must exist, and then Save is called on the static SaveManager.saveManager
        // instance, so leaving the options screen is where the save happens.
        GameObject.Find("CreditsCanvas").GetComponent<MenuCredits>().Reset();
        SaveManager.saveManager.Save();
    }
    
    // V-SYNC toggle button
    public void VSyncToggle()
    {
        // A vSyncCount of 0 turns sync off, and 1 waits for one vertical blank per frame. The flag
        // and the label flip together with the setting.
        if (vSyncOn == true)
        {
            QualitySettings.vSyncCount = 0;
            vSyncText.text = "Off";
            vSyncOn = false;
        }
        else
        {
            QualitySettings.vSyncCount = 1;
            vSyncText.text = "On";
            vSyncOn = true;
        }
    }
    
    // Narration Subtitles
    public void SubtitleToggle()
    {
        // Subtitles are shown or hidden by enabling the Canvas component on narrationCanvas. The
        // GameObject itself stays active.
        if (subtitlesOn == true)
        {
            narrationCanvas.GetComponent<Canvas>().enabled = false;
            subtitlesText.text = "Off";
            subtitlesOn = false;
        }
        else
        {
            narrationCanvas.GetComponent<Canvas>().enabled = true;
            subtitlesText.text = "On";
            subtitlesOn = true;
        }
    }
    
    // UI Sounds
    public void MenuSoundToggle()
    {
        // Only the flag and the label change here. Nothing in this class plays or mutes menu
        // sounds, so the effect depends on whatever reads menuSoundsOn.
        if (menuSoundsOn == true)
        {
            menuSoundsText.text = "Off";
            menuSoundsOn = false;
        }
        else
        {
            menuSoundsText.text = "On";
            menuSoundsOn = true;
        }
    }
    
    // Shadows!
    public void ShadowToggle()
    {
        // The same guard pattern as the colour toggles, cycling from 0 (Off) to 1 (Hard) to 2
        // (Soft) and back to 0. Without the guard, a press at 0 would run all three branches and
        // end back at Off.
        shadowQualityChanged = false;
        if (shadowQuality == 0 && shadowQualityChanged == false)
        {
            shadowText.text = "Hard";
            mainLight.shadows = LightShadows.Hard;
            menuLight.shadows = LightShadows.Hard;
            shadowQuality = 1;
            shadowQualityChanged = true;
        }
        if (shadowQuality == 1 && shadowQualityChanged == false)
        {
            shadowText.text = "Soft";
            mainLight.shadows = LightShadows.Soft;
            menuLight.shadows = LightShadows.Soft;
            shadowQuality = 2;
            shadowQualityChanged = true;
        }
        // From Soft the cycle wraps to Off. Both lights are always set to the same mode in each
        // branch.
        if (shadowQuality == 2 && shadowQualityChanged == false)
        {
            shadowText.text = "Off";
            mainLight.shadows = LightShadows.None;
            menuLight.shadows = LightShadows.None;
            shadowQuality = 0;
            shadowQualityChanged = true;
        }
    }
    
    // Refresh Rate
    public void RefreshRateToggle()
    {
        // Only the stored rate and its label change here. The new rate takes effect at the next
        // SetResolution call, made by a resolution button, by SetStartResolution or by
        // RefreshScreen.
        if (sixty == true)
        {
            refreshRate = 120;
            refreshRateText.text = "120 Hz";
            sixty = false;
        }
        else
        {
            refreshRate = 60;
            refreshRateText.text = "60 Hz";
            sixty = true;
        }
    }
    
    // Aniso Filtering
    public void AnisoToggle()
    {
        // ForceEnable applies anisotropic filtering to all textures, and Disable turns it off for
        // all of them. The anisoOn flag and the label follow the setting.
        if (anisoOn == true)
        {
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
            anisoText.text = "Disabled";
            anisoOn = false;
        }
        else
        {
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
            anisoText.text = "Enabled";
            anisoOn = true;
        }
    }
    
    //Anti-Aliasing Toggle
    public void AAButton ()
    {       
        // Cycles from 0 (Off) to 1 (2x) to 2 (4x) to 3 (8x) and back to 0. The guard limits each
        // press to one step. The index names the level now applied, so aa of 2 means 4x, matching
        // UpdateOptions. QualitySettings.antiAliasing takes the sample count directly.
        aaValueChanged = false;
        if (aa == 0 && aaValueChanged == false)
        {
            aaText.text = "2x";
            QualitySettings.antiAliasing = 2;
            aa = 1;
            aaValueChanged = true;
        }
        if (aa == 1 && aaValueChanged == false)
        {
            aaText.text = "4x";
            QualitySettings.antiAliasing = 4;
            aa = 2;
            aaValueChanged = true;
        }
        if (aa == 2 && aaValueChanged == false)
        {
            aaText.text = "8x";
            QualitySettings.antiAliasing = 8;
            aa = 3;
            aaValueChanged = true;
        }
        // Wraps back to Off, with a sample count of 0.
        if (aa == 3 && aaValueChanged == false)
        {
            aaText.text = "Off";
            QualitySettings.antiAliasing = 0;
            aa = 0;
            aaValueChanged = true;
        }
    }
    
    //  Res 1. 1024  x  768
    public void TenTwentyFour ()
    {        if (windowed)
        {
            // Windowed mode applies the size at once. Fullscreen goes through RefreshScreen, which
            // passes through windowed mode for one frame at the new size. Every resolution button
            // below follows this pattern with its own size.
            Screen.SetResolution (1024, 768, false, refreshRate);
        }
        else
        {
        StartCoroutine (RefreshScreen (1024, 768));
        }
        // The size is stored in both cases, so SetStartResolution can repeat the choice.
        res1 = 1024;
        res2 = 768;
    }
    
    //  Res 2. 1152  x  864
    public void ElevenFiftyTwo()
    {    
        if (windowed)
        {
            // Same pattern with 1152 by 864: direct when windowed, through RefreshScreen when
            // fullscreen.
            Screen.SetResolution (1152, 864, false, refreshRate);
        }else{
        StartCoroutine (RefreshScreen (1152, 864));
        }
        res1 = 1152;
        res2 = 864;
    }

    //  Res 3. 1176  x  664
    public void ElevenSeventySix()
    {
        if (windowed)
        {
            // The current refreshRate is passed along, so a rate toggled earlier takes effect
            // here.
            Screen.SetResolution (1176, 664, false, refreshRate);
        }else{
        StartCoroutine (RefreshScreen (1176, 664));
        }
        res1 = 1176;
        res2 = 664;
    }

    //  Res 4. 1280  x  720
    public void SevenTwentyP()
    {        if (windowed)
        {
            Screen.SetResolution (1280, 720, false, refreshRate);
        }else{
        StartCoroutine (RefreshScreen (1280, 720));
        }
        res1 = 1280;
        res2 = 720;
    }

    //  Res 5. 1280  x  768
    public void TwelveEightySevenSixtyEight()
    {        if (windowed)
        {
            // Same pattern with 1280 by 768. The stored width and height below must match the size
            // passed here for SetStartResolution to repeat it.
            Screen.SetResolution (1280, 768, false, refreshRate);
        }else{
        StartCoroutine (RefreshScreen (1280, 768));
        }
        res1 = 1280;
        res2 = 768;
    }

    //  Res 6. 1280  x  800
    public void TwelveEightyEightHundred()
    {        if (windowed)
        {
            Screen.SetResolution (1280, 800, false, refreshRate);
        }else{
        StartCoroutine (RefreshScreen (1280, 800));
        }
        res1 = 1280;
        res2 = 800;
    }

    //  Res 7. 1280  x  960
    public void TwelveEightyNineSixty()
    {         if (windowed)
        {
            Screen.SetResolution (1280, 960, false, refreshRate);
        }else{
        StartCoroutine (RefreshScreen (1280, 960));
        }
        res1 = 1280;
        res2 = 960;                      
    }

    //  Res 8. 1280  x  1024
    public void TwelveEightyTenTwentyFour()
    {        if (windowed)
        {
            // Same pattern with 1280 by 1024.
            Screen.SetResolution (1280, 1024, false, refreshRate);
        }else{
        StartCoroutine (RefreshScreen (1280, 1024));
        }
        res1 = 1280;
        res2 = 1024;
    }

    //  Res 9. 1360  x  768
    public void ThirteenSixtySevenSixtyEight()
    {        if (windowed)
        {
            Screen.SetResolution (1360, 768, false, refreshRate);
        }else{
        StartCoroutine (RefreshScreen (1360, 768));
        }
        res1 = 1360;
        res2 = 768;
    }

    //  Res 10. 1366  x  768
    public void ThirteenSixtySixSevenSixtyEight()
    {        if (windowed)
        {
            // Same pattern with 1366 by 768. It differs from the 1360 by 768 button only in width.
            Screen.SetResolution (1366, 768, false, refreshRate);
        }else{
        StartCoroutine (RefreshScreen (1366, 768));
        }
        res1 = 1366;
        res2 = 768;
    }

    //  Res 11. 1600  x  900
    public void SixteenHundredNineHundred()
    {         if (windowed)
        {
            Screen.SetResolution (1600, 900, false, refreshRate);
        }else{
        StartCoroutine (RefreshScreen (1600, 900));
        }
        res1 = 1600;
        res2 = 900;                       
    }

    //  Res 12. 1600  x  1024
    public void SixteenHundredTenTwentyFour()
    {
        if (windowed)
        {
            // Same pattern with 1600 by 1024.
            Screen.SetResolution (1600, 1024, false, refreshRate);
        }else{
        StartCoroutine (RefreshScreen (1600, 1024));
        }
        res1 = 1600;
        res2 = 1024;
    }

    //  Res 13. 1680  x  1050
    public void SixteenEightyTenFifty()
    {         if (windowed)
        {
            Screen.SetResolution (1680, 1050, false, refreshRate);
        }else{
        StartCoroutine (RefreshScreen (1680, 1050));
        }
        res1 = 1680;
        res2 = 1050;                      
    }

    //  Res 14. 1768  x  992
    public void SeventeenSixtyEightNineNinetyTwo()
    {         if (windowed)
        {
            Screen.SetResolution (1768, 992, false, refreshRate);
        }else{
        StartCoroutine (RefreshScreen (1768, 992));
        }
        res1 = 1768;
        res2 = 992;                       
    }

    //  Res 15. 1920  x  1080
    public void TenEightyP()
    {        if (windowed)
        {
            // Same pattern with 1920 by 1080. As with every button, res1 and res2 are updated
            // whether or not the mode is windowed.
            Screen.SetResolution (1920, 1080, false, refreshRate);
        }else{
        StartCoroutine (RefreshScreen (1920, 1080));
        }
        res1 = 1920;
        res2 = 1080;
    }

    // Windowed or Fullscreen
    public void FullscreenToggle ()
    {
        // Screen.fullScreen switches the mode at the current resolution, without calling
        // SetResolution. The label then names the other mode.
        if (windowed == true)
        {
            Screen.fullScreen = true;
            windowed = false;
            fullscreenText.text = "Windowed";
        }
        else
        {
            Screen.fullScreen = false;
            windowed = true;
            fullscreenText.text = "Fullscreen";
        }
    }

    /// <summary>
    /// The size is first applied in windowed mode. After WaitForEndOfFrame, the same size is
    /// applied again in fullscreen, so the switch spans two calls one frame apart. This is an
    /// iterator, so it must be run with StartCoroutine: called directly, it does nothing.
    /// </summary>
    IEnumerator RefreshScreen (int w, int h)
    {
        Screen.SetResolution (w, h, false, refreshRate); // moving from window to fullscreen
        yield return new WaitForEndOfFrame ();
        Screen.SetResolution (w, h, true, refreshRate);
    }
    
    // Update on menu enable
    public void UpdateOptions()
    {
        // Narration Subtitles
        if (subtitlesOn == true)
        {
                // Each setting is applied in the direction of its stored flag. The reassignments
                // keep the same value, and because the true branch leaves the flag unchanged, the
                // false branch that follows never also runs.
                narrationCanvas.GetComponent<Canvas>().enabled = true;
                subtitlesText.text = "On";
                subtitlesOn = true;
        }
        if (subtitlesOn == false)
        {
                narrationCanvas.GetComponent<Canvas>().enabled = false;
                subtitlesText.text = "Off";
                subtitlesOn = false;
        }
        
        // UI Sounds
        if (menuSoundsOn == true)
        {
                menuSoundsText.text = "On";
                menuSoundsOn = true;
        }
        if (menuSoundsOn == false)
        {
                menuSoundsText.text = "Off";
                menuSoundsOn = false;
        }

        // V-Sync
        if (vSyncOn == true)
        {
            // V-Sync is re-applied to QualitySettings from vSyncOn, not only to the label, so a
            // saved flag takes effect when the menu opens.
            QualitySettings.vSyncCount = 1;
            vSyncText.text = "On";
            vSyncOn = true;
        }

        if (vSyncOn == false)
        {
            QualitySettings.vSyncCount = 0;
            vSyncText.text = "Off";
            vSyncOn = false;
        }

        // Refresh Rate
        if (sixty == true)
        {
            // refreshRate is rebuilt from sixty, so if the two ever disagree, sixty wins. Nothing
            // here calls SetResolution, so a changed rate is only stored.
            refreshRate = 60;
            refreshRateText.text = "60 Hz";
            sixty = true;
        }
        
        if (sixty == false)
        {
            refreshRate = 120;
            refreshRateText.text = "120 Hz";
            sixty = false;
        }  
        
        //Aniso Filtering
        if (anisoOn == true)
        {
            // Anisotropic filtering is re-applied globally from anisoOn.
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
            anisoText.text = "Enabled";
            anisoOn = true;
        }
        
        if (anisoOn == false)
        {
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
            anisoText.text = "Disabled";
            anisoOn = false;
        }  
        
        // Windowed or Fullscreen
        if (windowed)
        {
            // Only the mode is applied here, through Screen.fullScreen. The stored res1 by res2
            // size is not re-applied.
            Screen.fullScreen = false;
            fullscreenText.text = "Fullscreen";
        }else{
            Screen.fullScreen =true;
            fullscreenText.text = "Windowed";            
        }
        
        // SHADOWS!
        if (shadowQuality == 0)
        {
            // Maps shadowQuality 0 to 2 onto both lights. Any other value matches no branch and
            // leaves the lights and the label unchanged.
            shadowText.text = "Off";
            mainLight.shadows = LightShadows.None;
            menuLight.shadows = LightShadows.None;
            
        }
        if (shadowQuality == 1)
        {
            shadowText.text = "Hard";
            mainLight.shadows = LightShadows.Hard;
            menuLight.shadows = LightShadows.Hard;
        }
        if (shadowQuality == 2)
        {
            shadowText.text = "Soft";
            mainLight.shadows = LightShadows.Soft;
            menuLight.shadows = LightShadows.Soft;
        }
        
        // Anti-Aliasing
        if (aa == 0)
        {
            // Maps aa 0 to 3 onto the sample counts 0, 2, 4 and 8, the same levels AAButton
            // applies.
            aaText.text = "Off";
            QualitySettings.antiAliasing = 0;
        }

        if (aa == 1)
        {
            aaText.text = "2x";
            QualitySettings.antiAliasing = 2;
        }
        if (aa == 2)
        {
            aaText.text = "4x";
            QualitySettings.antiAliasing = 4;
        }
        if (aa == 3)
        {
            aaText.text = "8x";
            QualitySettings.antiAliasing = 8;
        }
        
        // Brightness
        ambientColor = new Vector4(brightnessValue/10f, brightnessValue/10f, brightnessValue/10f, 255);
        RenderSettings.ambientLight = ambientColor;
        
        // Stat Colors
        if (colorNumber == 0)
        {
            // This index-to-colour table matches the toggles, which set index n right after
            // applying colour n. For example, a press from 5 applies green and sets 0, and here 0
            // maps to green. Only the Color fields are set, and Update copies them to the images.
            // No vital canvas is refreshed here.
            playerCircleColor = new Color(0f, .75f, 0.15f, 1f);
        }
        if (colorNumber == 1)
        {
            playerCircleColor = new Color(0f, 0.5f, 1f, 1f);
        }
        if (colorNumber == 2)
        {
            playerCircleColor = new Color(0f, 0.85f, 0.85f, 1f);
        }
        if (colorNumber == 3)
        {
            playerCircleColor = new Color(0.85f, 0f, 0.85f, 1f);
        }
        if (colorNumber == 4)
        {
            playerCircleColor = new Color(1f, .1f, 0f, 1f);
        }
        if (colorNumber == 5)
        {
            playerCircleColor = new Color(.85f, .65f, 0, 1f);
        }
        
        // The same table for enemyCirclesColor.
        if (colorNumber2 == 0)
        {
            enemyCirclesColor = new Color(0f, .75f, 0.15f, 1f);
        }
        if (colorNumber2 == 1)
        {
            enemyCirclesColor = new Color(0f, 0.5f, 1f, 1f);
        }
        if (colorNumber2 == 2)
        {
            enemyCirclesColor = new Color(0f, 0.85f, 0.85f, 1f);
        }
        if (colorNumber2 == 3)
        {
            enemyCirclesColor = new Color(0.85f, 0f, 0.85f, 1f);
        }
        if (colorNumber2 == 4)
        {
            enemyCirclesColor = new Color(1f, .1f, 0f, 1f);
        }
        if (colorNumber2 == 5)
        {
            enemyCirclesColor = new Color(.85f, .65f, 0, 1f);
        }
        
        // The same table for neutralCircleColor. Unlike ColorToggle3, enemy and boss canvases are
        // not refreshed here.
        if (colorNumber3 == 0)
        {
            neutralCircleColor = new Color(0f, .75f, 0.15f, 1f);
        }
        if (colorNumber3 == 1)
        {
            neutralCircleColor = new Color(0f, 0.5f, 1f, 1f);
        }
        if (colorNumber3 == 2)
        {
            neutralCircleColor = new Color(0f, 0.85f, 0.85f, 1f);
        }
        if (colorNumber3 == 3)
        {
            neutralCircleColor = new Color(0.85f, 0f, 0.85f, 1f);
        }
        if (colorNumber3 == 4)
        {
            neutralCircleColor = new Color(1f, .1f, 0f, 1f);
        }
        if (colorNumber3 == 5)
        {
            neutralCircleColor = new Color(.85f, .65f, 0, 1f);
        }
        
        // The same table for spBarColor.
        if (colorNumber4 == 0)
        {
            spBarColor = new Color(0f, .75f, 0.15f, 1f);
        }
        if (colorNumber4 == 1)
        {
            spBarColor = new Color(0f, 0.5f, 1f, 1f);
        }
        if (colorNumber4 == 2)
        {
            spBarColor = new Color(0f, 0.85f, 0.85f, 1f);
        }
        if (colorNumber4 == 3)
        {
            spBarColor = new Color(0.85f, 0f, 0.85f, 1f);
        }
        if (colorNumber4 == 4)
        {
            spBarColor = new Color(1f, .1f, 0f, 1f);
        }
        if (colorNumber4 == 5)
        {
            spBarColor = new Color(.85f, .65f, 0, 1f);
        }
        
        // The same table for magicBarColor. An index outside 0 to 5 leaves the colour it already
        // had.
        if (colorNumber5 == 0)
        {
            magicBarColor = new Color(0f, .75f, 0.15f, 1f);
        }
        if (colorNumber5 == 1)
        {
            magicBarColor = new Color(0f, 0.5f, 1f, 1f);
        }
        if (colorNumber5 == 2)
        {
            magicBarColor = new Color(0f, 0.85f, 0.85f, 1f);
        }
        if (colorNumber5 == 3)
        {
            magicBarColor = new Color(0.85f, 0f, 0.85f, 1f);
        }
        if (colorNumber5 == 4)
        {
            magicBarColor = new Color(1f, .1f, 0f, 1f);
        }
        if (colorNumber5 == 5)
        {
            magicBarColor = new Color(.85f, .65f, 0, 1f);
        }
    }
}
