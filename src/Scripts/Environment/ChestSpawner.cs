/*
 * Gives a coin-flip chance of a chest. On Start it loads the Chest prefab and either places one at
 * this spot as a named child or removes the spawner object.
 */
using UnityEngine;

public class ChestSpawner : MonoBehaviour 
{
    public GameObject chest;
    public int spawner;

    void Start()
    {
        chest = (GameObject)Resources.Load("containers/Chest", typeof(GameObject));
        Spawn();
    }

    void Spawn()
    {
        // Random.Range(1, 3) returns 1 or 2, so each outcome has a 50% chance.
        spawner = (Random.Range(1, 3));
        switch(spawner)
        {
            case 2:
                Destroy(gameObject);
                break;
            case 1:
                GameObject chestSpawned = Instantiate(chest) as GameObject;
                chestSpawned.name = "Chest";
                chestSpawned.transform.position = transform.position;
                chestSpawned.transform.rotation = transform.rotation;
                chestSpawned.transform.parent = transform;
                break;
            default:
                Destroy(gameObject);
                break;
        }
    }
    
    void Update()
    {
        
    }
}
