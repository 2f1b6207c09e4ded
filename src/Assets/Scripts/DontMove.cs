/*
 * Pins the object to the position it had when Start ran.
 */
using UnityEngine;

public class DontMove : MonoBehaviour {

	public Vector3 startPos;
	
	void Start () {
		startPos = transform.position;
	}
	
	void Update () {
		transform.position = startPos;
	}
}
