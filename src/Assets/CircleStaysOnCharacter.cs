/*
 * Keeps a marker object under its assigned character each frame, keeping the character's x and z.
 * Most characters get it at a fixed height of 0.08 and the two Guardian_Driller names at 0.03,
 * while Master_Bone gets its full position.
 */
using UnityEngine;

public class CircleStaysOnCharacter : MonoBehaviour {
	
	public GameObject thisCharacter;

	void Update () {
		if (thisCharacter.name != "Master_Bone") { 
		Vector3 pos = thisCharacter.transform.position;
		pos.x = thisCharacter.transform.position.x;
		pos.y = 0.08f;
		pos.z = thisCharacter.transform.position.z;
		transform.position = pos;
		}

		// This runs after the general case, so for these names 0.03 overrides 0.08.
		if (thisCharacter.name == "Guardian_Driller" || thisCharacter.name == "Guardian_DrillerB") {
		Vector3 pos = thisCharacter.transform.position;
		pos.x = thisCharacter.transform.position.x;
		pos.y = 0.03f;
		pos.z = thisCharacter.transform.position.z;
		transform.position = pos; }
		
		
		if (thisCharacter.name == "Master_Bone") {
			Vector3 pos = thisCharacter.transform.position;
			pos.x = thisCharacter.transform.position.x;
			pos.y = thisCharacter.transform.position.y;
			pos.z = thisCharacter.transform.position.z;
			transform.position = pos;
		}
	}
}
