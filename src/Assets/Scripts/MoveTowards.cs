/*
 * Turns the object to face its target each frame and moves it forward at moveSpeed units per
 * second.
 */
using UnityEngine;

public class MoveTowards : MonoBehaviour {

	public float moveSpeed;
	
	public GameObject moveTowardsThisObject;

	void Start () 
	{
	
	}
	

	void Update () 
	{
		transform.LookAt(moveTowardsThisObject.transform);
		transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
	}
}
