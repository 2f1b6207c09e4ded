/*
 * Runs the player's spell system: each frame it reads the six spell keys, checks mana and a shared
 * half-second cooldown, and casts by spawning effect prefabs, spending one mana point and
 * refreshing the vitals display. Update finds which slot of currentSpellNames holds each spell
 * name and pairs slot i with the Remapper key kcSpell(i+1). WindWalk, AncientArmor, BarbaricBlow
 * and RuneOfReflection cast on the key press. TribalTrap and SoulShock only arm on the key press;
 * a target marker and range circle then follow the mouse, and a click of useSpellKey casts when
 * the marker is in range. UpdateSpells builds spell bar icons from the has flags, ClearSpells
 * resets everything, and timed parts run as coroutines started by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class SpellManager : MonoBehaviour {

    /// <summary>
    /// Effect prefabs and live instances. currentAAEffect and currentRoREffect hold the spawned
    /// armor and rune instances so ClearSpells and the D variants can destroy them, and BBEffect
    /// holds the last spawned blow effect.
    /// </summary>
    public GameObject windWalkEffect;
    public GameObject tribalTrapEffect;
    public GameObject soulShockEffect;
    public GameObject barbaricBlowEffect;
    public GameObject barbaricBlowAttackEffect;
    public GameObject BBEffect;
    public GameObject barbaricBlowAttackEffect2;
    public GameObject aaEffect1;
    public GameObject aaEffectD;
    public GameObject currentAAEffect;
    public GameObject rorEffect;
    public GameObject rorEffectD;
    public GameObject currentRoREffect;

    /// <summary>
    /// Each has flag gates two things: casting in Update and icon creation in UpdateSpells.
    /// </summary>
    public bool hasWindWalk;
    /// <summary>
    /// True from the start of WindWalk until 5 seconds later. It blocks a recast, and while it is
    /// true Update stops forcing the player circle back on.
    /// </summary>
    public bool windWalking;
    public AudioClip wwSound;
    /// <summary>
    /// addedWWSource keeps WindWalk to one wind walk AudioSource at a time. wwSource is that
    /// component, destroyed when the coroutine ends.
    /// </summary>
    public bool addedWWSource;
    public AudioSource wwSource;

    public bool hasAncientArmor;
    /// <summary>
    /// Set by AncientArmor and cleared by AncientArmorD or ClearSpells. While it is true the armor
    /// cannot be cast again.
    /// </summary>
    public bool aaOn;

    public bool hasTribalTrap;
    public AudioClip ttSound;
    /// <summary>
    /// The added flags on the trap, shock and blow sounds work the same way: a sound coroutine does
    /// nothing while its own source still exists.
    /// </summary>
    public bool addedTTSource;
    public AudioSource ttSource;

    public bool hasSoulShock;
    public AudioClip ssSound;
    public bool addedSSSource;
    public AudioSource ssSource;

    public bool hasBarbaricBlow;
    public AudioClip bbSound;
    public bool addedBBSource;
    public AudioSource bbSource;
    /// <summary>
    /// Set by BarbaricBlow and reset by ClearSpells. While it is true another blow cannot be cast.
    /// </summary>
    public bool bbLoaded;

    public bool hasRuneOfReflection;
    /// <summary>
    /// Set by RuneOfReflection and cleared by RuneOfReflectionD or ClearSpells. It blocks recasting
    /// while true.
    /// </summary>
    public bool rorOn;

    /// <summary>
    /// WindWalk swaps all three renderers to shadowMaterial. When it ends, model gets
    /// normalMaterial back, and mask and sword get maskMaterial.
    /// </summary>
    public GameObject model;
    public GameObject mask;
    public GameObject sword;
    public Material normalMaterial;
    public Material maskMaterial;
    public Material shadowMaterial;

    /// <summary>
    /// Refreshed from the Enemy tag every frame. WindWalk walks this array, so it affects the
    /// enemies present on the frame of the cast.
    /// </summary>
    public GameObject[] allEnemies;
    public AudioSource[] allPlayerSources;

    PlayerMain playerMainScript;
    VitalManager playerVitalScript;
    VitalUI playerVitalUIScript;
    VitalCircle playerVitalCircleScript;
    Remapper remapperScript;

    public Canvas spellCanvas;
    public Image windWalkIcon;
    public Image ancientArmorIcon;
    public Image tribalTrapIcon;
    public Image soulShockIcon;
    public Image barbaricBlowIcon;
    public Image runeOfReflectionIcon;
    /// <summary>
    /// Icon prefabs in the order they were added. An icon's index here is its spell bar slot.
    /// </summary>
    public List<Image> currentSpellsIconList = new List<Image>();
    public GameObject[] allSpellIcons;

    int offset;
    int xOffset;    
    /// <summary>
    /// Anchored x positions for slots 0 to 5. There are six spells and each can be added once, so
    /// the index never passes 5.
    /// </summary>
    public int xOffset0;
    public int xOffset1;
    public int xOffset2;
    public int xOffset3;
    public int xOffset4;
    public int xOffset5;

    int windWalkNumber;
    public LayerMask movementMask;
    /// <summary>
    /// Cast positions for TribalTrap and SoulShock, copied from the target marker.
    /// </summary>
    Vector3 spellTarget;
    Vector3 spellTargetSS;
    Vector3 spellPointSS;
    /// <summary>
    /// True while a targeted spell is armed and the marker and range circle are shown.
    /// </summary>
    public bool spellReady;
    public GameObject spellTargetObject;
    public GameObject rangeCircle;
    public Image rangeCircleImage;
    public Image playerCircleImage;
    public Image spellTargetImage;
    /// <summary>
    /// One cooldown shared by every spell. Each cast sets it and SpellsOnCooldown clears it 0.5
    /// seconds later.
    /// </summary>
    public bool spellsOnCooldown;
    public bool spellTargetInRange;
    /// <summary>
    /// Compared with a squared distance, so 140 gives a radius of about 11.8 units and 97 about
    /// 9.8.
    /// </summary>
    public int spellRange;
    /// <summary>
    /// Holds "NoSpell", "TribalTrap" or "SoulShock". A click casts only if this matches the spell.
    /// </summary>
    public string readiedSpell;

    SoundManager soundManagerScript;
    PauseMenu pauseMenuScript;
    public bool detectTrapsIconAdded;
    /// <summary>
    /// Each flag stops UpdateSpells from adding that spell's icon twice. ClearSpells and
    /// ClearSpellIcons reset them.
    /// </summary>
    public bool windWalkIconAdded;
    public bool ancientArmorIconAdded;
    public bool tribalTrapIconAdded;
    public bool soulShockIconAdded;
    public bool barbaricBlowIconAdded;
    public bool runeOfReflectionIconAdded;

    /// <summary>
    /// ClearSpells refills this with the six spell names in a fixed order.
    /// </summary>
    public List<string> spellPool = new List<string>();
    /// <summary>
    /// Slot i of this list is cast with key kcSpell(i+1). An empty list means no spell key does
    /// anything.
    /// </summary>
    public List<string> currentSpellNames = new List<string>();

    /// <summary>
    /// Resolves its collaborators. It expects scene objects named xSoundManager, PauseMenuCanvas
    /// and BindCanvas, because GetComponent is called straight on each Find result.
    /// </summary>
    void Start() {
        ttSound = (AudioClip)Resources.Load("sounds/Staffswing1_SOUND", typeof(AudioClip));
        ssSound = (AudioClip)Resources.Load("sounds/Spell_Ancient_Armor_Hit1_SOUND", typeof(AudioClip));
        bbSound = (AudioClip)Resources.Load("sounds/BarbaricCast", typeof(AudioClip));
        soundManagerScript = GameObject.Find("xSoundManager").GetComponent<SoundManager>();
        pauseMenuScript = GameObject.Find("PauseMenuCanvas").GetComponent<PauseMenu>();
        playerMainScript = GetComponent<PlayerMain>();
        playerVitalScript = GetComponent<VitalManager>();
        playerVitalUIScript = playerVitalScript.vitalCanvas.GetComponent<VitalUI>();
        playerVitalCircleScript = GetComponent<PlayerMain>().circle.GetComponent<VitalCircle>();
        remapperScript = GameObject.Find("BindCanvas").GetComponent<Remapper>();
        // Builds icons for any spells already flagged before play starts.
        UpdateSpells();
        readiedSpell = "NoSpell";
        // The range circle stays hidden until a targeted spell is armed.
        rangeCircle.SetActive(false);
    }

    /// <summary>
    /// Runs the per-frame spell input. Casting sections run in a fixed order: WindWalk,
    /// AncientArmor, TribalTrap, SoulShock, BarbaricBlow, RuneOfReflection, then the marker logic.
    /// Each cast sets spellsOnCooldown at once, so later sections in the same frame see the
    /// cooldown and do nothing.
    /// </summary>
    void Update() {
        allEnemies = GameObject.FindGameObjectsWithTag("Enemy");
        // Puts the player circle back on every frame unless wind walking. WindWalk sets
        // windWalking before it hides the circle, so the circle stays hidden for the effect.
        if(!windWalking) {
            playerMainScript.circle.SetActive(true);
        }
        // Input is ignored while the pause menu reports paused or time is frozen.
        if (!pauseMenuScript.gamePaused && Time.timeScale != 0) {
            // Each of the six checks tests the slot's name and its key. Example: with
            // currentSpellNames = ["AncientArmor", "WindWalk"], kcSpell2 casts WindWalk. The Count
            // test keeps a short list from throwing.
            if (currentSpellNames.Count > 0 && currentSpellNames[0] == "WindWalk") {
                // curMP > 0 is enough because every cast costs exactly one point.
                if (Input.GetKeyDown(remapperScript.kcSpell1) && hasWindWalk && !windWalking && playerVitalScript.curMP > 0 && !spellsOnCooldown) {
                    StartCoroutine("WindWalk");
                    spellsOnCooldown = true;
                    StartCoroutine("SpellsOnCooldown");
                }
            }
            if (currentSpellNames.Count > 1 && currentSpellNames[1] == "WindWalk") {
                if (Input.GetKeyDown(remapperScript.kcSpell2) && hasWindWalk && !windWalking && playerVitalScript.curMP > 0 && !spellsOnCooldown) {
                    StartCoroutine("WindWalk");
                    spellsOnCooldown = true;
                    StartCoroutine("SpellsOnCooldown");
                }
            }
            if (currentSpellNames.Count > 2 && currentSpellNames[2] == "WindWalk") {
                if (Input.GetKeyDown(remapperScript.kcSpell3) && hasWindWalk && !windWalking && playerVitalScript.curMP > 0 && !spellsOnCooldown) {
                    StartCoroutine("WindWalk");
                    spellsOnCooldown = true;
                    StartCoroutine("SpellsOnCooldown");
                }
            }
            if (currentSpellNames.Count > 3 && currentSpellNames[3] == "WindWalk") {
                if (Input.GetKeyDown(remapperScript.kcSpell4) && hasWindWalk && !windWalking && playerVitalScript.curMP > 0 && !spellsOnCooldown) {
                    StartCoroutine("WindWalk");
                    spellsOnCooldown = true;
                    StartCoroutine("SpellsOnCooldown");
                }
            }
            if (currentSpellNames.Count > 4 && currentSpellNames[4] == "WindWalk") {
                if (Input.GetKeyDown(remapperScript.kcSpell5) && hasWindWalk && !windWalking && playerVitalScript.curMP > 0 && !spellsOnCooldown) {
                    StartCoroutine("WindWalk");
                    spellsOnCooldown = true;
                    StartCoroutine("SpellsOnCooldown");
                }
            }
            if (currentSpellNames.Count > 5 && currentSpellNames[5] == "WindWalk") {
                if (Input.GetKeyDown(remapperScript.kcSpell6) && hasWindWalk && !windWalking && playerVitalScript.curMP > 0 && !spellsOnCooldown) {
                    StartCoroutine("WindWalk");
                    spellsOnCooldown = true;
                    StartCoroutine("SpellsOnCooldown");
                }
            }

            // !aaOn stops a second armor while one is active.
            if (currentSpellNames.Count > 0 && currentSpellNames[0] == "AncientArmor") {
                if (Input.GetKeyDown(remapperScript.kcSpell1) && hasAncientArmor && !aaOn && playerVitalScript.curMP > 0 && !spellsOnCooldown) {
                    AncientArmor();
                    spellsOnCooldown = true;
                    StartCoroutine("SpellsOnCooldown");
                }
            }
            if (currentSpellNames.Count > 1 && currentSpellNames[1] == "AncientArmor") {
                if (Input.GetKeyDown(remapperScript.kcSpell2) && hasAncientArmor && !aaOn && playerVitalScript.curMP > 0 && !spellsOnCooldown) {
                    AncientArmor();
                    spellsOnCooldown = true;
                    StartCoroutine("SpellsOnCooldown");
                }
            }
            if (currentSpellNames.Count > 2 && currentSpellNames[2] == "AncientArmor") {
                if (Input.GetKeyDown(remapperScript.kcSpell3) && hasAncientArmor && !aaOn && playerVitalScript.curMP > 0 && !spellsOnCooldown) {
                    AncientArmor();
                    spellsOnCooldown = true;
                    StartCoroutine("SpellsOnCooldown");
                }
            }
            if (currentSpellNames.Count > 3 && currentSpellNames[3] == "AncientArmor") {
                if (Input.GetKeyDown(remapperScript.kcSpell4) && hasAncientArmor && !aaOn && playerVitalScript.curMP > 0 && !spellsOnCooldown) {
                    AncientArmor();
                    spellsOnCooldown = true;
                    StartCoroutine("SpellsOnCooldown");
                }
            }
            if (currentSpellNames.Count > 4 && currentSpellNames[4] == "AncientArmor") {
                if (Input.GetKeyDown(remapperScript.kcSpell5) && hasAncientArmor && !aaOn && playerVitalScript.curMP > 0 && !spellsOnCooldown) {
                    AncientArmor();
                    spellsOnCooldown = true;
                    StartCoroutine("SpellsOnCooldown");
                }
            }
            if (currentSpellNames.Count > 5 && currentSpellNames[5] == "AncientArmor") {
                if (Input.GetKeyDown(remapperScript.kcSpell6) && hasAncientArmor && !aaOn && playerVitalScript.curMP > 0 && !spellsOnCooldown) {
                    AncientArmor();
                    spellsOnCooldown = true;
                    StartCoroutine("SpellsOnCooldown");
                }
            }

            // Arming needs mana and no cooldown. The raycast only checks that the mouse is over
            // ground in movementMask. The marker is moved later in this same Update, so
            // spellTarget gets the marker's position from the previous frame.
            if (hasTribalTrap && playerVitalScript.curMP > 0 && !spellsOnCooldown) {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 100f, movementMask)) {
                    spellTarget = spellTargetObject.transform.position;
                }
                // The key only arms the trap. It also takes over from an armed SoulShock, since
                // readiedSpell is overwritten.
                if (currentSpellNames.Count > 0 && currentSpellNames[0] == "TribalTrap") {
                    if (Input.GetKeyDown(remapperScript.kcSpell1)) {
                        spellReady = true;
                        readiedSpell = "TribalTrap";
                    }
                }
                if (currentSpellNames.Count > 1 && currentSpellNames[1] == "TribalTrap") {
                    if (Input.GetKeyDown(remapperScript.kcSpell2)) {
                        spellReady = true;
                        readiedSpell = "TribalTrap";
                    }
                }
                if (currentSpellNames.Count > 2 && currentSpellNames[2] == "TribalTrap") {
                    if (Input.GetKeyDown(remapperScript.kcSpell3)) {
                        spellReady = true;
                        readiedSpell = "TribalTrap";
                    }
                }
                if (currentSpellNames.Count > 3 && currentSpellNames[3] == "TribalTrap") {
                    if (Input.GetKeyDown(remapperScript.kcSpell4)) {
                        spellReady = true;
                        readiedSpell = "TribalTrap";
                    }
                }
                if (currentSpellNames.Count > 4 && currentSpellNames[4] == "TribalTrap") {
                    if (Input.GetKeyDown(remapperScript.kcSpell5)) {
                        spellReady = true;
                        readiedSpell = "TribalTrap";
                    }
                }
                if (currentSpellNames.Count > 5 && currentSpellNames[5] == "TribalTrap") {
                    if (Input.GetKeyDown(remapperScript.kcSpell6)) {
                        spellReady = true;
                        readiedSpell = "TribalTrap";
                    }
                }
                // spellTargetInRange is also set later in Update, so the click is judged by the
                // previous frame's range check. The readiedSpell test keeps a click meant for
                // SoulShock from casting the trap.
                if (Input.GetMouseButtonDown(remapperScript.useSpellKey) && spellReady && spellTargetInRange && readiedSpell == "TribalTrap") {
                    // Only the trap object is spawned here. The TribalTrap coroutine below plays
                    // only its sound.
                    Instantiate(tribalTrapEffect, spellTarget, Quaternion.identity);
                    playerVitalScript.curMP--;
                    playerVitalUIScript.UpdateVitals();
                    // UpdateVitals runs at once and the UpdateVitals2 coroutine is started on the
                    // VitalUI component itself.
                    playerVitalUIScript.StartCoroutine("UpdateVitals2");
                    playerVitalCircleScript.UpdateVitalCircle();
                    StartCoroutine("TribalTrap");
                    // Disarms the trap. The !spellReady block at the end of this Update then hides
                    // the marker and circle on the same frame.
                    spellReady = false;
                    spellsOnCooldown = true;
                    StartCoroutine("SpellsOnCooldown");
                }
            }

            // Same flow as TribalTrap, but with its own target field spellTargetSS and the
            // readiedSpell value "SoulShock".
            if (hasSoulShock && playerVitalScript.curMP > 0 && !spellsOnCooldown) {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 100f, movementMask)) {
                    spellTargetSS = spellTargetObject.transform.position;
                }

                if (currentSpellNames.Count > 0 && currentSpellNames[0] == "SoulShock") {
                    if (Input.GetKeyDown(remapperScript.kcSpell1)) {
                        spellReady = true;
                        readiedSpell = "SoulShock";
                    }
                }
                if (currentSpellNames.Count > 1 && currentSpellNames[1] == "SoulShock") {
                    if (Input.GetKeyDown(remapperScript.kcSpell2)) {
                        spellReady = true;
                        readiedSpell = "SoulShock";
                    }
                }
                if (currentSpellNames.Count > 2 && currentSpellNames[2] == "SoulShock") {
                    if (Input.GetKeyDown(remapperScript.kcSpell3)) {
                        spellReady = true;
                        readiedSpell = "SoulShock";
                    }
                }
                if (currentSpellNames.Count > 3 && currentSpellNames[3] == "SoulShock") {
                    if (Input.GetKeyDown(remapperScript.kcSpell4)) {
                        spellReady = true;
                        readiedSpell = "SoulShock";
                    }
                }
                if (currentSpellNames.Count > 4 && currentSpellNames[4] == "SoulShock") {
                    if (Input.GetKeyDown(remapperScript.kcSpell5)) {
                        spellReady = true;
                        readiedSpell = "SoulShock";
                    }
                }
                if (currentSpellNames.Count > 5 && currentSpellNames[5] == "SoulShock") {
                    if (Input.GetKeyDown(remapperScript.kcSpell6)) {
                        spellReady = true;
                        readiedSpell = "SoulShock";
                    }
                }
                if (Input.GetMouseButtonDown(remapperScript.useSpellKey) && spellReady && spellTargetInRange && readiedSpell == "SoulShock") {
                    Instantiate(soulShockEffect, spellTargetSS, Quaternion.identity);
                    playerVitalScript.curMP--;
                    playerVitalUIScript.UpdateVitals();
                    playerVitalUIScript.StartCoroutine("UpdateVitals2");
                    playerVitalCircleScript.UpdateVitalCircle();
                    StartCoroutine("SoulShock");
                    spellReady = false;
                    spellsOnCooldown = true;
                    StartCoroutine("SpellsOnCooldown");
                }
            }

            // !bbLoaded stops a second blow from being loaded while one is pending.
            if (currentSpellNames.Count > 0 && currentSpellNames[0] == "BarbaricBlow") {
                if (Input.GetKeyDown(remapperScript.kcSpell1) && hasBarbaricBlow && !bbLoaded && playerVitalScript.curMP > 0 && !spellsOnCooldown) {
                    BarbaricBlow();
                    spellsOnCooldown = true;
                    StartCoroutine("SpellsOnCooldown");
                }
            }
            if (currentSpellNames.Count > 1 && currentSpellNames[1] == "BarbaricBlow") {
                if (Input.GetKeyDown(remapperScript.kcSpell2) && hasBarbaricBlow && !bbLoaded && playerVitalScript.curMP > 0 && !spellsOnCooldown) {
                    BarbaricBlow();
                    spellsOnCooldown = true;
                    StartCoroutine("SpellsOnCooldown");
                }
            }
            if (currentSpellNames.Count > 2 && currentSpellNames[2] == "BarbaricBlow") {
                if (Input.GetKeyDown(remapperScript.kcSpell3) && hasBarbaricBlow && !bbLoaded && playerVitalScript.curMP > 0 && !spellsOnCooldown) {
                    BarbaricBlow();
                    spellsOnCooldown = true;
                    StartCoroutine("SpellsOnCooldown");
                }
            }
            if (currentSpellNames.Count > 3 && currentSpellNames[3] == "BarbaricBlow") {
                if (Input.GetKeyDown(remapperScript.kcSpell4) && hasBarbaricBlow && !bbLoaded && playerVitalScript.curMP > 0 && !spellsOnCooldown) {
                    BarbaricBlow();
                    spellsOnCooldown = true;
                    StartCoroutine("SpellsOnCooldown");
                }
            }
            if (currentSpellNames.Count > 4 && currentSpellNames[4] == "BarbaricBlow") {
                if (Input.GetKeyDown(remapperScript.kcSpell5) && hasBarbaricBlow && !bbLoaded && playerVitalScript.curMP > 0 && !spellsOnCooldown) {
                    BarbaricBlow();
                    spellsOnCooldown = true;
                    StartCoroutine("SpellsOnCooldown");
                }
            }
            if (currentSpellNames.Count > 5 && currentSpellNames[5] == "BarbaricBlow") {
                if (Input.GetKeyDown(remapperScript.kcSpell6) && hasBarbaricBlow && !bbLoaded && playerVitalScript.curMP > 0 && !spellsOnCooldown) {
                    BarbaricBlow();
                    spellsOnCooldown = true;
                    StartCoroutine("SpellsOnCooldown");
                }
            }

            // !rorOn stops a second rune while one is active.
            if (currentSpellNames.Count > 0 && currentSpellNames[0] == "RuneOfReflection") {
                if (Input.GetKeyDown(remapperScript.kcSpell1) && hasRuneOfReflection && !rorOn && playerVitalScript.curMP > 0 && !spellsOnCooldown) {
                    RuneOfReflection();
                    spellsOnCooldown = true;
                    StartCoroutine("SpellsOnCooldown");
                }
            }
            if (currentSpellNames.Count > 1 && currentSpellNames[1] == "RuneOfReflection") {
                if (Input.GetKeyDown(remapperScript.kcSpell2) && hasRuneOfReflection && !rorOn && playerVitalScript.curMP > 0 && !spellsOnCooldown) {
                    RuneOfReflection();
                    spellsOnCooldown = true;
                    StartCoroutine("SpellsOnCooldown");
                }
            }
            if (currentSpellNames.Count > 2 && currentSpellNames[2] == "RuneOfReflection") {
                if (Input.GetKeyDown(remapperScript.kcSpell3) && hasRuneOfReflection && !rorOn && playerVitalScript.curMP > 0 && !spellsOnCooldown) {
                    RuneOfReflection();
                    spellsOnCooldown = true;
                    StartCoroutine("SpellsOnCooldown");
                }
            }
            if (currentSpellNames.Count > 3 && currentSpellNames[3] == "RuneOfReflection") {
                if (Input.GetKeyDown(remapperScript.kcSpell4) && hasRuneOfReflection && !rorOn && playerVitalScript.curMP > 0 && !spellsOnCooldown) {
                    RuneOfReflection();
                    spellsOnCooldown = true;
                    StartCoroutine("SpellsOnCooldown");
                }
            }
            if (currentSpellNames.Count > 4 && currentSpellNames[4] == "RuneOfReflection") {
                if (Input.GetKeyDown(remapperScript.kcSpell5) && hasRuneOfReflection && !rorOn && playerVitalScript.curMP > 0 && !spellsOnCooldown) {
                    RuneOfReflection();
                    spellsOnCooldown = true;
                    StartCoroutine("SpellsOnCooldown");
                }
            }
            if (currentSpellNames.Count > 5 && currentSpellNames[5] == "RuneOfReflection") {
                if (Input.GetKeyDown(remapperScript.kcSpell6) && hasRuneOfReflection && !rorOn && playerVitalScript.curMP > 0 && !spellsOnCooldown) {
                    RuneOfReflection();
                    spellsOnCooldown = true;
                    StartCoroutine("SpellsOnCooldown");
                }
            }

            // Marker logic for an armed spell: colour by spell, follow the mouse, cancel on the
            // movement click, then set range and visibility.
            if (spellReady) {
                spellTargetObject.SetActive(true);
                rangeCircle.SetActive(true);
                if (readiedSpell == "TribalTrap") {
                    rangeCircleImage.color = new Color32(84, 127, 215, 255);
                    spellTargetImage.color = new Color32(84, 127, 215, 255);
                }
                if (readiedSpell == "SoulShock") {
                    rangeCircleImage.color = new Color32(235, 51, 155, 255);
                    spellTargetImage.color = new Color32(235, 51, 155, 255);
                }

                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 100f, movementMask)) {
                    // Starts from the player's position, but x, y and z are all overwritten. This
                    // puts the marker at the ground hit, just above the y = 0 plane.
                    Vector3 temp = transform.position;
                    temp.x = hit.point.x;
                    temp.y = 0.005f;
                    temp.z = hit.point.z;
                    spellTargetObject.transform.position = temp;
                }
                // A movement click disarms. readiedSpell becomes "NoSpell", so neither colour nor
                // range branch runs after this.
                if (Input.GetMouseButtonDown(remapperScript.movementKey)) {
                    spellReady = false;
                    readiedSpell = "NoSpell";
                }

                // Squared distance from the player circle image to the marker, compared with
                // spellRange without a square root. Example: a marker 10 units away gives 100.
                // That is in range for TribalTrap (100 <= 140) but out of range for SoulShock (100
                // > 97).
                float distance = (playerCircleImage.transform.position - spellTargetObject.transform.position).sqrMagnitude;
                if (readiedSpell == "TribalTrap") {
                    spellRange = 140;
                    // sizeDelta sets only the drawn size of the range circle. The actual limit is
                    // spellRange.
                    rangeCircleImage.rectTransform.sizeDelta = new Vector2((24), (24));
                }
                if (readiedSpell == "SoulShock") {
                    spellRange = 97;
                    rangeCircleImage.rectTransform.sizeDelta = new Vector2((20), (20));
                }
                // Out of range hides the marker and blocks casting. The next frame's raycast still
                // moves it, so it reappears once back in range.
                if (distance > spellRange) {
                    spellTargetObject.SetActive(false);
                    spellTargetInRange = false;
                } else {
                    spellTargetObject.SetActive(true);
                    spellTargetInRange = true;
                }
            }
            // When nothing is armed, the marker and circle stay hidden. This also covers a cancel
            // or cast earlier in the frame.
            if (!spellReady) {
                spellTargetObject.SetActive(false);
                rangeCircle.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Dims every SpellIcon-tagged image to alpha 75 for 0.5 seconds, then restores full alpha and
    /// clears the shared cooldown. It searches again after the wait, so it works on the icons that
    /// exist at that time.
    /// </summary>
    public IEnumerator SpellsOnCooldown() {
        allSpellIcons = GameObject.FindGameObjectsWithTag("SpellIcon");
        foreach (GameObject icon in allSpellIcons) {
            icon.GetComponent<UnityEngine.UI.Image>().color = new Color32(255, 255, 255, 75);
        }
        yield return new WaitForSeconds(0.5f);
        allSpellIcons = GameObject.FindGameObjectsWithTag("SpellIcon");
        foreach (GameObject icon in allSpellIcons) {
            icon.GetComponent<UnityEngine.UI.Image>().color = new Color32(255, 255, 255, 255);
        }
        spellsOnCooldown = false;
    }

    /// <summary>
    /// Takes away every spell and resets all cast state. Live armor and rune effects are destroyed
    /// and the blow attack effect is turned off.
    /// </summary>
    public void ClearSpells() {
        hasWindWalk = false;
        windWalking = false;

        hasAncientArmor = false;
        aaOn = false;

        hasTribalTrap = false;

        hasSoulShock = false;

        hasBarbaricBlow = false;
        bbLoaded = false;
        barbaricBlowAttackEffect.SetActive(false);

        hasRuneOfReflection = false;
        rorOn = false;

        addedSSSource = false;
        addedTTSource = false;
        ssSource = null;
        ttSource = null;
        spellsOnCooldown = false;

        Destroy(currentAAEffect);
        Destroy(currentRoREffect);

        // wwSource is dropped first. The wind walk source is then found by matching its clip to
        // wwSound.
        wwSource = null;
        allPlayerSources = GetComponents<AudioSource>();
        foreach (AudioSource source in allPlayerSources) {
            if (source.clip == wwSound) {
                Destroy(source);
            }
        }
        addedWWSource = false;

        // The icon list is cleared along with the tagged icon instances, so a later UpdateSpells
        // starts again from slot 0.
        currentSpellsIconList.Clear();
        
        allSpellIcons = GameObject.FindGameObjectsWithTag("SpellIcon");
        foreach(GameObject icon in allSpellIcons) {
            Destroy(icon);
        }

        // Refilled in a fixed order after clearing, so repeated calls leave exactly six names.
        spellPool.Clear();
        spellPool.Add("WindWalk");
        spellPool.Add("AncientArmor");
        spellPool.Add("TribalTrap");
        spellPool.Add("SoulShock");
        spellPool.Add("BarbaricBlow");
        spellPool.Add("RuneOfReflection");
        currentSpellNames.Clear();

        windWalkIconAdded = false;
        ancientArmorIconAdded = false;
        tribalTrapIconAdded = false;
        soulShockIconAdded = false;
        barbaricBlowIconAdded = false;
        runeOfReflectionIconAdded = false;
    }

    /// <summary>
    /// Removes only the icons and their added flags. The has flags stay, so the next UpdateSpells
    /// rebuilds an icon for every owned spell in the order of its checks.
    /// </summary>
    public void ClearSpellIcons() {
        currentSpellsIconList.Clear();

        allSpellIcons = GameObject.FindGameObjectsWithTag("SpellIcon");
        foreach (GameObject icon in allSpellIcons) {
            Destroy(icon);
        }

        windWalkIconAdded = false;
        ancientArmorIconAdded = false;
        tribalTrapIconAdded = false;
        soulShockIconAdded = false;
        barbaricBlowIconAdded = false;
        runeOfReflectionIconAdded = false;
    }

    /// <summary>
    /// For each owned spell that has no icon yet, appends its prefab and spawns a copy at that
    /// slot's position. When several flags are set in one call, the order of the checks below
    /// decides the slots. Example: WindWalk and TribalTrap set at start take slots 0 and 1, so they
    /// go to xOffset0 and xOffset1.
    /// </summary>
    public void UpdateSpells() {
        if (hasWindWalk && !windWalkIconAdded) {
            currentSpellsIconList.Add(windWalkIcon);
            windWalkIconAdded = true;
            // Finds the icon's slot by matching prefab names in the list. Each name is present at
            // most once, so only one copy is spawned.
            for (int i = 0; i < currentSpellsIconList.Count; i++) {
                if (currentSpellsIconList[i].name == windWalkIcon.name) {
                    if (i == 0) {
                        xOffset = xOffset0;
                    }
                    if (i == 1) {
                        xOffset = xOffset1;
                    }
                    if (i == 2) {
                        xOffset = xOffset2;
                    }
                    if (i == 3) {
                        xOffset = xOffset3;
                    }
                    if (i == 4) {
                        xOffset = xOffset4;
                    }
                    if (i == 5) {
                        xOffset = xOffset5;
                    }
                    // The copy keeps its local layout because SetParent is called with false. Only
                    // x (from xOffset) and y = -40 go into anchoredPosition.
                    Image icon = Instantiate(currentSpellsIconList[i]) as Image;
                    icon.transform.SetParent(spellCanvas.transform, false);
                    RectTransform iconTransform = icon.GetComponent<RectTransform>();
                    Vector3 offset = transform.position;
                    offset.x = xOffset;
                    offset.y = -40;
                    iconTransform.anchoredPosition = offset;
                }
            }
        }
        if (hasAncientArmor && !ancientArmorIconAdded) {
            currentSpellsIconList.Add(ancientArmorIcon);
            ancientArmorIconAdded = true;
            for (int i = 0; i < currentSpellsIconList.Count; i++) {
                if (currentSpellsIconList[i].name == ancientArmorIcon.name) {
                    if (i == 0) {
                        xOffset = xOffset0;
                    }
                    if (i == 1) {
                        xOffset = xOffset1;
                    }
                    if (i == 2) {
                        xOffset = xOffset2;
                    }
                    if (i == 3) {
                        xOffset = xOffset3;
                    }
                    if (i == 4) {
                        xOffset = xOffset4;
                    }
                    if (i == 5) {
                        xOffset = xOffset5;
                    }
                    Image icon = Instantiate(currentSpellsIconList[i]) as Image;
                    icon.transform.SetParent(spellCanvas.transform, false);
                    RectTransform iconTransform = icon.GetComponent<RectTransform>();
                    Vector3 offset = transform.position;
                    offset.x = xOffset;
                    offset.y = -40;
                    iconTransform.anchoredPosition = offset;
                }
            }
        }
        if (hasTribalTrap && !tribalTrapIconAdded) {
            currentSpellsIconList.Add(tribalTrapIcon);
            tribalTrapIconAdded = true;
            for (int i = 0; i < currentSpellsIconList.Count; i++) {
                if (currentSpellsIconList[i].name == tribalTrapIcon.name) {
                    if (i == 0) {
                        xOffset = xOffset0;
                    }
                    if (i == 1) {
                        xOffset = xOffset1;
                    }
                    if (i == 2) {
                        xOffset = xOffset2;
                    }
                    if (i == 3) {
                        xOffset = xOffset3;
                    }
                    if (i == 4) {
                        xOffset = xOffset4;
                    }
                    if (i == 5) {
                        xOffset = xOffset5;
                    }
                    Image icon = Instantiate(currentSpellsIconList[i]) as Image;
                    icon.transform.SetParent(spellCanvas.transform, false);
                    RectTransform iconTransform = icon.GetComponent<RectTransform>();
                    Vector3 offset = transform.position;
                    offset.x = xOffset;
                    offset.y = -40;
                    iconTransform.anchoredPosition = offset;
                }
            }
        }
        if (hasSoulShock && !soulShockIconAdded) {
            currentSpellsIconList.Add(soulShockIcon);
            soulShockIconAdded = true;
            for (int i = 0; i < currentSpellsIconList.Count; i++) {
                if (currentSpellsIconList[i].name == soulShockIcon.name) {
                    if (i == 0) {
                        xOffset = xOffset0;
                    }
                    if (i == 1) {
                        xOffset = xOffset1;
                    }
                    if (i == 2) {
                        xOffset = xOffset2;
                    }
                    if (i == 3) {
                        xOffset = xOffset3;
                    }
                    if (i == 4) {
                        xOffset = xOffset4;
                    }
                    if (i == 5) {
                        xOffset = xOffset5;
                    }
                    Image icon = Instantiate(currentSpellsIconList[i]) as Image;
                    icon.transform.SetParent(spellCanvas.transform, false);
                    RectTransform iconTransform = icon.GetComponent<RectTransform>();
                    Vector3 offset = transform.position;
                    offset.x = xOffset;
                    offset.y = -40;
                    iconTransform.anchoredPosition = offset;
                }
            }
        }
        if (hasBarbaricBlow && !barbaricBlowIconAdded) {
            currentSpellsIconList.Add(barbaricBlowIcon);
            barbaricBlowIconAdded = true;
            for (int i = 0; i < currentSpellsIconList.Count; i++) {
                if (currentSpellsIconList[i].name == barbaricBlowIcon.name) {
                    if (i == 0) {
                        xOffset = xOffset0;
                    }
                    if (i == 1) {
                        xOffset = xOffset1;
                    }
                    if (i == 2) {
                        xOffset = xOffset2;
                    }
                    if (i == 3) {
                        xOffset = xOffset3;
                    }
                    if (i == 4) {
                        xOffset = xOffset4;
                    }
                    if (i == 5) {
                        xOffset = xOffset5;
                    }
                    Image icon = Instantiate(currentSpellsIconList[i]) as Image;
                    icon.transform.SetParent(spellCanvas.transform, false);
                    RectTransform iconTransform = icon.GetComponent<RectTransform>();
                    Vector3 offset = transform.position;
                    offset.x = xOffset;
                    offset.y = -40;
                    iconTransform.anchoredPosition = offset;
                }
            }
        }
        if (hasRuneOfReflection && !runeOfReflectionIconAdded) {
            currentSpellsIconList.Add(runeOfReflectionIcon);
            runeOfReflectionIconAdded = true;
            for (int i = 0; i < currentSpellsIconList.Count; i++) {
                if (currentSpellsIconList[i].name == runeOfReflectionIcon.name) {
                    if (i == 0) {
                        xOffset = xOffset0;
                    }
                    if (i == 1) {
                        xOffset = xOffset1;
                    }
                    if (i == 2) {
                        xOffset = xOffset2;
                    }
                    if (i == 3) {
                        xOffset = xOffset3;
                    }
                    if (i == 4) {
                        xOffset = xOffset4;
                    }
                    if (i == 5) {
                        xOffset = xOffset5;
                    }
                    Image icon = Instantiate(currentSpellsIconList[i]) as Image;
                    icon.transform.SetParent(spellCanvas.transform, false);
                    RectTransform iconTransform = icon.GetComponent<RectTransform>();
                    Vector3 offset = transform.position;
                    offset.x = xOffset;
                    offset.y = -40;
                    iconTransform.anchoredPosition = offset;
                }
            }
        }
    }

    /// <summary>
    /// Spends one mana and makes every current enemy lose track of the player by clearing three
    /// EnemyMain flags. Each Enemy-tagged object must carry EnemyMain. The player then gets shadow
    /// materials and loses the circle for 4.85 seconds. windWalking stays true for another 0.15
    /// seconds after the look is restored, which blocks a recast for the full 5 seconds.
    /// </summary>
    IEnumerator WindWalk() {
        Vector3 temp = transform.position;
        temp.x = transform.position.x;
        temp.y = 1;
        temp.z = transform.position.z;
        Instantiate(windWalkEffect, temp, Quaternion.identity);
        playerVitalScript.curMP--;
        playerVitalUIScript.UpdateVitals();
        playerVitalUIScript.StartCoroutine("UpdateVitals2");
        playerVitalCircleScript.UpdateVitalCircle();

        foreach (GameObject enemy in allEnemies) {
            enemy.GetComponent<EnemyMain>().playerNoticed = false;
            enemy.GetComponent<EnemyMain>().playerInSight = false;
            enemy.GetComponent<EnemyMain>().playerInRange = false;
        }
        // The flag keeps overlapping calls from stacking wind walk sources. The source is
        // destroyed and the flag reset at the end of this coroutine or by ClearSpells.
        if (!addedWWSource) {
            addedWWSource = true;
            AudioSource newWWSource = gameObject.AddComponent<AudioSource>();
            newWWSource.clip = wwSound;
            soundManagerScript.ChangeVolume();
            newWWSource.Play();
            wwSource = newWWSource;
        }

        // Must be set before the circle is hidden. Otherwise Update would turn the circle back on
        // the next frame.
        windWalking = true;

        model.renderer.material = shadowMaterial;
        mask.renderer.material = shadowMaterial;
        sword.renderer.material = shadowMaterial;
        playerMainScript.circle.SetActive(false);
        playerMainScript.magicCircle.enabled = false;
        yield return new WaitForSeconds(4.85f);
        playerMainScript.circle.SetActive(true);
        playerMainScript.magicCircle.enabled = true;
        model.renderer.material = normalMaterial;
        mask.renderer.material = maskMaterial;
        sword.renderer.material = maskMaterial;
        yield return new WaitForSeconds(0.15f);
        windWalking = false;
        addedWWSource = false;
        // Removes the AudioSource component itself, not just its clip.
        Destroy(wwSource);
    }

    /// <summary>
    /// Loads the blow: sets bbLoaded, spawns the effect at the player, spends one mana and starts
    /// its sound. Only the vital circle is refreshed here, not VitalUI. The inner check repeats
    /// Update's, so a direct call cannot load twice.
    /// </summary>
    public void BarbaricBlow() {
        if (!bbLoaded) {
            bbLoaded = true;
            BBEffect = Instantiate(barbaricBlowEffect, transform.position, Quaternion.identity) as GameObject;
            playerVitalScript.curMP--;
            playerVitalCircleScript.UpdateVitalCircle();
            StartCoroutine("BBAudio");
        }
    }

    /// <summary>
    /// Adds a source, plays bbSound, waits the clip's length, then removes the source. A call while
    /// the sound is still playing does nothing, because the flag is still set.
    /// </summary>
    IEnumerator BBAudio() {
        if (!addedBBSource) {
            addedBBSource = true;
            AudioSource newBBSource = gameObject.AddComponent<AudioSource>();
            newBBSource.clip = bbSound;
            soundManagerScript.ChangeVolume();
            newBBSource.Play();
            bbSource = newBBSource;
            yield return new WaitForSeconds(bbSource.clip.length);
            bbSource.clip = null;
            Destroy(bbSource);
            addedBBSource = false;
        }
    }

    /// <summary>
    /// Spawns the armor effect one unit up at the player and stores it for AncientArmorD and
    /// ClearSpells. It spends one mana, refreshes both vitals displays and sets aaOn.
    /// </summary>
    public void AncientArmor() {
        Vector3 temp = transform.position;
        temp.x = transform.position.x;
        temp.y = 1;
        temp.z = transform.position.z;
        currentAAEffect = Instantiate(aaEffect1, temp, Quaternion.identity) as GameObject;
        playerVitalScript.curMP--;
        playerVitalUIScript.UpdateVitals();
        playerVitalUIScript.StartCoroutine("UpdateVitals2");
        playerVitalCircleScript.UpdateVitalCircle();
        aaOn = true;
    }

    /// <summary>
    /// Replaces the active armor effect with the aaEffectD instance and keeps that in
    /// currentAAEffect. It costs no mana and clears aaOn, so the armor can be cast again.
    /// </summary>
    public void AncientArmorD() {
        Destroy(currentAAEffect);
        Vector3 temp = transform.position;
        temp.x = transform.position.x;
        temp.y = 1;
        temp.z = transform.position.z;
        GameObject AAE1 = Instantiate(aaEffectD, temp, Quaternion.identity) as GameObject;
        soundManagerScript.ChangeVolume();
        currentAAEffect = AAE1;
        aaOn = false;
    }

    /// <summary>
    /// Plays only the trap's sound; the trap itself is spawned in Update. The source lives for the
    /// clip's length, and a call during playback is ignored.
    /// </summary>
    public IEnumerator TribalTrap() {
        if (!addedTTSource) {
            addedTTSource = true;
            AudioSource newTTSource = gameObject.AddComponent<AudioSource>();
            newTTSource.clip = ttSound;
            soundManagerScript.ChangeVolume();
            newTTSource.Play();
            ttSource = newTTSource;
            yield return new WaitForSeconds(ttSource.clip.length);
            ttSource.clip = null;
            Destroy(ttSource);
            addedTTSource = false;
        }
    }

    /// <summary>
    /// Like TribalTrap's sound, but the source is removed after a fixed 0.5 seconds, so a longer
    /// clip is cut off there.
    /// </summary>
    public IEnumerator SoulShock() {
        if (!addedSSSource) {
            addedSSSource = true;
            AudioSource newSSSource = gameObject.AddComponent<AudioSource>();
            newSSSource.clip = ssSound;
            soundManagerScript.ChangeVolume();
            newSSSource.Play();
            ssSource = newSSSource;
            yield return new WaitForSeconds(0.5f);
            ssSource.clip = null;
            Destroy(ssSource);
            addedSSSource = false;
        }
    }

    /// <summary>
    /// Spawns the rune at ground height, y = 0, and stores it for RuneOfReflectionD and
    /// ClearSpells. It spends one mana and sets rorOn.
    /// </summary>
    public void RuneOfReflection() {
        Vector3 temp = transform.position;
        temp.x = transform.position.x;
        temp.y = 0;
        temp.z = transform.position.z;
        currentRoREffect = Instantiate(rorEffect, temp, Quaternion.identity) as GameObject;
        playerVitalScript.curMP--;
        playerVitalUIScript.UpdateVitals();
        playerVitalUIScript.StartCoroutine("UpdateVitals2");
        playerVitalCircleScript.UpdateVitalCircle();
        rorOn = true;
    }

    /// <summary>
    /// Swaps the rune for the rorEffectD instance and clears rorOn without spending mana. Unlike
    /// AncientArmorD, the new instance stays in a local and is not stored in currentRoREffect.
    /// </summary>
    public void RuneOfReflectionD() {
        Destroy(currentRoREffect);
        Vector3 temp = transform.position;
        temp.x = transform.position.x;
        temp.y = 0;
        temp.z = transform.position.z;
        GameObject ROR = Instantiate(rorEffectD, temp, Quaternion.identity) as GameObject;
        soundManagerScript.ChangeVolume();
        rorOn = false;
    }
}
