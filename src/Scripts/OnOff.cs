using UnityEngine;
using System.Collections;

/// <summary>
/// Repeatedly hides an object for a random 5 to 10 seconds, then shows it for effectDuration
/// seconds. The coroutine sets reachedEnd when a cycle ends; Update clears it and starts the next
/// cycle.
/// </summary>
public class OnOff : MonoBehaviour
{

    public GameObject objectToTurnOnAndOff;
    public float effectDuration;
    public bool reachedEnd;
    public float rand;

    void Start ()
    {
        // The coroutine runs to its first yield in this same call and hides the object again, so
        // the cycle begins hidden.
        objectToTurnOnAndOff.SetActive (true);
        StartCoroutine ("OnOffCoroutine");
    }

    void Update ()
    {
        if(reachedEnd)
        {
            reachedEnd = false;
            StartCoroutine ("OnOffCoroutine");
        }
    }
    public IEnumerator OnOffCoroutine()
    {
        if (!reachedEnd)
        {
            objectToTurnOnAndOff.SetActive(false);
            // Random.Range with float bounds can return any value from 5 to 10 seconds, including
            // both ends.
            rand = Random.Range(5f, 10f);

            yield return new WaitForSeconds(rand);

            objectToTurnOnAndOff.SetActive(true);

            yield return new WaitForSeconds(effectDuration);

            objectToTurnOnAndOff.SetActive(false);

            reachedEnd = true;
        }
    }
}
