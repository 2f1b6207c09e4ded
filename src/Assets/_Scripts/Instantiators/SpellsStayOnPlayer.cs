/*
 * Keeps this object pinned to the Player-tagged object every frame, copying the player's x and z
 * and choosing a fixed height, plus a fixed rotation for some names, from the object's own name.
 */
using UnityEngine;
using Pathfinding.Serialization.JsonFx;

public class SpellsStayOnPlayer : MonoBehaviour {

	public GameObject player;

	void Start(){
		// Overwrites any Inspector value; if no Player-tagged object exists, player stays null and
		// Update moves nothing.
		player = GameObject.FindGameObjectWithTag ("Player");
	}

	// Update is called once per frame
	void Update () {
		if (player != null) {
			if(name != "CircleCanvas" && name != "combatUpgradeEffect(Clone)" && name != "magicUpgradeEffect(Clone)" && name != "keyEffect(Clone)" && name != "ShielderParent1"){
				Vector3 pos = player.transform.position;
				pos.x = player.transform.position.x;
				pos.y = 1f;
				pos.z = player.transform.position.z;
				transform.position = pos;
			}else if(name == "combatUpgradeEffect(Clone)" || name == "magicUpgradeEffect(Clone)" || name == "keyEffect(Clone)"){
				Vector3 pos = player.transform.position;
				pos.x = player.transform.position.x;
				pos.y = 1f;
				pos.z = player.transform.position.z;
				transform.position = pos;
				transform.rotation = Quaternion.Euler(-90f, 0f, 0f);
			}else if(name == "ShielderParent1"){
				Vector3 pos = player.transform.position;
				pos.x = player.transform.position.x;
				pos.y = 0f;
				pos.z = player.transform.position.z;
				transform.position = pos;
			}else{
				// Reached only when the name is CircleCanvas, as the first branch takes every name
				// outside the four handled below.
				Vector3 pos = player.transform.position;
				pos.x = player.transform.position.x;
				pos.y = 0.08f;
				pos.z = player.transform.position.z;
				transform.position = pos;
			}
		}
	}
}
