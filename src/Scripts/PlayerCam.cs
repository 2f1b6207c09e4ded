/*
 * Each LateUpdate puts the camera at the object named "Boy", found once in Start, plus offset.
 */
using UnityEngine;
using System.Collections;

public class PlayerCam : MonoBehaviour {

	public GameObject player;
	public Vector3 offset = new Vector3(0, 12, -6);

	void Start () {
		player = GameObject.Find("Boy");
	}

	//keeps the camera over the player
	void LateUpdate () {
		if(player != null){
			transform.position = player.transform.position + offset;
		}
	}
}
