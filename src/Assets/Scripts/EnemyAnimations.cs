/*
 * Turns exclusive state flags (running, walking, attacking, fainted, waking), set by other
 * scripts, into Animator bools each frame. Update checks the flags in that fixed order, and each
 * true flag clears all the others. The first true flag in the order therefore wins, and the later
 * checks see it as the only state. Attacking also starts a latched AttackWait that clears it after
 * a per-name delay. Idling picks one of three idle animations at random and holds idlePlaying for
 * a per-name time; Update stops it once EnemyMain reports the player noticed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyAnimations : MonoBehaviour
{
    private Animator anim;
    private VitalManager vitalScript;
    private EnemyMain enemyScript;

    public bool running;
    public bool walking;
    public bool attacking;
    /// <summary>
    /// Latch for AttackWait: true means no wait is running; it is cleared when one starts and set
    /// again when it finishes.
    /// </summary>
    public bool attacking2 = true;
    public bool idling;
    public bool waking;
    public bool fainted;
    /// <summary>
    /// True while Idling runs; it stays true if Update stops Idling before its last line.
    /// </summary>
    public bool idlePlaying;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

        enemyScript = GetComponent<EnemyMain>();

        // Ordering example: if running and fainted are both true, this block clears fainted, so
        // the fainted block is skipped and the run state plays.
        if (running == true)
        {
            idlePlaying = false;
            walking = false;
            attacking = false;
            idling = false;
            waking = false;
            fainted = false;

            anim.SetBool("attacking", false);
            anim.SetBool("walking", false);
            anim.SetBool("fainted", false);
            anim.SetBool("waking", false);
            anim.SetBool("idling", false);

            anim.SetBool("running", true);
        }

        if (walking == true)
        {
            idlePlaying = false;
            running = false;
            attacking = false;
            idling = false;
            waking = false;
            fainted = false;

            anim.SetBool("attacking", false);
            anim.SetBool("running", false);
            anim.SetBool("fainted", false);
            anim.SetBool("waking", false);

            anim.SetBool("walking", true);
        }

        if (attacking == true)
        {
            idlePlaying = false;
            running = false;
            walking = false;
            idling = false;
            waking = false;
            fainted = false;

            anim.SetBool("running", false);
            anim.SetBool("walking", false);
            anim.SetBool("fainted", false);
            anim.SetBool("waking", false);
            anim.SetBool("idling", false);

            anim.SetBool("attacking", true);

            // Only the first attacking frame starts AttackWait; later frames with attacking still
            // set only reassert the Animator bools.
            if (attacking2)
            {
                attacking2 = false;
                StartCoroutine("AttackWait");

            }

        }

        if (fainted == true)
        {
            idlePlaying = false;
            running = false;
            walking = false;
            idling = false;
            waking = false;
            attacking = false;

            anim.SetBool("running", false);
            anim.SetBool("walking", false);
            anim.SetBool("attacking", false);
            anim.SetBool("waking", false);
            anim.SetBool("idling", false);

            anim.SetBool("fainted", true);
        }

        if (waking == true)
        {
            idlePlaying = false;
            running = false;
            walking = false;
            idling = false;
            attacking = false;
            fainted = false;

            anim.SetBool("running", false);
            anim.SetBool("walking", false);
            anim.SetBool("attacking", false);
            anim.SetBool("fainted", false);
            anim.SetBool("idling", false);

            anim.SetBool("waking", true);
        }

        if (enemyScript.playerNoticed == true)
        {
            // StopCoroutine with a string stops only a run started with that same string, and it
            // cuts Idling off before idlePlaying is reset.
            StopCoroutine("Idling");
        }


    }

    //idle script

    public IEnumerator Idling()
    {
        // Fetched here as well as in Start, so the coroutine has an Animator even if it runs
        // before Start.
        anim = GetComponent<Animator>();

        idlePlaying = true;

        running = false;
        walking = false;
        waking = false;
        attacking = false;
        fainted = false;
        anim.SetBool("running", false);
        anim.SetBool("walking", false);
        anim.SetBool("attacking", false);
        anim.SetBool("fainted", false);
        anim.SetBool("waking", false);
        // The int Random.Range excludes its upper bound, giving 0, 1 or 2 with equal chance: 1 and
        // 2 fire the rare idle triggers, and 0 sets the plain idling bool.
        int number = Random.Range(0, 3);
        if (number == 1)
        {

            anim.SetTrigger("idleRare1");

            // Each name has its own hold time; for an unlisted name there is no yield, so Idling
            // finishes inside its StartCoroutine call with idlePlaying false again.
            if (this.name == "CastleGuard")
            {
                yield return new WaitForSeconds(5f);
            }
            if (this.name == "Rat")
            {
                yield return new WaitForSeconds(4.167f);
            }

            if (this.name == "Ghost")

            {
                yield return new WaitForSeconds(8.33f);
            }

            if (this.name == "Lurker")

            {
                yield return new WaitForSeconds(5.833f);
            }

            if (this.name == "CastleKing")
            {
                yield return new WaitForSeconds(3.333f);
            }

            if (this.name == "RabbitThing")
            {
                yield return new WaitForSeconds(2.5f);
            }

            if (this.name == "Stumper")
            {
                yield return new WaitForSeconds(4.167f);
            }
        }
        else if (number == 2)
        {
            anim.SetTrigger("idleRare2");

            if (this.name == "CastleGuard")
            {
                yield return new WaitForSeconds(5f);
            }
            if (this.name == "Rat")
            {
                yield return new WaitForSeconds(7.5f);
            }
            if (this.name == "Ghost")

            {
                yield return new WaitForSeconds(5.2f);
            }
            if (this.name == "Lurker")

            {
                yield return new WaitForSeconds(5);
            }
            if (this.name == "CastleKing")
            {
                yield return new WaitForSeconds(5);
            }

            if (this.name == "RabbitThing")
            {
                yield return new WaitForSeconds(6.667f);
            }

            if (this.name == "Stumper")
            {
                yield return new WaitForSeconds(2.917f);
            }
        }
        else
        {
            // The idling bool stays on after the wait; the running, attacking, fainted and waking
            // blocks in Update switch it off.
            anim.SetBool("idling", true);

            if (this.name == "CastleGuard")
            {
                yield return new WaitForSeconds(6.666f);
            }
            if (this.name == "Rat")
            {
                yield return new WaitForSeconds(3.334f);
            }
            if (this.name == "Ghost")
            {
                yield return new WaitForSeconds(8.33f);
            }
            if (this.name == "Lurker")

            {
                yield return new WaitForSeconds(3.334f);
            }
            if (this.name == "CastleKing")
            {
                yield return new WaitForSeconds(5f);
            }

            if (this.name == "RabbitThing")
            {
                yield return new WaitForSeconds(6.25f);
            }

            if (this.name == "Stumper")
            {
                yield return new WaitForSeconds(2.083f);
            }

        }
        idlePlaying = false;
    }



    // attack wait

    IEnumerator AttackWait()
    {
        // Holds attacking true for a per-name time, e.g. 1.167 s for Rat; for an unlisted name
        // there is no yield, so both flags reset within the StartCoroutine call.
        if (this.gameObject.name == "Rat")
        {
            yield return new WaitForSeconds(1.167f);
        }

        if (this.gameObject.name == "CastleGuard")
        {
            yield return new WaitForSeconds(1.625f);
        }
        if (this.gameObject.name == "Ghost")
        {
            yield return new WaitForSeconds(1.0f);
        }
        if (this.gameObject.name == "Lurker")
        {
            yield return new WaitForSeconds(2.5f);
        }
        if (this.name == "CastleKing")
        {
            yield return new WaitForSeconds(2.5f);
        }
        if (this.name == "RabbitThing")
        {
            yield return new WaitForSeconds(1.5f);
        }
        if (this.name == "Stumper")
        {
            yield return new WaitForSeconds(1.333f);
        }

        // Clearing attacking and re-arming attacking2 together lets the next frame with attacking
        // set start a fresh wait.
        attacking = false;
        attacking2 = true;
    }


}
