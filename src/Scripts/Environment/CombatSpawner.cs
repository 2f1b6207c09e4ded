/*
 * Places one combat power-up on Start, picked evenly between the talisman and the totem. It goes
 * at this object's position and rotation and is parented to it. Unlike the chest spawner, it never
 * removes itself.
 */
using UnityEngine;

public class CombatSpawner : MonoBehaviour 
{
    public GameObject talisman;
    public GameObject totem;
    public int spawner;
    
    void Start()
    {
        talisman = (GameObject)Resources.Load("powerUpsCombat/PowerUp_Talisman", typeof(GameObject));
        totem = (GameObject)Resources.Load("powerUpsCombat/PowerUp_Totem", typeof(GameObject));
        Spawn();
    }

    void Spawn()
    {
        // The integer overload excludes 3, so 2 gives the talisman and 1 the totem, each half the
        // time.
        spawner = (Random.Range(1, 3));
        switch(spawner)
        {
            case 2:
                GameObject talismanSpawned = Instantiate(talisman) as GameObject;
                talismanSpawned.transform.position = transform.position;
                talismanSpawned.transform.rotation = transform.rotation;
                talismanSpawned.transform.parent = transform;
                break;
            case 1:
                GameObject totemSpawned = Instantiate(totem) as GameObject;
                totemSpawned.transform.position = transform.position;
                totemSpawned.transform.rotation = transform.rotation;
                totemSpawned.transform.parent = transform;
                break;
            default:
                break;
        }
    }
    
    void Update()
    {
        
    }
}
