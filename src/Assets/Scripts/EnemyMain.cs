/*
 * Runs an enemy's awareness, pathing and faint cycle each frame, handing movement to an AIPath
 * target and animation to EnemyAnimations flags. Non-ghost enemies spawn a waypoint finder sphere
 * in Start and take its first two found waypoints 2.5 s later. They patrol between these until the
 * player is noticed by distance or by playerInSight. The AIPath target then becomes the player,
 * and the enemy runs toward them or, once within attackRange, attacks. At zero HP the enemy counts
 * one defeat and starts WakeUpTimer, which outside the tutorial restores HP and returns it to
 * patrol or chase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyMain : MonoBehaviour
{
    //Vitals and UI
    private VitalManager vitalScript;
    private VitalUI vitalUIScript;
    private VitalCircle vitalCircleScript;

    //AI logic
    private EnemyAnimations animScript;
    private AIPath pathScript;

    //Variables
    public bool fainted;
    public bool mouseOver;
    public bool playerNoticed;
    public bool playerInRange;
    public bool markShown;
    public bool playerInSight;
    public float distanceToPlayer;
    public float noticeRange;
    /// <summary>
    /// Used as noticeRange whenever the player is not sneaking; noticeRange itself is rewritten
    /// every frame.
    /// </summary>
    public float baseNoticeRange;
    public float attackRange;

    //Character info
    public GameObject boy;
    private PlayerAnimations playerAnimScript;
    private SpellManager playerSpellManager;

    //Circle UI
    public GameObject circle;
    public Image uiCircle;

    //Sleep effect
    public GameObject sleepEffect;

    //Rigidbody/Collider
    public CharacterController charCtrl;
    public BoxCollider col;

    //Sleeping/Waking up
    public bool sleeping;
    public float wakeUpTime;
    public bool timerOn;
    public bool waking;

    //Options Comparisons
    private OptionsMenu optionsScript;

    //Waypoints
    public bool firstWaypointSet;
    public int currentWaypointNumber;
    public int waypointCount;
    public GameObject waypointFinderSphere;
    public GameObject myWaypointFinderSphere;
    public List<GameObject> myWaypoints = new List<GameObject>();
    private WaypointFinderScript finderScript;
    public bool waypointsReady;

    //Attack cone
    public GameObject attackCone;
    public EnemyMelee meleeScript;

    //Boss Fight 1
    public bool playerFightingBoss;

    //Level Gate 
    private LevelGate levelGateScript;
    //Setup level script
    private SetupLevelGen levelSetupScript;
    public bool patrolling = true;

    //Tutorial/Narration
    private NarrationManager narrationManagerScript;

    //Stats
    public GameStats statScript;
    /// <summary>
    /// Makes one faint add exactly one to enemiesDefeated; it is cleared only when the wake-up
    /// completes.
    /// </summary>
    public bool changedStats;


    // Use this for initialization
    void Start()
    {
        optionsScript = GameObject.Find("OptionsCanvas").GetComponent<OptionsMenu>();

        vitalScript = GetComponent<VitalManager>();
        vitalUIScript = vitalScript.vitalCanvas.GetComponent<VitalUI>();
        vitalCircleScript = circle.GetComponent<VitalCircle>();

        if (this.name != "Ghost")
        {
            charCtrl = GetComponent<CharacterController>();
        }
        col = GetComponent<BoxCollider>();

        animScript = GetComponent<EnemyAnimations>();
        pathScript = GetComponent<AIPath>();

        levelSetupScript = GameObject.Find("xManager").GetComponent<SetupLevelGen>();

        if(levelSetupScript.inTutorial == true)
        {
            // Looked up only in the tutorial, so elsewhere levelGateScript stays null and the gate
            // call in Update is skipped.
            levelGateScript = GameObject.FindGameObjectWithTag("LevelGate").GetComponent<LevelGate>();
        }
        

        //Get player reference for checks
        if (GameObject.FindGameObjectWithTag("Player") != null)

        {
            // Update reads boy, playerAnimScript and playerSpellManager every frame, so a
            // Player-tagged object must exist when Start runs.
            boy = GameObject.FindGameObjectWithTag("Player");
            playerAnimScript = boy.GetComponent<PlayerAnimations>();
            playerSpellManager = boy.GetComponent<SpellManager>();
        }


        waypointCount = 0;
        waypointsReady = false;

        currentWaypointNumber = 0;

        //Waypoints
        if (this.name != "Ghost")
        {
            //New waypoint drop object
            myWaypointFinderSphere = (GameObject)Instantiate(waypointFinderSphere, transform.position, Quaternion.identity);
            finderScript = myWaypointFinderSphere.GetComponent<WaypointFinderScript>();

            // Until AddWaypoints finishes, waypointsReady is false and Update keeps the path
            // target on the enemy itself.
            StartCoroutine("AddWaypoints");

            if(this.name != "Stumper")
            {
                patrolling = true;
            }

            //Main attack cone script
            meleeScript = attackCone.GetComponent<EnemyMelee>();
        }

        //Stats
        statScript = GameObject.Find("StatsCanvas").GetComponent<GameStats>();

        //Narration
        narrationManagerScript = GameObject.Find("xNarrationManager").GetComponent<NarrationManager>();

    }

    //Add waypoints to enemy
    public IEnumerator AddWaypoints()
    {
        yield return new WaitForSeconds(2.5f);
        // The finder must hold at least two waypoints by then; only the first two are used, so the
        // patrol goes back and forth between them.
        myWaypoints.Add(finderScript.foundWaypoints[0]);
        myWaypoints.Add(finderScript.foundWaypoints[1]);
        waypointCount = myWaypoints.Count;
        waypointsReady = true;
    }

    // Update is called once per frame
    void Update()
    {
        //Check if faint
        if (vitalScript.curHP <= 0)
        {
            fainted = true;
        }       


        if (fainted == true)
        {
            col.enabled = false; 

            // Ghost and Ghost2 drop their notice and hide the circle; only Ghost skips the sleep
            // and wake cycle below.
            if(this.name == "Ghost" || this.name == "Ghost2")
            {
                playerNoticed = false;
                circle.SetActive(false);
            }

            if (this.name != "Ghost")
            {
                charCtrl.enabled = false;
                StartCoroutine("SleepEffectOn");

                if (timerOn == false)
                {
                    StartCoroutine(WakeUpTimer());
                }
            }

            //Check for if level gate should open- tutorial
            if(levelGateScript != null)
            {
                // Called on every fainted frame in the tutorial, not only the first.
                levelGateScript.Open();
            }


            //Add to enemeis defeated 
            if (changedStats == false)
            {
                changedStats = true;
                statScript.enemiesDefeated++;

                //Tutorial lines
                if (levelSetupScript.inTutorial == true)
                {
                    narrationManagerScript.lineNumber = 6;
                    narrationManagerScript.TutorialLines();
                }
            }
            
        }

        if (fainted == false)
        {
            if (playerAnimScript.sneaking == true)
            {
                // With baseNoticeRange 4, a player 2 units away is noticed while walking but not
                // while sneaking (2 > 0.5).
                noticeRange = 0.5f;
            }
            else
            {
                noticeRange = baseNoticeRange;
            }

            if (this.name != "Ghost")
            {
                charCtrl.enabled = true;
            }
            col.enabled = true;


            if(this.name != "Ghost")
            {
                sleepEffect.SetActive(false);
            }
        }

        //UI Circle
        if (fainted == false && mouseOver == true)
        {
            uiCircle.color = new Color(1, 1, 1, 1.0f);
        }

        //UI Circle
        if (fainted == false && mouseOver == false)
        {
            uiCircle.color = optionsScript.enemyCirclesColor;
        }

        //CHECK FOR ENEMY RANGE

        //find distance between enemy and player, set playernoticed if in range

        distanceToPlayer = Vector3.Distance(this.transform.position, boy.transform.position);

        if (fainted == false)
        {
            // During a boss fight playerNoticed and playerInRange are not updated, so their last
            // values carry over.
            if (playerFightingBoss == false)
            {
                // Wind walking or sleeping blocks noticing; nothing here clears playerNoticed,
                // which only a faint resets.
                if (distanceToPlayer <= noticeRange && playerSpellManager.windWalking == false && sleeping == false)
                {
                    playerNoticed = true;
                    patrolling = false;
                }

                //If player in specific spot
                if (playerInSight == true && playerSpellManager.windWalking == false && sleeping == false)
                {
                    playerNoticed = true;
                    patrolling = false;
                }


                if (distanceToPlayer <= attackRange)
                {
                    playerInRange = true;
                }
                if (distanceToPlayer > attackRange)
                {
                    playerInRange = false;
                }


                if (playerNoticed == true)
                {
                    //turn off movement patrolling
                    patrolling = false;
                }
            }

            //Chase the noticed player, walk between the two waypoints while patrolling, attack in range (ghosts move themselves)
            if (sleeping == false && this.name != "Ghost" && this.name != "Ghost2")
            {
                // Until waypointsReady the enemy's own position is used, so myWaypoints is not
                // indexed while empty.
                Vector3 waypoint = waypointsReady ? myWaypoints[currentWaypointNumber].transform.position : transform.position;
                // The arrival check ignores height by using the enemy's own y; within 0.5 units
                // the index advances modulo waypointCount, so two waypoints alternate 0, 1, 0.
                if (patrolling == true && waypointsReady && Vector3.Distance(new Vector3(waypoint.x, transform.position.y, waypoint.z), transform.position) < 0.5f)
                    currentWaypointNumber = (currentWaypointNumber + 1) % waypointCount;
                // Target priority is the player when noticed, else the current waypoint while
                // patrolling with waypoints ready, else the enemy itself, which holds it in place.
                pathScript.target = playerNoticed ? boy.transform : patrolling && waypointsReady ? myWaypoints[currentWaypointNumber].transform : transform;
                // At most one of these three flags is true: noticed and in range attacks, noticed
                // and out of range runs, and unnoticed while patrolling walks.
                animScript.attacking = playerNoticed && playerInRange;
                animScript.running = playerNoticed && !playerInRange;
                animScript.walking = !playerNoticed && patrolling && waypointsReady;
                pathScript.canMove = !animScript.attacking;
            }
        }

    }


    //Wake up timer
    IEnumerator WakeUpTimer()
    {
        // Everything before the first yield runs inside the StartCoroutine call, so timerOn is
        // already set when Update next checks it.
        sleeping = true;
        pathScript.target = this.transform;
        pathScript.speed = 0.0f;
        pathScript.canMove = false;
        circle.SetActive(false);
        col.enabled = false;
        timerOn = true;
        waking = true;

        //Stop animations
        animScript.attacking = false;
        animScript.running = false;
        animScript.walking = false;
        animScript.idling = false;
        animScript.waking = false;
        animScript.fainted = true;

        playerNoticed = false;

        // In the tutorial nothing after this runs, so the enemy stays asleep with sleeping,
        // timerOn and fainted left set.
        if(levelSetupScript.inTutorial == false)
        {
            yield return new WaitForSeconds(wakeUpTime);
            vitalScript.curHP = vitalScript.maxHP;
            vitalUIScript.UpdateVitals();
            vitalUIScript.StartCoroutine("UpdateVitals2");
            vitalCircleScript.UpdateVitalCircle();
            // From here fainted is false, so Update re-enables the colliders each frame while
            // sleeping still blocks noticing and pathing.
            fainted = false;
            timerOn = false;
            playerInSight = false;

            //Wake up animation
            animScript.fainted = false;
            // EnemyAnimations plays the waking state during the name-specific wait below; an
            // unlisted name waits nothing.
            animScript.waking = true;

            if (this.gameObject.name == "CastleGuard")
            {
                yield return new WaitForSeconds(6.625f);
            }

            if (this.gameObject.name == "Rat")
            {
                yield return new WaitForSeconds(8.75f);
            }

            if (this.gameObject.name == "Lurker")
            {
                yield return new WaitForSeconds(7.292f);
            }

            if (this.gameObject.name == "CastleKing")
            {
                yield return new WaitForSeconds(9.167f);
            }

            if (this.gameObject.name == "RabbitThing")
            {
                yield return new WaitForSeconds(10f);
            }

            if (this.gameObject.name == "Stumper")
            {
                yield return new WaitForSeconds(2.083f);
            }

            sleeping = false;
            changedStats = false;
            col.enabled = true;
            circle.SetActive(true);
            // Restores AIPath speed from its moveSpeed, undoing the 0 set when the timer started.
            pathScript.speed = pathScript.moveSpeed;
            pathScript.canMove = true;
            markShown = false;

            //wake up completed
            waking = false;

            //Re add patrolling
            if(this.name != "Ghost" && this.name != "Stumper" && playerNoticed == false)
            {
                // Ghost and Stumper stay out of patrol after waking; other enemies resume it
                // unless the player is noticed.
                patrolling = true;
            }
        }

    }

    IEnumerator SleepEffectOn()
    {
        yield return new WaitForSeconds(1.5f);
        sleepEffect.SetActive(true);
    }


}
