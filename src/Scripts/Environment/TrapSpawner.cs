/*
 * Places traps chosen in the Inspector. Start loads six trap prefabs, then each trap whose flag is
 * true is created at this object's position and rotation and parented to it. Several flags can be
 * true at once, stacking traps on one point, and with none set nothing appears. The traps copy the
 * spawner's rotation, so turning the spawner turns the trap.
 */
using UnityEngine;

public class TrapSpawner : MonoBehaviour 
{
    public GameObject trap1;
    public GameObject trap1C;
    public GameObject trap1Double;
    public GameObject trap1DoubleC;
    public GameObject trapSpikes;
    public GameObject trapSpikesB;
    public bool spawnTrap1;
    public bool spawnTrap1C;
    public bool spawnTrap1Double;
    public bool spawnTrap1DoubleC;
    public bool spawnTrapSpikes;
    public bool spawnTrapSpikesB;
    
    void Start()
    {
        // The loads run before Spawn and replace any Inspector assignment. A path that fails to
        // resolve leaves null, which only causes an error if its flag is set.
        trap1 = (GameObject)Resources.Load("traps/Trap1", typeof(GameObject));
        trap1C = (GameObject)Resources.Load("traps/trap1C", typeof(GameObject));
        trap1Double = (GameObject)Resources.Load("traps/trap1Double", typeof(GameObject));
        trap1DoubleC = (GameObject)Resources.Load("traps/trap1DoubleC", typeof(GameObject));
        trapSpikes = (GameObject)Resources.Load("traps/Trap_WallSpikes", typeof(GameObject));
        trapSpikesB = (GameObject)Resources.Load("traps/Trap_WallSpikesB", typeof(GameObject));
        Spawn();
    }

    void Spawn()
    {
        if(spawnTrap1 == true)
        {
            GameObject trap1Spawned = Instantiate(trap1) as GameObject;
            trap1Spawned.transform.position = transform.position;
            // Rotation is copied first and the parent is set afterwards; reparenting keeps this
            // world pose.
            trap1Spawned.transform.rotation = transform.rotation;
            trap1Spawned.transform.parent = transform;
        }
        if(spawnTrap1C == true)
        {
            GameObject trap1CSpawned = Instantiate(trap1C) as GameObject;
            trap1CSpawned.transform.position = transform.position;
            trap1CSpawned.transform.rotation = transform.rotation;
            trap1CSpawned.transform.parent = transform;
        }
        if(spawnTrap1Double == true)
        {
            GameObject trap1DoubleSpawned = Instantiate(trap1Double) as GameObject;
            trap1DoubleSpawned.transform.position = transform.position;
            trap1DoubleSpawned.transform.rotation = transform.rotation;
            trap1DoubleSpawned.transform.parent = transform;
        }
        if(spawnTrap1DoubleC == true)
        {
            GameObject trap1DoubleCSpawned = Instantiate(trap1DoubleC) as GameObject;
            trap1DoubleCSpawned.transform.position = transform.position;
            trap1DoubleCSpawned.transform.rotation = transform.rotation;
            trap1DoubleCSpawned.transform.parent = transform;
        }
        // The wall-spike traps use the same steps as the others and can be combined with them.
        if(spawnTrapSpikes == true)
        {
            GameObject trapSpikesSpawned = Instantiate(trapSpikes) as GameObject;
            trapSpikesSpawned.transform.position = transform.position;
            trapSpikesSpawned.transform.rotation = transform.rotation;
            trapSpikesSpawned.transform.parent = transform;
        }
        if(spawnTrapSpikesB == true)
        {
            GameObject trapSpikesBSpawned = Instantiate(trapSpikesB) as GameObject;
            trapSpikesBSpawned.transform.position = transform.position;
            trapSpikesBSpawned.transform.rotation = transform.rotation;
            // As children, the traps are destroyed together with this spawner.
            trapSpikesBSpawned.transform.parent = transform;
        }
    }
}
