/*
 * Drives one enemy each frame from its own health and the position of the Player-tagged object. At
 * zero HP it marks itself fainted. Otherwise it measures the distance to the player and notices
 * them inside a radius that shrinks while they sneak. It then turns toward the player, moves
 * toward them and attacks when they are both in range and in sight. A faint starts WakeUpTimer,
 * which restores full HP after wakeUpTime and then holds canMove false for a name-specific wake-up
 * wait. State is shared through public flags such as playerNoticed, playerInSight, canMove and
 * attacking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour
{
    public bool playerNoticed;
    public bool playerInSight;
    public bool playerInRange;
    public bool fainted;
    /// <summary>
    /// False while the wake-up sequence runs; it gates turning, chasing and attacking in Update and
    /// walking in Patrol.
    /// </summary>
    public bool canMove = true;

    public float distanceToPlayer;
    public float attackRange;
    /// <summary>
    /// Overwritten every frame in Update (2 while the player sneaks, 4 otherwise), so a value set
    /// in the Inspector does not persist.
    /// </summary>
    public float noticeRange;
    public float turnSpeed;
    public float moveSpeed;
    public float curMoveSpeed;
    public GameObject player;
    public Vector3 target;
    public bool attacking;
    public int attackAnimationNumber;

    public Animator anim;
    public VitalManager vitalScript;
    public BoxCollider col;
    public GameObject circle;
    public GameObject sleepEffect;
    public Image uiCircle;
    public bool mouseOver;
    public Transform[] patrolPoints;
    public int currentPoint;
    public float wakeUpTime;
    public bool timerOn;
    public bool waking;

    public PlayerAnimations playerAnimScript;
    private EnemyMelee meleeScript;
    public GameObject swordCone;
    private EnemyAnimations animScript;
    /// <summary>
    /// When true, Start skips fetching the melee script and the awake branch of Update skips hiding
    /// sleepEffect.
    /// </summary>
    public bool thisIsFinalBossHat;


    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        vitalScript = GetComponent<VitalManager>();
        col = GetComponent<BoxCollider>();

        player = GameObject.FindGameObjectWithTag("Player");
        if(thisIsFinalBossHat == false)
        {
            meleeScript = swordCone.GetComponent<EnemyMelee>();
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame, so chasing aims at the player's current position, height
        // included.
        target = player.transform.position;
        animScript = GetComponent<EnemyAnimations>();
        
        //Get player animation script
        playerAnimScript = player.GetComponent<PlayerAnimations>();

        //Faint
        if (vitalScript.curHP <= 0)
        {
            // fainted mirrors HP each frame: at or below zero it is set, above zero it is cleared,
            // so restoring curHP is what ends a faint.
            fainted = true;
        }

        if (vitalScript.curHP > 0)
        {
            fainted = false;
        }

        if (playerAnimScript.sneaking == true)
        {
            // Sneaking halves the notice radius; a player 3 units away is noticed while walking (3
            // ≤ 4) but not while sneaking (3 > 2).
            noticeRange = 2.0f;
        }
        else
        {
            noticeRange = 4.0f;
        }

        if (fainted == true)
        {
            //Enemy faint logic
            anim.SetBool("attacking", false);
            anim.SetBool("running", false);
            anim.SetBool("fainted", true);

            StartCoroutine(SleepEffectOn());

            // WakeUpTimer sets timerOn before its first yield, inside this StartCoroutine call, so
            // later fainted frames start no second timer.
            if (timerOn == false)
            {
                StartCoroutine(WakeUpTimer());
            }
            
        }

        if (fainted == false)
        {
            //Fix for when fainted doesn't reset correctly
            if (thisIsFinalBossHat == false)
            {
                sleepEffect.SetActive(false);
            }            

            //If alive, get distance to player and track him
            distanceToPlayer = Vector3.Distance(transform.position, target);

            //UI Circle
            if (fainted == false && mouseOver == true)
            {
                uiCircle.color = new Color(1, 1, 1, 1.0f);
            }

            if (fainted == false && mouseOver == false)
            {
                uiCircle.color = new Color(0.784f, 0.169f, 0.169f, 1.0f);
            }

            if (canMove == true)
            {
                //Notice range and range check
                if (distanceToPlayer <= noticeRange)
                {
                    // Nothing in Update clears playerNoticed; it stays true until WakeUpTimer
                    // clears it, so the chase continues after the player leaves noticeRange.
                    playerNoticed = true;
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
                    //Enemy follows player
                    Vector3 directionToPlayer = target - transform.position;
                    // Only the yaw of the direction is kept, so the enemy turns in place without
                    // tilting toward a player above or below it.
                    float angle = Quaternion.LookRotation(directionToPlayer).eulerAngles.y;
                    Quaternion rotation = Quaternion.Euler(0, angle, 0);

                    if (attacking == false)
                    {
                        // Slerp by turnSpeed * deltaTime closes a fraction of the remaining angle
                        // each frame; with turnSpeed 8 at 60 fps, t ≈ 0.13, about 13% of the gap.
                        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, turnSpeed * Time.deltaTime);
                    }
                    else
                    {
                        // While attacking the factor is a quarter, t ≈ 0.033 for the same numbers,
                        // so the enemy keeps tracking slowly mid-attack.
                        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, (turnSpeed / 4) * Time.deltaTime);
                    }

                }

            }


            //CHECK PLAYER IN SIGHT SCRIPT

            //If player in  sight move towards them
            if (playerInSight == true || playerNoticed == true && canMove == true)
            {
                // && binds tighter than ||, so this runs when the player is in sight whatever
                // canMove is, or when noticed and canMove; sight alone also sets playerNoticed.
                playerNoticed = true;

                //Move towards player if not in attack range
                if (playerInRange == false && canMove == true && playerNoticed == true)
                {
                    // For an object named Ghost the start height is pinned to 1.5 before each step
                    // of at most curMoveSpeed * deltaTime, e.g. 3 * 0.02 = 0.06 units.
                    if (gameObject.name == "Ghost")
                    {
                        Vector3 tempPos = transform.position;
                        tempPos.x = transform.position.x;
                        tempPos.y = 1.5f;
                        tempPos.z = transform.position.z;
                        transform.position = Vector3.MoveTowards(tempPos, target, curMoveSpeed * Time.deltaTime);
                    }
                    else
                    {
                        transform.position = Vector3.MoveTowards(transform.position, target, curMoveSpeed * Time.deltaTime);
                    }
                    if (attacking == false)
                    {
                        // While attacking, Run is skipped, so curMoveSpeed stays at the 0 set by
                        // Attack and the step above makes no progress.
                        Run();
                    }
                }
            }

            //CHECK IF ENEMY CAN ATTACK IN SCENE VIEW SCRIPT
            if ((playerInRange && playerInSight) == true && canMove == true)
            {
                // Attacking needs both range and sight; a player noticed only by distance is
                // chased and faced but not attacked.
                Attack();
            }
        }
    }

    IEnumerator SleepEffectOn()
    {
        yield return new WaitForSeconds(1.5f);
        sleepEffect.SetActive(true);
    }

    IEnumerator WakeUpTimer()
    {
        // For the whole sleep and wake-up the circle is hidden and the BoxCollider disabled.
        circle.SetActive(false);
        col.enabled = false;
        timerOn = true;
        waking = true;

        yield return new WaitForSeconds(wakeUpTime);
        vitalScript.curHP = vitalScript.maxHP;

        fainted = false;
        timerOn = false;
        playerNoticed = false;
        playerInSight = false;
        // canMove stays false through the name-specific wait below, so Update neither turns,
        // chases nor attacks until it ends.
        canMove = false;
        anim.SetBool("fainted", false);

        // Extra wait by object name: CastleGuard 6.625 s, Rat 8.75 s; any other name has none and
        // can act at once.
        if (this.gameObject.name == "CastleGuard")
        {
            yield return new WaitForSeconds(6.625f);
        }

        if (this.gameObject.name == "Rat")
        {
            yield return new WaitForSeconds(8.75f);
        }

        col.enabled = true;
        circle.SetActive(true);
        canMove = true;
        waking = false;

    }

    //Patrol script
    void Patrol()
    {
        // Walks patrolPoints in order and loops, only while the player is unnoticed and canMove;
        // patrolPoints needs at least one entry for the indexing here.
        if (playerNoticed == false && canMove == true)
        {

            //Movement
            if (transform.position != patrolPoints[currentPoint].position)
            {
                //Move towards point
                Vector3 directionToPoint = patrolPoints[currentPoint].position - transform.position;
                // Turning is skipped when exactly on the point, where the direction would be a
                // zero vector.
                float angle = Quaternion.LookRotation(directionToPoint).eulerAngles.y;
                Quaternion rotation = Quaternion.Euler(0, angle, 0);
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, turnSpeed * Time.deltaTime);

            }

            //Check if reached destination
            float distance = Vector3.Distance(transform.position, patrolPoints[currentPoint].position);
            // Within 0.4 units the index advances; with 3 points it goes 0, 1, 2, and 3 is wrapped
            // to 0 below before it is used.
            if (distance <= 0.4f)
            {
                currentPoint++;
            }

            if (currentPoint >= patrolPoints.Length)
            {
                currentPoint = 0;
            }
            
            //Move towards point
            transform.position = Vector3.MoveTowards(transform.position, patrolPoints[currentPoint].position, curMoveSpeed * Time.deltaTime);
            // Walk sets the speed to 1.5 after this frame's step, so the step above used the
            // previous curMoveSpeed.
            Walk();
        }
    }

    void Run()
    {
        curMoveSpeed = moveSpeed;
        animScript.running = true;
    }

    void Walk()
    {
        curMoveSpeed = 1.5f;
        anim.SetBool("attacking", false);
        anim.SetBool("running", false);
        anim.SetBool("walking", true);
    }

    void Attack()
    {
        // The attacking latch makes the per-frame calls from Update start only one attack, and an
        // enemy at curHP ≤ 0 never starts one.
        if (attacking == false)
        {
            if(vitalScript.curHP > 0)
            {
                attacking = true;
                anim.SetBool("running", false);
                anim.SetBool("walking", false);
                curMoveSpeed = 0.0f;
                anim.SetBool("attacking", true);

                // The string overload starts a coroutine named AttackWait on the melee component,
                // not the AttackWait in this class.
                meleeScript.StartCoroutine("AttackWait");
            }
        }
    }

    void Faint()
    {
        curMoveSpeed = moveSpeed;
        anim.SetBool("attacking", false);
        anim.SetBool("running", true);
    }


    IEnumerator AttackWait()
    {
        yield return new WaitForSeconds(1.625f);
        attacking = false;
    }


}
