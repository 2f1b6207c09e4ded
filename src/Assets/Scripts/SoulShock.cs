/*
 * Makes a brief trigger hit on spawn. Start points the object along -90 on X and starts a
 * coroutine that disables the collider after 0.05 seconds, so only colliders that overlap in that
 * window reach OnTriggerEnter. Enemies lose half their current HP, or all of it for a Ghost. They
 * flash, play hurt audio and are alerted unless fainted. The four guardian bosses lose 1 HP, but
 * only while staggering. Touching any Boss sets spawned, which blocks both branches on every later
 * contact.
 */
using UnityEngine;
using System.Collections;

public class SoulShock : MonoBehaviour
{

    /// <summary>
    /// These fields hold the components of the most recent target and are overwritten on each hit.
    /// </summary>
    public VitalManager enemyVitalScript;
    public VitalUI enemyVitalUIScript;
    public VitalCircle enemyVitalCircleScript;
    public EnemyMain enemyScript;
    public BossBoomer boomerScript;
    public BossSpinner spinnerScript;
    public BossGasser gasserScript;
    public BossDriller drillerScript;
    /// <summary>
    /// Stays false until the first Boss contact, and both branches of OnTriggerEnter need it to be
    /// false.
    /// </summary>
    public bool spawned;
    public GameObject player;
    /// <summary>
    /// Comes from the player's PlayerAnimations in Start and supplies the SwordAudio that plays
    /// metal hit sounds.
    /// </summary>
    public GameObject playerSwordCone;
    public DealManager dealScript;

    // Use this for initialization
    void Start()
    {
        // Start needs an object tagged Player that has a PlayerAnimations component.
        player = GameObject.FindGameObjectWithTag("Player");
        playerSwordCone = player.GetComponent<PlayerAnimations>().swordCone;
        // The coroutine is started by name, so this string must match the method name.
        StartCoroutine("DisableCollider");
        gameObject.transform.rotation = Quaternion.Euler(-90, 0, 0);
        // Start also needs an object named DealCanvas that holds a DealManager.
        dealScript = GameObject.Find("DealCanvas").GetComponent<DealManager>();

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// After 0.05 seconds this switches the trigger off, so colliders that arrive later raise no
    /// OnTriggerEnter.
    /// </summary>
    IEnumerator DisableCollider()
    {
        yield return new WaitForSeconds(0.05f);
        collider.enabled = false;
    }

    void OnTriggerEnter(Collider other)
    {
        // The enemy must carry VitalManager, EnemyMain with a circle, and EnemyAudio.
        if (other.tag == "Enemy" && spawned == false)
        {
            enemyVitalScript = other.GetComponent<VitalManager>();
            enemyScript = other.GetComponent<EnemyMain>();
            enemyVitalCircleScript = other.GetComponent<EnemyMain>().circle.GetComponent<VitalCircle>();

            if (other.name != "Ghost")
            {
                // At 1 HP the assignment keeps HP at 1, so this hit alone can't defeat the enemy.
                if (enemyVitalScript.curHP == 1)
                {
                    if (enemyVitalScript.flashing == false)
                        enemyVitalScript.curHP = 1;
                }
                else
                {
                    // Unless the enemy is already flashing, this removes half of its current HP.
                    // For example, 6 - 6/2 leaves 3.
                    if (enemyVitalScript.flashing == false)
                        enemyVitalScript.curHP = enemyVitalScript.curHP - enemyVitalScript.curHP/2;
                }
            }
            else
            {
                // A Ghost drops to 0 whether or not it is flashing.
                enemyVitalScript.curHP = 0;
            }
            enemyVitalScript.StartCoroutine("Flash");
            other.GetComponent<EnemyAudio>().StartCoroutine("HurtAudio");


            if (other.name == "CastleGuard")
            {
                playerSwordCone.GetComponent<SwordAudio>().StartCoroutine("MetalHitAudio");

            }
            // Fainted enemies are not alerted to the player.
            if (enemyScript.fainted == false)
            {
                enemyScript.playerNoticed = true;
            }
            // The circle is redrawn after the HP change.
            enemyVitalCircleScript.UpdateVitalCircle();
        }


        // Bosses are matched by exact object name.
        if (other.tag == "Boss" && spawned == false)
        {
            if (other.name == "Guardian_Spinner1")
            {
                spinnerScript = GetComponent<BossSpinner>();
                enemyVitalCircleScript = other.GetComponent<BossSpinner>().circle.GetComponent<VitalCircle>();
                enemyVitalScript = other.GetComponent<VitalManager>();
                // A boss takes the fixed 1 HP only while staggering; otherwise nothing happens.
                if (other.GetComponent<BossSpinner>().staggering == true)
                {
                    enemyVitalScript.curHP = enemyVitalScript.curHP - 1;
                    other.GetComponent<BossSpinner>().StartCoroutine("Flash");
                    playerSwordCone.GetComponent<SwordAudio>().StartCoroutine("MetalHitAudio");
                    enemyVitalCircleScript.UpdateVitalCircle();
                }
            }
            if (other.name == "Guardian_Boomer")
            {
                boomerScript = GetComponent<BossBoomer>();
                enemyVitalCircleScript = other.GetComponent<BossBoomer>().circle.GetComponent<VitalCircle>();
                enemyVitalScript = other.GetComponent<VitalManager>();
                if (other.GetComponent<BossBoomer>().staggering == true)
                {
                    enemyVitalScript.curHP = enemyVitalScript.curHP - 1;
                    other.GetComponent<BossBoomer>().StartCoroutine("Flash");
                    playerSwordCone.GetComponent<SwordAudio>().StartCoroutine("MetalHitAudio");
                    enemyVitalCircleScript.UpdateVitalCircle();
                }
            }
            if (other.name == "Guardian_Gasser1")
            {
                gasserScript = GetComponent<BossGasser>();
                enemyVitalCircleScript = other.GetComponent<BossGasser>().circle.GetComponent<VitalCircle>();
                enemyVitalScript = other.GetComponent<VitalManager>();
                if (other.GetComponent<BossGasser>().staggering == true)
                {
                    enemyVitalScript.curHP = enemyVitalScript.curHP - 1;
                    other.GetComponent<BossGasser>().StartCoroutine("Flash");
                    playerSwordCone.GetComponent<SwordAudio>().StartCoroutine("MetalHitAudio");
                    enemyVitalCircleScript.UpdateVitalCircle();
                }
            }
            // Both driller names are handled the same way.
            if (other.name == "Guardian_Driller" || other.name == "Guardian_DrillerB")
            {
                drillerScript = GetComponent<BossDriller>();
                enemyVitalCircleScript = other.GetComponent<BossDriller>().circle.GetComponent<VitalCircle>();
                enemyVitalScript = other.GetComponent<VitalManager>();
                if (other.GetComponent<BossDriller>().staggering == true)
                {
                    enemyVitalScript.curHP = enemyVitalScript.curHP - 1;
                    other.GetComponent<BossDriller>().StartCoroutine("Flash");
                    playerSwordCone.GetComponent<SwordAudio>().StartCoroutine("MetalHitAudio");
                    enemyVitalCircleScript.UpdateVitalCircle();
                }
            }
            // This is set after any Boss contact, whatever the name or stagger state.
            spawned = true;
        }
    }
}
