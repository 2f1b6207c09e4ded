/*
 * Invisible trigger volume that, the first time the player enters it, hands its lineNumber to the
 * narration manager and calls one or more of its line methods according to the flags set on it. An
 * object named "StoryTrigger" also has its collider turned off during the tutorial and turned back
 * on 5 seconds after the tutorial ends.
 */
using UnityEngine;
using System.Collections;

public class NarrationTrigger : MonoBehaviour
{
    public GameObject narrationManager;
    NarrationManager narrationManagerScript;
    SetupLevelGen levelSetupScript;

    public bool linePlayed;
    public int lineNumber;
    public bool dungeonRoomTrigger;
    public bool snowRoomTrigger;
    public bool tutorialTrigger;
    public int subtitleShowtime;
    public bool dungeonStoryTrigger;
    public bool castleStoryTrigger;
    public bool woodsStoryTrigger;
    public bool minesStoryTrigger;
    public bool snowStoryTrigger;
    public bool enemyRemarkTrigger;
    public BoxCollider col;

    public bool storyTriggerSetActive;
    void Start ()
    {
        // The manager is found by object name, so that object must exist before this Start runs.
        narrationManager = GameObject.Find ("xNarrationManager");
        narrationManagerScript = narrationManager.GetComponent<NarrationManager> ();
        levelSetupScript = GameObject.Find ("xManager").GetComponent<SetupLevelGen> ();

        col = GetComponent<BoxCollider> ();
    }

    void Update ()
    {
        // Only an object with this exact name uses the tutorial gating below; every other trigger
        // keeps its collider as set.
        if (name == "StoryTrigger")
        {
            if (levelSetupScript.inTutorial)
            {
                col.enabled = false;
            }
            else if (!storyTriggerSetActive)
            {
                // Re-enables the collider after a 5-second delay, so a player standing in the
                // volume as the tutorial ends is not triggered at once.
                StartCoroutine ("ActivateStoryTrigger");
            }
        }
    }

    IEnumerator ActivateStoryTrigger ()
    {
        yield return new WaitForSeconds (5f);
        col.enabled = true;
    }

    void OnTriggerEnter (Collider other)
    {
        // linePlayed makes each trigger fire only once per instance.
        if (other.tag == "Player" && !linePlayed)
        {
            linePlayed = true;

            if (dungeonRoomTrigger)
            {
                // The manager methods read the manager's lineNumber field, so it must be written
                // before the call.
                narrationManagerScript.lineNumber = lineNumber;
                narrationManagerScript.DungeonRoomLines ();
            }
            if (snowRoomTrigger)
            {
                narrationManagerScript.lineNumber = lineNumber;
                narrationManagerScript.SnowRoomLines ();
            }
            // If several flags are set, each call overwrites the text, but outside the tutorial
            // only the first one shows because it sets subtitleShowing before the next call runs.
            if (tutorialTrigger)
            {
                narrationManagerScript.lineNumber = lineNumber;
                narrationManagerScript.TutorialLines ();
            }
            if (enemyRemarkTrigger)
            {
                narrationManagerScript.lineNumber = lineNumber;
                narrationManagerScript.EnemyRemarkLines ();
            }

            if (dungeonStoryTrigger)
            {
                narrationManagerScript.DungeonStoryLines ();
            }
        }
    }
}
