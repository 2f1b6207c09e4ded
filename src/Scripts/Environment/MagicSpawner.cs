/*
 * Places one magic power-up on Start, a spell book or a spell scroll with equal chance. It goes at
 * this object's position and rotation as its child, and the spawner itself is never removed.
 */
using UnityEngine;

public class MagicSpawner : MonoBehaviour 
{
    public GameObject spellBook;
    public GameObject spellScroll;
    public int spawner;

    void Start()
    {
        spellBook = (GameObject)Resources.Load("powerUpsMagic/PowerUp_SpellBook", typeof(GameObject));
        spellScroll = (GameObject)Resources.Load("powerUpsMagic/PowerUp_SpellScroll", typeof(GameObject));
        Spawn();
    }

    void Spawn()
    {
        // Integer Random.Range excludes the upper bound, so 2 means the book and 1 the scroll,
        // each 50% of the time.
        spawner = (Random.Range(1, 3));
        switch(spawner)
        {
            case 2:
                GameObject spellBookSpawned = Instantiate(spellBook) as GameObject;
                spellBookSpawned.transform.position = transform.position;
                spellBookSpawned.transform.rotation = transform.rotation;
                // Parenting keeps the pose just copied from the spawner.
                spellBookSpawned.transform.parent = transform;
                break;
            case 1:
                GameObject spellScrollSpawned = Instantiate(spellScroll) as GameObject;
                spellScrollSpawned.transform.position = transform.position;
                spellScrollSpawned.transform.rotation = transform.rotation;
                spellScrollSpawned.transform.parent = transform;
                break;
            default:
                break;
        }
    }
    
    void Update() {
        
    }
}
