/*
 * Collects MyWaypoint-tagged objects that enter this sphere trigger for three seconds. It then
 * disables the collider and the animator and keeps only the first two waypoints found.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WaypointFinderScript : MonoBehaviour {

	public SphereCollider	col;
	public Animator			anim;

	public List<GameObject> foundWaypoints = new List<GameObject>();

	// Use this for initialization
	void Start ()
	{
		StartCoroutine("RemoveExcessPoints");
		col = 			GetComponent <SphereCollider>();
		anim = 			GetComponent <Animator>();
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "MyWaypoint")
		{
			foundWaypoints.Add(other.gameObject);
		}
	}

	public IEnumerator RemoveExcessPoints()
	{
		yield return new WaitForSeconds(3.0f);
		col.enabled = false;
		anim.enabled = false;

		if(foundWaypoints.Count > 2)
		{
			// With 5 found, RemoveRange(2, 3) leaves only entries 0 and 1.
			foundWaypoints.RemoveRange(2, (foundWaypoints.Count - 2));
		}
	}
}
