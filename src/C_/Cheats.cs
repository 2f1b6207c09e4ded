/*
 * Debug cheats for a running game, active only while cheatsOn is true. Each frame, Update
 * re-fetches the player's vital, spell and passive components and then applies hotkeys directly:
 * refilling health and mana, nudging their maxima, dropping a boss to 1 HP and shifting the player
 * by five units. Tab opens a text canvas and freezes time. CheatCodes reads the typed code, grants
 * or clears spells and passives, then closes the canvas and restores time. CheatCodes relies on
 * the component references Update fetched, so it works only after a frame in which the player
 * object was found.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cheats : MonoBehaviour
{
  public GameObject player;
  public GameObject boy;

  private VitalManager playerVitalScript;
  private VitalUI playerVitalUIScript;
  private VitalCircle playerVitalCircleScript;
  private VitalManager bossVitalScript;
  private VitalUI bossVitalUIScript;
  private SpellManager spellScript;
  private PassiveManager passiveScript;

  public bool shortPause;

  public GameObject rorEffect;

  /// <summary>
  /// CheatCodes compares this text against each code; the match is exact and case-sensitive.
  /// </summary>
  public Text cheatInput;

  public Canvas cheatCanvas;

  public PauseMenu pauseMenuScript;
  public Remapper remapperScript;

  public bool cheatsOn;


  // Use this for initialization
  void Start()
  {
    rorEffect = (GameObject)Resources.Load("effects/Spell_Effect_Rune_of_Reflection", typeof(GameObject));
    // The cheat canvas starts hidden; only Tab shows it.
    cheatCanvas.enabled = false;
    pauseMenuScript = GameObject.Find("PauseMenuCanvas").GetComponent<PauseMenu>();
    remapperScript = GameObject.Find("BindCanvas").GetComponent<Remapper>();
  }

  // Update is called once per frame
  void Update()
  {
    // The check looks for the object name "Player", but the fetch uses the Player tag. While no
    // such object exists, the cached references keep their previous values.
    if (GameObject.Find("Player") != null)
    {
      boy = GameObject.FindGameObjectWithTag("Player");
      playerVitalScript = boy.GetComponent<VitalManager>();
      playerVitalUIScript = playerVitalScript.vitalCanvas.GetComponent<VitalUI>();
      playerVitalCircleScript = boy.GetComponent<PlayerMain>().circle.GetComponent<VitalCircle>();
      spellScript = boy.GetComponent<SpellManager>();
      passiveScript = boy.GetComponent<PassiveManager>();
    }

    if (cheatsOn == true)
    {
      // Opening the canvas sets timeScale to 0, which pauses anything driven by scaled time until
      // CheatCodes sets it back to 1.
      if (Input.GetKeyDown(KeyCode.Tab) && cheatCanvas.enabled == false)
      {
        cheatCanvas.enabled = true;
        Time.timeScale = 0;
      }
    }

    if (cheatsOn == true)
    {
      if (Input.GetKeyDown(KeyCode.Alpha0))
      {
        // Each vital change is followed by the same three UI refresh calls, so the bars and the
        // circle show the new values at once.
        playerVitalScript.curHP = playerVitalScript.maxHP;
        playerVitalScript.curMP = playerVitalScript.maxMP;
        playerVitalUIScript.UpdateVitals();
        playerVitalUIScript.StartCoroutine("UpdateVitals2");
        playerVitalCircleScript.UpdateVitalCircle();
      }

      if (Input.GetKeyDown(KeyCode.Keypad8))
      {
        // Keypad 8 and 2 raise or lower max HP by one, and Keypad 6 and 4 do the same for max MP;
        // current values are left as they are.
        playerVitalScript.maxHP = playerVitalScript.maxHP + 1;
        playerVitalUIScript.UpdateVitals();
        playerVitalUIScript.StartCoroutine("UpdateVitals2");
        playerVitalCircleScript.UpdateVitalCircle();
      }

      if (Input.GetKeyDown(KeyCode.Keypad6))
      {
        playerVitalScript.maxMP = playerVitalScript.maxMP + 1;
        playerVitalUIScript.UpdateVitals();
        playerVitalUIScript.StartCoroutine("UpdateVitals2");
        playerVitalCircleScript.UpdateVitalCircle();
      }

      if (Input.GetKeyDown(KeyCode.Keypad2))
      {
        playerVitalScript.maxHP = playerVitalScript.maxHP - 1;
        playerVitalUIScript.UpdateVitals();
        playerVitalUIScript.StartCoroutine("UpdateVitals2");
        playerVitalCircleScript.UpdateVitalCircle();
      }

      if (Input.GetKeyDown(KeyCode.Keypad4))
      {
        playerVitalScript.maxMP = playerVitalScript.maxMP - 1;
        playerVitalUIScript.UpdateVitals();
        playerVitalUIScript.StartCoroutine("UpdateVitals2");
        playerVitalCircleScript.UpdateVitalCircle();
      }

      // The boss reference is refreshed whenever a Boss-tagged object exists and is not cleared
      // when none does. Unity's null comparison then reports a destroyed boss as null.
      if (GameObject.FindGameObjectWithTag("Boss") != null)
      {
        bossVitalScript = GameObject.FindGameObjectWithTag("Boss").GetComponent<VitalManager>();
      }

      // This uses GetKey rather than GetKeyDown, so holding 9 pins the boss at 1 HP on every
      // frame.
      if (Input.GetKey(KeyCode.Alpha9) && bossVitalScript != null)
      {
        bossVitalScript.curHP = 1;
      }

      if (Input.GetKeyDown(KeyCode.RightArrow))
      {
        // Only the offset axis changes. For example, a player at x = 10 moves to x = 15 with y and
        // z copied unchanged; the starting value taken from this object's position is fully
        // overwritten.
        Vector3 oldPos = transform.position;
        oldPos.x = player.transform.position.x + 5f;
        oldPos.y = player.transform.position.y;
        oldPos.z = player.transform.position.z;
        player.transform.position = oldPos;

        // boy, the Player-tagged object found in Update, is moved by the same offset as the player
        // field.
        Vector3 oldPos2 = transform.position;
        oldPos2.x = boy.transform.position.x + 5f;
        oldPos2.y = boy.transform.position.y;
        oldPos2.z = boy.transform.position.z;
        boy.transform.position = oldPos2;
      }
      if (Input.GetKeyDown(KeyCode.LeftArrow))
      {
        Vector3 oldPos = transform.position;
        oldPos.x = player.transform.position.x - 5f;
        oldPos.y = player.transform.position.y;
        oldPos.z = player.transform.position.z;
        player.transform.position = oldPos;

        Vector3 oldPos2 = transform.position;
        oldPos2.x = boy.transform.position.x - 5f;
        oldPos2.y = boy.transform.position.y;
        oldPos2.z = boy.transform.position.z;
        boy.transform.position = oldPos2;
      }
      // The Up and Down arrows shift along z rather than y.
      if (Input.GetKeyDown(KeyCode.UpArrow))
      {
        Vector3 oldPos = transform.position;
        oldPos.x = player.transform.position.x;
        oldPos.y = player.transform.position.y;
        oldPos.z = player.transform.position.z + 5f;
        player.transform.position = oldPos;

        Vector3 oldPos2 = transform.position;
        oldPos2.x = boy.transform.position.x;
        oldPos2.y = boy.transform.position.y;
        oldPos2.z = boy.transform.position.z + 5f;
        boy.transform.position = oldPos2;
      }
      if (Input.GetKeyDown(KeyCode.DownArrow))
      {
        Vector3 oldPos = transform.position;
        oldPos.x = player.transform.position.x;
        oldPos.y = player.transform.position.y;
        oldPos.z = player.transform.position.z - 5f;
        player.transform.position = oldPos;

        Vector3 oldPos2 = transform.position;
        oldPos2.x = boy.transform.position.x;
        oldPos2.y = boy.transform.position.y;
        oldPos2.z = boy.transform.position.z - 5f;
        boy.transform.position = oldPos2;
      }
    }
  }

  /// <summary>
  /// Codes are checked one after another against the whole input. Unmatched text changes nothing,
  /// and the canvas is closed and time resumed whatever was typed.
  /// </summary>
  public void CheatCodes()
  {
    if (cheatInput.text == "cc")
    {
      // cc clears all spells and passives, then resets each icon-added flag listed here back to
      // false.
      spellScript.ClearSpells();
      spellScript.UpdateSpells();
      spellScript.detectTrapsIconAdded = false;
      spellScript.windWalkIconAdded = false;
      spellScript.ancientArmorIconAdded = false;
      spellScript.tribalTrapIconAdded = false;
      spellScript.soulShockIconAdded = false;

      passiveScript.ClearPassives();
      passiveScript.UpdatePassives();
      passiveScript.areaAttackIconAdded = false;
      passiveScript.detectSecretsIconAdded = false;
      passiveScript.detectTrapsIconAdded = false;
      passiveScript.ghostsx2IconAdded = false;
      passiveScript.guardsx2IconAdded = false;
      passiveScript.lightLeggedIconAdded = false;
      passiveScript.ratsx2IconAdded = false;
    }
    if (cheatInput.text == "aa")
    {
      // Each grant sets the ability flag, calls UpdateSpells and appends the name; entering the
      // same code twice calls Add twice.
      spellScript.hasAncientArmor = true;
      spellScript.UpdateSpells();
      spellScript.currentSpellNames.Add("AncientArmor");
    }
    if (cheatInput.text == "ss")
    {
      spellScript.hasSoulShock = true;
      spellScript.UpdateSpells();
      spellScript.currentSpellNames.Add("SoulShock");
    }
    if (cheatInput.text == "tt")
    {
      spellScript.hasTribalTrap = true;
      spellScript.UpdateSpells();
      spellScript.currentSpellNames.Add("TribalTrap");
    }
    if (cheatInput.text == "ww")
    {
      spellScript.hasWindWalk = true;
      spellScript.UpdateSpells();
      spellScript.currentSpellNames.Add("WindWalk");
    }
    if (cheatInput.text == "rr")
    {
      spellScript.hasRuneOfReflection = true;
      spellScript.UpdateSpells();
      spellScript.currentSpellNames.Add("RuneOfReflection");
    }
    if (cheatInput.text == "bb")
    {
      spellScript.hasBarbaricBlow = true;
      spellScript.UpdateSpells();
      spellScript.currentSpellNames.Add("BarbaricBlow");
    }
    if (cheatInput.text == "dt")
    {
      // Passive codes follow the same pattern through PassiveManager.
      passiveScript.hasDetectTraps = true;
      passiveScript.UpdatePassives();
      passiveScript.currentPassiveNames.Add("DetectTraps");
    }
    if (cheatInput.text == "ds")
    {
      passiveScript.hasDetectSecrets = true;
      passiveScript.UpdatePassives();
      passiveScript.currentPassiveNames.Add("DetectSecrets");
    }
    if (cheatInput.text == "ara")
    {
      passiveScript.hasAreaAttack = true;
      passiveScript.UpdatePassives();
      passiveScript.currentPassiveNames.Add("AreaAttack");
    }
    if (cheatInput.text == "ll")
    {
      passiveScript.hasLightLegged = true;
      passiveScript.UpdatePassives();
      passiveScript.currentPassiveNames.Add("LightLegged");
    }
    if (cheatInput.text == "k2")
    {
      passiveScript.hasGuardsx2 = true;
      passiveScript.UpdatePassives();
      passiveScript.currentPassiveNames.Add("Guardsx2");
    }
    if (cheatInput.text == "r2")
    {
      passiveScript.hasRatsx2 = true;
      passiveScript.UpdatePassives();
      passiveScript.currentPassiveNames.Add("Ratsx2");
    }
    if (cheatInput.text == "g2")
    {
      passiveScript.hasGhostsx2 = true;
      passiveScript.UpdatePassives();
      passiveScript.currentPassiveNames.Add("Ghostsx2");
    }
    // Closing the canvas and resuming time run after every code check, so a single entry always
    // ends the cheat pause.
    cheatCanvas.enabled = false;
    Time.timeScale = 1;
  }
}
