/*
 * Loads container, shrine and lore prefabs from Resources on Start and at once places them at this
 * object's position and rotation as its children. With none of the three special flags set, it
 * rolls one of four outcomes: one of two barrels, a box, or removal of the spawner itself. Each
 * set flag instead adds its own object, and several can be set together.
 */
using UnityEngine;

public class BarrelSpawner : MonoBehaviour 
{
    public GameObject barrelA;
    public GameObject barrelB;
    public GameObject box;
    public GameObject businessman;
    public GameObject shrine;
    public GameObject loreItem;
    public int spawner;
    public bool spawnBusinessman;
    public bool spawnShrine;
    public bool spawnLoreItem;
    public bool loreBook;
    public bool lorePoster;
    public int loreTitleIndex;
    public int loreIndex;
    
    void Start() 
    {
        // Assigning these in Start replaces anything set in the Inspector. A path that does not
        // resolve gives null, and the matching Instantiate below then fails.
        barrelA = (GameObject)Resources.Load("containers/BarrelA", typeof(GameObject));
        barrelB = (GameObject)Resources.Load("containers/BarrelB", typeof(GameObject));
        box = (GameObject)Resources.Load("containers/Box", typeof(GameObject));
        businessman = (GameObject)Resources.Load("containers/Businessman", typeof(GameObject));
        shrine = (GameObject)Resources.Load("effects/ShrineParent", typeof(GameObject));
        loreItem = (GameObject)Resources.Load("containers/LoreItem", typeof(GameObject));
        Spawn();
    }

    void Spawn()
    {
        if(spawnBusinessman == false && spawnShrine == false && spawnLoreItem == false)
        {
            // Integer Random.Range excludes its upper bound, so this yields 1 to 4 with equal
            // chance: 25% each for a box, BarrelB, BarrelA or no container.
            spawner = (Random.Range(1, 5));
            switch(spawner)
            {
                case 4:
                    // Destroy is deferred to the end of the frame, so the flag checks below still
                    // run; on this path all of them fail.
                    Destroy (gameObject);
                    break;
                case 3:
                    GameObject barrelSpawnedA = Instantiate(barrelA) as GameObject;
                    barrelSpawnedA.transform.position = transform.position;
                    barrelSpawnedA.transform.rotation = transform.rotation;
                    // Setting the parent after position and rotation keeps the world placement and
                    // ties the container's lifetime to this spawner.
                    barrelSpawnedA.transform.parent = transform;
                    break;
                case 2:
                    GameObject barrelSpawnedB = Instantiate(barrelB) as GameObject;
                    barrelSpawnedB.transform.position = transform.position;
                    barrelSpawnedB.transform.rotation = transform.rotation;
                    barrelSpawnedB.transform.parent = transform;
                    break;
                case 1:
                    GameObject boxSpawned = Instantiate(box) as GameObject;
                    boxSpawned.transform.position = transform.position;
                    boxSpawned.transform.rotation = transform.rotation;
                    boxSpawned.transform.parent = transform;
                    break;
                default:
                    Destroy (gameObject);
                    break;
            }   
        }
        if(spawnBusinessman == true)
        {
            GameObject businessmanSpawned = Instantiate(businessman) as GameObject;
            businessmanSpawned.transform.position = transform.position;
            businessmanSpawned.transform.rotation = transform.rotation;
            businessmanSpawned.transform.parent = transform;
        }
        if(spawnShrine == true)
        {
            GameObject shrineSpawned = Instantiate(shrine) as GameObject;
            shrineSpawned.transform.position = transform.position;
            shrineSpawned.transform.rotation = transform.rotation;
            // The new name drops the "(Clone)" suffix that Instantiate adds, so the object carries
            // the prefab's plain name.
            shrineSpawned.name = "ShrineParent";
            shrineSpawned.transform.parent = transform;
        }
        if(spawnLoreItem == true)
        {
            GameObject loreItemSpawned = Instantiate(loreItem) as GameObject;
            loreItemSpawned.transform.position = transform.position;
            loreItemSpawned.transform.rotation = transform.rotation;
            loreItemSpawned.name = "LoreItem";
            loreItemSpawned.transform.parent = transform;
            // The spawned lore prefab must carry a Barrel component, and both indices are copied
            // onto it.
            loreItemSpawned.GetComponent<Barrel>().loreTitleIndex = loreTitleIndex;
            loreItemSpawned.GetComponent<Barrel>().loreIndex = loreIndex;
            
            // The lore prefab holds both a Poster and a Book child. loreBook hides the poster,
            // lorePoster hides the book, and setting both hides both.
            if (loreBook == true)
            {
                loreItemSpawned.transform.Find ("Poster").gameObject.SetActive(false);
            }
            if (lorePoster == true)
            {
                loreItemSpawned.transform.Find ("Book").gameObject.SetActive(false);
            }
        }
    }

    void Update() 
    {
        
    }
}
