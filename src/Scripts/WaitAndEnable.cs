/*
 * Activates objectToEnable once waitTime seconds, in scaled time, have passed after this component
 * starts.
 */
using UnityEngine;
using System.Collections;

public class WaitAndEnable : MonoBehaviour {

	public GameObject	objectToEnable;
	public float		waitTime;

	// Use this for initialization
	void Start ()
	{
		StartCoroutine ("WaitAndEmitCoroutine");
	}
	
	private IEnumerator WaitAndEmitCoroutine ()
	{
		yield return new WaitForSeconds(waitTime);

		objectToEnable.SetActive(true);
	}
}
