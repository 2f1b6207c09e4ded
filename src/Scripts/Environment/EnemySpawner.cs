/*
 * Places enemies on Start at this object's position. All ten enemy prefabs are loaded, then each
 * type whose flag is set is instantiated once, renamed and parented to this spawner. The flags are
 * independent, so one spawner can stack several different enemies on the same point, and with no
 * flag set it produces none. Rotation is not assigned, so each enemy keeps the rotation stored in
 * its prefab.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour 
{
    public GameObject rat;
    /// <summary>
    /// The three guard variants load from separate prefabs, and each has its own flag below.
    /// </summary>
    public GameObject guard;
    public GameObject guard2;
    public GameObject guard3;
    public GameObject ghost;
    public GameObject ghost2;
    public GameObject lurker;
    public GameObject king;
    public GameObject rabbit;
    public GameObject stumper;
    public int spawner;
    public bool spawnsRats = false;
    public bool spawnsGuards = false;
    public bool spawnsGuards2 = false;
    public bool spawnsGuards3 = false;
    public bool spawnsGhosts = false;
    public bool spawnsGhosts2 = false;
    public bool spawnsLurkers = false;
    public bool spawnsKings = false;
    public bool spawnsRabbits = false;
    public bool spawnsStumpers = false;
    
    void Start()
    {
        // Loading in Start overwrites any prefab assigned to these public fields in the Inspector.
        rat = (GameObject)Resources.Load("enemies/Rat(Parent)", typeof(GameObject));
        guard = (GameObject)Resources.Load("enemies/CastleGuard(Parent)", typeof(GameObject));
        guard2 = (GameObject)Resources.Load("enemies/CastleGuard2(Parent)", typeof(GameObject));
        guard3 = (GameObject)Resources.Load("enemies/CastleGuard3(Parent)", typeof(GameObject));
        ghost = (GameObject)Resources.Load("enemies/Ghost(Parent)", typeof(GameObject));
        ghost2 = (GameObject)Resources.Load("enemies/Ghost2(Parent)", typeof(GameObject));
        lurker = (GameObject)Resources.Load("enemies/Lurker(Parent)", typeof(GameObject));
        king = (GameObject)Resources.Load("enemies/CastleKing(Parent)", typeof(GameObject));
        rabbit = (GameObject)Resources.Load("enemies/RabbitThing(Parent)", typeof(GameObject));
        stumper = (GameObject)Resources.Load("enemies/Stumper(Parent)", typeof(GameObject));
        Spawn();
    }

    void Spawn()
    {
        // Each block runs in the same order: instantiate, move to this position, rename, then
        // parent.
        if(spawnsRats == true)
        {
            GameObject ratSpawned = Instantiate(rat) as GameObject;
            ratSpawned.transform.position = transform.position;
            // The new name removes the "(Clone)" suffix that Instantiate would append, giving each
            // instance a fixed name that is the same across spawners.
            ratSpawned.name = "Rat(Parent)";
            // Parenting keeps the world position set just above and makes the enemy a child of
            // this spawner, so it is destroyed with the spawner.
            ratSpawned.transform.parent = transform;
        }
        if(spawnsGuards == true)
        {
            GameObject guardSpawned = Instantiate(guard) as GameObject;
            guardSpawned.transform.position = transform.position;
            guardSpawned.name = "CastleGuard(Parent)";
            guardSpawned.transform.parent = transform;
        }
        if(spawnsGuards2 == true)
        {
            GameObject guard2Spawned = Instantiate(guard2) as GameObject;
            guard2Spawned.transform.position = transform.position;
            guard2Spawned.name = "CastleGuard2(Parent)";
            guard2Spawned.transform.parent = transform;
        }
        if(spawnsGuards3 == true)
        {
            GameObject guard3Spawned = Instantiate(guard3) as GameObject;
            guard3Spawned.transform.position = transform.position;
            guard3Spawned.name = "CastleGuard3(Parent)";
            guard3Spawned.transform.parent = transform;
        }
        // Ghost and Ghost2 are separate prefabs with separate flags, and both can spawn at once.
        if(spawnsGhosts == true)
        {
            GameObject ghostSpawned = Instantiate(ghost) as GameObject;
            ghostSpawned.transform.position = transform.position;
            ghostSpawned.name = "Ghost(Parent)";
            ghostSpawned.transform.parent = transform;
        }
        if(spawnsGhosts2 == true)
        {
            GameObject ghost2Spawned = Instantiate(ghost2) as GameObject;
            ghost2Spawned.transform.position = transform.position;
            ghost2Spawned.name = "Ghost2(Parent)";
            ghost2Spawned.transform.parent = transform;
        }
        if(spawnsLurkers == true)
        {
            GameObject lurkerSpawned = Instantiate(lurker) as GameObject;
            lurkerSpawned.transform.position = transform.position;
            lurkerSpawned.name = "Lurker(Parent)";
            lurkerSpawned.transform.parent = transform;
        }
        if(spawnsKings == true)
        {
            GameObject kingSpawned = Instantiate(king) as GameObject;
            kingSpawned.transform.position = transform.position;
            kingSpawned.name = "King(Parent)";
            kingSpawned.transform.parent = transform;
        }
        if(spawnsRabbits == true)
        {
            GameObject rabbitSpawned = Instantiate(rabbit) as GameObject;
            rabbitSpawned.transform.position = transform.position;
            rabbitSpawned.name = "RabbitThing(Parent)";
            rabbitSpawned.transform.parent = transform;
        }
        // The flags are read only during this single call from Start, so toggling them later
        // spawns no more enemies.
        if(spawnsStumpers == true)
        {
            GameObject stumperSpawned = Instantiate(stumper) as GameObject;
            stumperSpawned.transform.position = transform.position;
            stumperSpawned.name = "Stumper(Parent)";
            stumperSpawned.transform.parent = transform;
        }
    }
}
