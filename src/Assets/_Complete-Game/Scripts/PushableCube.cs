/*
 * Records the cube's world position and rotation in Start so that Reset can put it back there.
 */
using UnityEngine;
using System.Collections;

public class PushableCube : MonoBehaviour {

	public Vector3 startPosition;
	public Quaternion startRotation;

	void Start () {
		startPosition = transform.position;
		startRotation = transform.rotation;
	}

	//puts the cube back where it started
	public void Reset () {
		transform.position = startPosition;
		transform.rotation = startRotation;
	}
}
