using UnityEngine;

/// <summary>
/// This trigger only sets playerInSight on thisEnemy's EnemyMain, so thisEnemy must be assigned.
/// </summary>
public class EnemyVisionCone : MonoBehaviour
{
	//variables for the enemy
	public GameObject thisEnemy;
	public EnemyMain enemyScript;

	/*Name: Start
	Parameters: Nothing
	Return Type: Void
	Description: Called once when the enemy is initialized*/
	void Start() 
	{
		//initializing
		enemyScript = thisEnemy.GetComponent<EnemyMain>();
	}

	/*Name: OnTriggerStay
	Parameters: Collider other
	Return Type: Void
	Description: Called when an object is triggered by the enemy's vision cone collider*/
	void OnTriggerStay(Collider other) 
	{
		//if the object belongs to the player...
		if(other.gameObject.tag == "Player")
		{
			// This is set on every stay as well as on enter, so the flag turns true again if
			// something else clears it while the player is still inside.
			enemyScript.playerInSight = true;
		}
	}

	/*Name: OnTriggerEnter
	Parameters: Collider other
	Return Type: Void
	Description: Called when an object comes into contact
	with  the enemy's vision cone collider*/
	void OnTriggerEnter(Collider other) 
	{
		//if the object belongs to the player...
		if(other.gameObject.tag == "Player")
		{
			enemyScript.playerInSight = true;
		}
	}
	
	/*Name: OnTriggerExit
	Parameters: Collider other
	Return Type: Void
	Description: Called when an object exits the enemy's vision cone collider's range*/
	void OnTriggerExit(Collider other) 
	{
		//if the object belongs to the player...
		if(other.gameObject.tag == "Player")
		{
			// Leaving the cone clears the flag at once; nothing here delays it.
			enemyScript.playerInSight = false;
		}
	}
}
