/*
 * Moves this object and the tagged player onto a PlayerSpawn-tagged point when Reset is called.
 */
using UnityEngine;

public class PlayerSpawn : MonoBehaviour 
{
	public GameObject playerSpawn;
	public bool inPlace;
	public GameObject boy;

	private GameObject[] spawnerit;

	void Start()
	{
		boy = GameObject.FindGameObjectWithTag("Player");
	}

	void Update()
	{
		playerSpawn = GameObject.FindGameObjectWithTag("PlayerSpawn");
	}

	public void Reset()
	{
		playerSpawn = GameObject.FindGameObjectWithTag("PlayerSpawn");
		spawnerit = GameObject.FindGameObjectsWithTag("PlayerSpawn");
		// Uses the last element of the tagged array. At least one PlayerSpawn object must exist,
		// or index -1 throws.
		playerSpawn = spawnerit[spawnerit.Length-1];

		transform.position = playerSpawn.transform.position;
		boy.transform.position = playerSpawn.transform.position;

		// Setting the path target to the spawn point keeps the player from walking back to its old
		// target.
		boy.GetComponent<PlayerPath>().target = playerSpawn.transform.position;
	}
}
