/*
 * Spins the object about the world up axis at speed degrees per second.
 */
using UnityEngine;
using System.Collections;

public class Rotate : MonoBehaviour {

	public float speed = 90f;

	void Update () {
		transform.Rotate(Vector3.up * Time.deltaTime * speed, Space.World);
	}
}
