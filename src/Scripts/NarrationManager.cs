/*
 * Shows narration subtitles and plays a narration clip for game events, usually picking one line
 * at random from an inspector-filled list. Each public entry point writes the chosen text into
 * subtitleString (and, for the tutorial, tutorialString) and then starts the Subtitles coroutine.
 * Some entry points start it after a delay, through a Wait coroutine or their own WaitForSeconds.
 * Subtitles shows the text for subtitleShowTime seconds and starts NarrationAudio, which adds a
 * temporary AudioSource for narrationClip. The shared subtitleShowing flag lets only one timed
 * subtitle run at a time; Clear stops everything and resets that flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class NarrationManager : MonoBehaviour
{
    /// <summary>
    /// Looked up by object name in Start and read every frame, so the named objects must exist in
    /// the scene before Start runs.
    /// </summary>
    SetupLevelGen levelSetupScript;
    PauseMenu pauseMenuScript;
    MainMenu mainMenuScript;
    Remapper remapperScript;

    /// <summary>
    /// Index that NarrationTrigger writes just before calling DungeonRoomLines, SnowRoomLines,
    /// TutorialLines or EnemyRemarkLines, which read it instead of picking at random.
    /// </summary>
    public int lineNumber;
    public Text subtitlesText;
    public Text tutorialText;

    public string subtitleString;
    public string tutorialString;

    /// <summary>
    /// Seconds a subtitle stays on screen; Start sets it to 5, and EndLines replaces it with the
    /// clip length, a value that later subtitles then keep.
    /// </summary>
    public float subtitleShowTime;
    /// <summary>
    /// True while Subtitles is in its timed wait; any Subtitles started meanwhile shows nothing
    /// new.
    /// </summary>
    public bool subtitleShowing;

    /// <summary>
    /// One-shot guards for OneSPLines and FaintLines; once set, those methods do nothing until
    /// something else clears them.
    /// </summary>
    public bool calledOneSpLines;
    public bool calledFaintLines;

    /// <summary>
    /// True while NarrationAudio owns a temporary AudioSource, so overlapping calls do not add a
    /// second one.
    /// </summary>
    public bool audioPlaying;
    public bool addedSource;
    public AudioSource source;
    /// <summary>
    /// Clip played by NarrationAudio; only EndLines assigns it here, so other lines play whatever
    /// clip was last set, if any.
    /// </summary>
    public AudioClip narrationClip;

    public List<string> startLinesSub = new List<string>();
    public List<string> startLines2Sub = new List<string>();
    public List<string> castleStartLinesSub = new List<string>();
    public List<string> woodsStartLinesSub = new List<string>();
    public List<string> minesStartLinesSub = new List<string>();
    public List<string> snowStartLinesSub = new List<string>();

    public List<string> boomerLinesSub = new List<string>();
    public List<string> boomerWinLinesSub = new List<string>();
    public List<string> spinnerLinesSub = new List<string>();
    public List<string> spinnerWinLinesSub = new List<string>();
    public List<string> gasserLinesSub = new List<string>();
    public List<string> gasserWinLinesSub = new List<string>();
    public List<string> drillerLinesSub = new List<string>();
    public List<string> drillerWinLinesSub = new List<string>();
    public List<string> finalBossLinesSub = new List<string>();
    public List<string> finalBossWinLinesSub = new List<string>();

    public List<string> totemLinesSub = new List<string>();
    public List<string> talismanLinesSub = new List<string>();
    public List<string> spellBookLinesSub = new List<string>();
    public List<string> spellScrollLinesSub = new List<string>();

    public List<string> tutorialLinesSub = new List<string>();
    public List<string> tutorialLines2Sub = new List<string>();
    public List<string> dungeonRoomLinesSub = new List<string>();
    public List<string> snowRoomLinesSub = new List<string>();
    public List<string> dealLines = new List<string>();
    public List<string> secretLinesSub = new List<string>();
    public List<string> oneSPLinesSub = new List<string>();
    public List<string> faintLinesSub = new List<string>();
    public List<string> endMagicLinesSub = new List<string>();
    public List<string> endStaminaLinesSub = new List<string>();
    public List<string> endStatueLinesSub = new List<string>();

    public List<string> endLinesSub = new List<string>();

    public List<string> dungeonStoryLinesSub = new List<string>();
    public List<string> enemyRemarkLinesSub = new List<string>();

    public List<AudioClip> startLinesAudio = new List<AudioClip>();
    public List<AudioClip> startLines2Audio = new List<AudioClip>();

    public List<AudioClip> boomerLinesAudio = new List<AudioClip>();
    public List<AudioClip> boomerWinLinesAudio = new List<AudioClip>();
    public List<AudioClip> spinnerLinesAudio = new List<AudioClip>();
    public List<AudioClip> spinnerWinLinesAudio = new List<AudioClip>();
    public List<AudioClip> gasserLinesAudio = new List<AudioClip>();
    public List<AudioClip> gasserWinLinesAudio = new List<AudioClip>();
    public List<AudioClip> drillerLinesAudio = new List<AudioClip>();
    public List<AudioClip> drillerWinLinesAudio = new List<AudioClip>();
    public List<AudioClip> finalBossLinesAudio = new List<AudioClip>();
    public List<AudioClip> finalBossWinLinesAudio = new List<AudioClip>();

    public List<AudioClip> totemLinesAudio = new List<AudioClip>();
    public List<string> talismanLinesAudio = new List<string>();
    public List<string> spellBookLinesAudio = new List<string>();
    public List<string> spellScrollLinesAudio = new List<string>();
    public List<string> dealLinesAudio = new List<string>();
    public List<string> secretLinesAudio = new List<string>();

    public List<string> tutorialLinesAudio = new List<string>();
    public List<string> tutorialLines2Audio = new List<string>();
    public List<string> dungeonRoomLinesAudio = new List<string>();
    public List<string> snowRoomLinesAudio = new List<string>();
    public List<AudioClip> oneSPLinesAudio = new List<AudioClip>();
    public List<AudioClip> faintLinesAudio = new List<AudioClip>();
    public List<AudioClip> endMagicLinesAudio = new List<AudioClip>();
    public List<AudioClip> endStaminaLinesAudio = new List<AudioClip>();
    public List<AudioClip> endStatueLinesAudio = new List<AudioClip>();
    public List<AudioClip> endLinesAudio = new List<AudioClip>();

    public List<AudioClip> dungeonStoryLinesAudio = new List<AudioClip>();
    public List<AudioClip> enemyRemarkLinesAudio = new List<AudioClip>();
    /// <summary>
    /// Caches the other scripts and blanks both text fields so nothing shows until a line is
    /// requested.
    /// </summary>
    void Start ()
    {
        levelSetupScript = GameObject.Find ("xManager").GetComponent<SetupLevelGen> ();
        pauseMenuScript = GameObject.Find ("PauseMenuCanvas").GetComponent<PauseMenu> ();
        mainMenuScript = GameObject.Find ("MainMenuCanvas").GetComponent<MainMenu> ();
        remapperScript = GameObject.Find ("BindCanvas").GetComponent<Remapper> ();

        subtitlesText.text = string.Empty;
        subtitleString = string.Empty;

        tutorialText.text = string.Empty;
        tutorialString = string.Empty;

        subtitleShowTime = 5f;
    }

    /// <summary>
    /// Hides the tutorial text outside the tutorial, in the main menu or while paused, and hides
    /// subtitles while paused; the text itself is kept, so it reappears on unpause.
    /// </summary>
    void Update ()
    {
        if (!levelSetupScript.inTutorial || mainMenuScript.inMainMenu || pauseMenuScript.gamePaused)
        {
            tutorialText.enabled = false;
        }
        if (levelSetupScript.inTutorial && !mainMenuScript.inMainMenu && !pauseMenuScript.gamePaused)
        {
            tutorialText.enabled = true;
        }

        if (pauseMenuScript.gamePaused)
        {
            subtitlesText.enabled = false;
        }
        else
        {
            subtitlesText.enabled = true;
        }
    }

    /// <summary>
    /// Stopping all coroutines can cut Subtitles off before it resets subtitleShowing, so the flag
    /// is cleared here; without that, no later subtitle would ever show.
    /// </summary>
    public void Clear ()
    {
        StopAllCoroutines ();
        subtitleShowing = false;
        subtitlesText.text = string.Empty;
        tutorialText.text = string.Empty;
    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so a list of 3 lines gives index 0, 1
    /// or 2; an empty list gives 0 and the indexing throws.
    /// </summary>
    public void StartLines ()
    {
        int rand = UnityEngine.Random.Range (0, startLinesSub.Count);
        subtitleString = startLinesSub [rand];
        StartCoroutine ("Subtitles");
    }

    public IEnumerator StartLinesC ()
    {
        yield return new WaitForSeconds (4f);
        int rand = UnityEngine.Random.Range (0, startLinesSub.Count);
        subtitleString = startLinesSub [rand];
        StartCoroutine ("Subtitles");
    }

    public void StartLines2 ()
    {
        int rand = UnityEngine.Random.Range (0, startLines2Sub.Count);
        subtitleString = startLines2Sub [rand];
        StartCoroutine ("Subtitles");
    }

    /// <summary>
    /// Area start lines wait 5 seconds before picking and showing a line; each must be started as a
    /// coroutine.
    /// </summary>
    public IEnumerator CastleStartLines ()
    {
        yield return new WaitForSeconds (5f);
        int rand = UnityEngine.Random.Range (0, castleStartLinesSub.Count);
        subtitleString = castleStartLinesSub [rand];
        StartCoroutine ("Subtitles");
    }

    public IEnumerator WoodsStartLines ()
    {
        yield return new WaitForSeconds (5f);
        int rand = UnityEngine.Random.Range (0, woodsStartLinesSub.Count);
        subtitleString = woodsStartLinesSub [rand];
        StartCoroutine ("Subtitles");
    }

    public IEnumerator MinesStartLines ()
    {
        yield return new WaitForSeconds (5f);
        int rand = UnityEngine.Random.Range (0, minesStartLinesSub.Count);
        subtitleString = minesStartLinesSub [rand];
        StartCoroutine ("Subtitles");
    }

    public IEnumerator SnowStartLines ()
    {
        yield return new WaitForSeconds (5f);
        int rand = UnityEngine.Random.Range (0, snowStartLinesSub.Count);
        subtitleString = snowStartLinesSub [rand];
        StartCoroutine ("Subtitles");
    }

    /// <summary>
    /// No bounds check: lineNumber must be a valid index into the list set up in the inspector.
    /// </summary>
    public void DungeonRoomLines ()
    {
        subtitleString = dungeonRoomLinesSub [lineNumber];
        StartCoroutine ("Subtitles");
    }

    public void SnowRoomLines ()
    {
        subtitleString = snowRoomLinesSub [lineNumber];
        StartCoroutine ("Subtitles");
    }

    /// <summary>
    /// Rebuilds the tutorial prompts on each call so the shown key names follow the current
    /// bindings in Remapper; both lists must already hold at least 7 entries, since indices 0 to 6
    /// are assigned, not added.
    /// </summary>
    public void TutorialLines ()
    {
        tutorialLinesSub [0] = "You just gonna stand there? Get a move on.";
        tutorialLines2Sub [0] = "Move with " + remapperScript.movementKeyText.text;
        tutorialLinesSub [1] = "Looks like you're going to need to clear a path.";
        tutorialLines2Sub [1] = "Attack with " + remapperScript.movementKeyText.text;
        tutorialLinesSub [2] = "Traps up ahead. You'll have to be quick.";
        tutorialLines2Sub [2] = "Roll with " + remapperScript.rollKeyText.text;
        tutorialLinesSub [3] = "No rolling over the next ones. Step as lightly as you can.";
        tutorialLines2Sub [3] = "Hold " + remapperScript.sneakKeyText.text + " to sneak";
        tutorialLinesSub [4] = "Learn something useful?";
        tutorialLines2Sub [4] = "Cast your first spell with " + remapperScript.spell1KeyText.text;
        tutorialLinesSub [5] = "Remember: The more damage you take, the less damage you deal.";
        tutorialLines2Sub [5] = "Stamina is both your health and your attack power.";
        tutorialLinesSub [6] = "Nice.";
        tutorialLines2Sub [6] = string.Empty;

        // The subtitle and the key prompt share the same index, so trigger 2 shows the traps line
        // together with the roll prompt.
        subtitleString = tutorialLinesSub [lineNumber];
        tutorialString = tutorialLines2Sub [lineNumber];
        StartCoroutine ("Subtitles");
    }

    /// <summary>
    /// The line is chosen now but shown one second later by BoomerLinesWait; any other line set
    /// during that second replaces it before it is shown.
    /// </summary>
    public void BoomerLines ()
    {
        int rand = UnityEngine.Random.Range (0, boomerLinesSub.Count);
        subtitleString = boomerLinesSub [rand];
        StartCoroutine ("BoomerLinesWait");
    }
    /// <summary>
    /// The enemy and win Wait coroutines below each add a one-second delay before Subtitles.
    /// </summary>
    IEnumerator BoomerLinesWait ()
    {
        yield return new WaitForSeconds (1f);
        StartCoroutine ("Subtitles");
    }

    public void BoomerWinLines ()
    {
        int rand = UnityEngine.Random.Range (0, boomerWinLinesSub.Count);
        subtitleString = boomerWinLinesSub [rand];
        StartCoroutine ("BoomerWinLinesWait");
    }
    IEnumerator BoomerWinLinesWait ()
    {
        yield return new WaitForSeconds (1f);
        StartCoroutine ("Subtitles");
    }

    public void SpinnerLines ()
    {
        int rand = UnityEngine.Random.Range (0, spinnerLinesSub.Count);
        subtitleString = spinnerLinesSub [rand];
        StartCoroutine ("SpinnerLinesWait");
    }
    IEnumerator SpinnerLinesWait ()
    {
        yield return new WaitForSeconds (1f);
        StartCoroutine ("Subtitles");
    }

    public void SpinnerWinLines ()
    {
        int rand = UnityEngine.Random.Range (0, spinnerWinLinesSub.Count);
        subtitleString = spinnerWinLinesSub [rand];
        StartCoroutine ("SpinnerWinLinesWait");
    }
    IEnumerator SpinnerWinLinesWait ()
    {
        yield return new WaitForSeconds (1f);
        StartCoroutine ("Subtitles");
    }

    public void GasserLines ()
    {
        int rand = UnityEngine.Random.Range (0, gasserLinesSub.Count);
        subtitleString = gasserLinesSub [rand];
        StartCoroutine ("GasserLinesWait");
    }
    IEnumerator GasserLinesWait ()
    {
        yield return new WaitForSeconds (1f);
        StartCoroutine ("Subtitles");
    }

    public void GasserWinLines ()
    {
        int rand = UnityEngine.Random.Range (0, gasserWinLinesSub.Count);
        subtitleString = gasserWinLinesSub [rand];
        StartCoroutine ("SpinnerWinLinesWait");
    }
    IEnumerator GasserWinLinesWait ()
    {
        yield return new WaitForSeconds (1f);
        StartCoroutine ("Subtitles");
    }

    public void DrillerLines ()
    {
        int rand = UnityEngine.Random.Range (0, drillerLinesSub.Count);
        subtitleString = drillerLinesSub [rand];
        StartCoroutine ("DrillerLinesWait");
    }
    IEnumerator DrillerLinesWait ()
    {
        yield return new WaitForSeconds (1f);
        StartCoroutine ("Subtitles");
    }

    public void DrillerWinLines ()
    {
        int rand = UnityEngine.Random.Range (0, drillerWinLinesSub.Count);
        subtitleString = drillerWinLinesSub [rand];
        StartCoroutine ("SpinnerWinLinesWait");
    }
    IEnumerator DrillerWinLinesWait ()
    {
        yield return new WaitForSeconds (1f);
        StartCoroutine ("Subtitles");
    }

    public void FinalBossLines ()
    {
        int rand = UnityEngine.Random.Range (0, finalBossLinesSub.Count);
        subtitleString = finalBossLinesSub [rand];
        StartCoroutine ("FinalBossLinesWait");
    }
    IEnumerator FinalBossLinesWait ()
    {
        yield return new WaitForSeconds (1f);
        StartCoroutine ("Subtitles");
    }

    public void FinalBossWinLines ()
    {
        int rand = UnityEngine.Random.Range (0, finalBossWinLinesSub.Count);
        subtitleString = finalBossWinLinesSub [rand];
        StartCoroutine ("SpinnerWinLinesWait");
    }
    IEnumerator FinalBossWinLinesWait ()
    {
        yield return new WaitForSeconds (1f);
        StartCoroutine ("Subtitles");
    }

    /// <summary>
    /// Pickup remarks play only some of the time: Random.Range(0, 100) gives 0 to 99, and values 30
    /// and above (70 of 100) show a line.
    /// </summary>
    public void TotemLines ()
    {
        int rand1 = UnityEngine.Random.Range (0, 100);
        if (rand1 >= 30)
        {
            int rand = UnityEngine.Random.Range (0, totemLinesSub.Count);
            subtitleString = totemLinesSub [rand];
            StartCoroutine ("Subtitles");
        }
    }

    public void TalismanLines ()
    {
        int rand1 = UnityEngine.Random.Range (0, 100);
        if (rand1 >= 30)
        {
            int rand = UnityEngine.Random.Range (0, talismanLinesSub.Count);
            subtitleString = talismanLinesSub [rand];
            StartCoroutine ("Subtitles");
        }
    }

    public void SpellBookLines ()
    {
        int rand1 = UnityEngine.Random.Range (0, 100);
        if (rand1 >= 30)
        {
            int rand = UnityEngine.Random.Range (0, spellBookLinesSub.Count);
            subtitleString = spellBookLinesSub [rand];
            StartCoroutine ("Subtitles");
        }
    }

    public void SpellScrollLines ()
    {
        int rand1 = UnityEngine.Random.Range (0, 100);
        if (rand1 >= 30)
        {
            int rand = UnityEngine.Random.Range (0, spellScrollLinesSub.Count);
            subtitleString = spellScrollLinesSub [rand];
            StartCoroutine ("Subtitles");
        }
    }

    public void EndMagicLines ()
    {
        int rand = UnityEngine.Random.Range (0, endMagicLinesSub.Count);
        subtitleString = endMagicLinesSub [rand];
        StartCoroutine ("Subtitles");
    }

    public void EndStaminaLines ()
    {
        int rand = UnityEngine.Random.Range (0, endStaminaLinesSub.Count);
        subtitleString = endStaminaLinesSub [rand];
        StartCoroutine ("Subtitles");
    }

    public void EndStatueLines ()
    {
        int rand = UnityEngine.Random.Range (0, endStatueLinesSub.Count);
        subtitleString = endStatueLinesSub [rand];
        StartCoroutine ("Subtitles");
    }

    /// <summary>
    /// Always uses entry 1, so endLinesSub and endLinesAudio need at least two entries; this is the
    /// one line here that sets both a clip and a matching display time.
    /// </summary>
    public void EndLines ()
    {
        subtitleString = endLinesSub [1];
        // The subtitle lasts exactly as long as the clip, for example 7.5 seconds for a 7.5-second
        // clip.
        subtitleShowTime = endLinesAudio [1].length;
        narrationClip = endLinesAudio [1];
        StartCoroutine ("Subtitles");
    }

    public void DealLines ()
    {
        int rand = UnityEngine.Random.Range (0, dealLines.Count);
        subtitleString = dealLines [rand];
        StartCoroutine ("Subtitles");
    }

    /// <summary>
    /// Each secret line is shown at most once: the chosen entry is removed, and when the list is
    /// empty nothing happens until ResetNarration refills it.
    /// </summary>
    public void SecretLines ()
    {
        if (secretLinesSub.Count >= 1)
        {
            int rand = UnityEngine.Random.Range (0, secretLinesSub.Count);
            subtitleString = secretLinesSub [rand];
            StartCoroutine ("Subtitles");
            // Removal runs after StartCoroutine, so the text has already been copied to the screen
            // when Subtitles was free; if a subtitle was already showing, the line is still
            // removed without being seen.
            secretLinesSub.RemoveAt (rand);
        }
    }

    /// <summary>
    /// The guard is set before the 70% roll, so a failed roll still uses up this one chance.
    /// </summary>
    public void OneSPLines ()
    {
        if (!calledOneSpLines)
        {
            calledOneSpLines = true;
            int rand1 = UnityEngine.Random.Range (0, 100);
            if (rand1 >= 30)
            {
                int rand = UnityEngine.Random.Range (0, oneSPLinesSub.Count);
                subtitleString = oneSPLinesSub [rand];
                StartCoroutine ("Subtitles");
            }
        }

    }

    public void FaintLines ()
    {
        if (!calledFaintLines)
        {
            calledFaintLines = true;
            int rand1 = UnityEngine.Random.Range (0, 100);
            if (rand1 >= 30)
            {
                int rand = UnityEngine.Random.Range (0, faintLinesSub.Count);
                subtitleString = faintLinesSub [rand];
                StartCoroutine ("Subtitles");
            }
        }
    }

    public void DungeonStoryLines ()
    {
        int rand = UnityEngine.Random.Range (0, dungeonStoryLinesSub.Count);
        subtitleString = dungeonStoryLinesSub [rand];
        StartCoroutine ("Subtitles");
    }

    /// <summary>
    /// lineNumber indexes the list as it stands now, and RemoveAt shifts later entries down: with
    /// three remarks, showing index 0 makes the old index 2 become index 1.
    /// </summary>
    public void EnemyRemarkLines ()
    {
        if (enemyRemarkLinesSub.Count > lineNumber)
        {
            subtitleString = enemyRemarkLinesSub [lineNumber];
            StartCoroutine ("Subtitles");
            enemyRemarkLinesSub.RemoveAt (lineNumber);
        }
    }

    /// <summary>
    /// Runs synchronously up to its first yield, so subtitleShowing is already set when the
    /// caller's next statement runs; outside the tutorial, a call made while another subtitle is
    /// timed shows nothing.
    /// </summary>
    public IEnumerator Subtitles ()
    {
        if (!subtitleShowing && !levelSetupScript.inTutorial)
        {
            subtitleShowing = true;

            // Sets the subtitle tint by area; the checks run in order, so if several area flags
            // were true the last matching one wins.
            if (levelSetupScript.inDungeon || levelSetupScript.inTutorial)
            {
                subtitlesText.color = new Color32 (100, 150, 255, 255);
            }
            if (levelSetupScript.inCastle)
            {
                subtitlesText.color = new Color32 (255, 150, 50, 255);
            }
            if (levelSetupScript.inWoods)
            {
                subtitlesText.color = new Color32 (125, 185, 35, 255);
            }
            if (levelSetupScript.inMines)
            {
                subtitlesText.color = new Color32 (255, 150, 50, 255);
            }
            if (levelSetupScript.inSnow)
            {
                subtitlesText.color = new Color32 (0, 255, 255, 255);
            }

            // tutorialString is written here as well, so a tutorial prompt left in it is shown
            // again with any later subtitle until it is cleared or replaced.
            subtitlesText.text = subtitleString;
            tutorialText.text = tutorialString;

            // Audio starts alongside the text but is timed by its own clip length, not by
            // subtitleShowTime.
            StartCoroutine ("NarrationAudio");

            // After the wait both texts are blanked and the flag is released for the next line.
            yield return new WaitForSeconds (subtitleShowTime);
            subtitlesText.text = string.Empty;
            tutorialText.text = string.Empty;

            subtitleShowing = false;
        }
        // In the tutorial the timed branch is skipped: the text is set with no timer, flag or
        // audio, and stays until the next line or Clear replaces it.
        if (levelSetupScript.inTutorial)
        {
            subtitlesText.text = subtitleString;
            tutorialText.text = tutorialString;
        }
    }

    /// <summary>
    /// Adds a fresh AudioSource at half volume for narrationClip, waits for the clip length, then
    /// destroys it; with no clip there is no wait and the component is removed right away.
    /// </summary>
    public IEnumerator NarrationAudio ()
    {
        if (!addedSource)
        {
            addedSource = true;
            AudioSource newSource = gameObject.AddComponent<AudioSource> ();
            newSource.clip = narrationClip;
            newSource.Play ();

            source = newSource;
            source.volume = .5f;

            // Without a clip there is nothing to wait for, so cleanup follows at once.
            if (source.clip != null)
            {
                yield return new WaitForSeconds (source.clip.length);
            }

            source.clip = null;
            Destroy (source);
            source = null;

            addedSource = false;
        }
    }

    /// <summary>
    /// Restores the secret and enemy-remark lists that SecretLines and EnemyRemarkLines consume by
    /// removal, using the fixed lines written here.
    /// </summary>
    public void ResetNarration ()
    {
        secretLinesSub.Clear ();
        secretLinesSub.Add ("Whoa...");
        secretLinesSub.Add ("I'm pretty sure this wasn't here before...");
        secretLinesSub.Add ("I don't think this was here before...");
        enemyRemarkLinesSub.Clear ();
        enemyRemarkLinesSub.Add ("Careful, these guys have real swords.");
    }
}
