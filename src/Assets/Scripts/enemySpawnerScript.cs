/*
 * Spawns at most one enemy, at this object's position and rotation, when the object awakes, and
 * picks it by a set of flags. Awake loads four of the prefabs from Resources by path before it
 * makes the choice. The other prefab fields keep whatever was assigned to them. Awake checks the
 * flags in a fixed order, and the first true flag wins.
 */
using UnityEngine;

public class enemySpawnerScript : MonoBehaviour
{

    /// <summary>
    /// Prefab references; ratMan, stumpy, ghost and wolf are never loaded in this class.
    /// </summary>
    public GameObject castleGuardPrefab;
    public GameObject ratManPrefab;
    public GameObject stumpyPrefab;
    public GameObject ghostPrefab;
    public GameObject wolfPrefab;
    public GameObject lurkerPrefab;
    public GameObject rabbitPrefab;
    public GameObject boomer;
    /// <summary>
    /// Spawn flags, checked in the order of the chain in Awake; for example, guardSpawn and
    /// lurkerSpawn both true spawns only a guard, and no true flag spawns nothing.
    /// </summary>
    public bool guardSpawn;
    public bool ratManSpawn;
    public bool lurkerSpawn;
    public bool stumpySpawn;
    public bool ghostSpawn;
    public bool wolfSpawn;
    public bool rabbitSpawn;
    public bool bossBoomerSpawn;

    // Use this for initialization
    void Start()
    {
        // Start runs after Awake, so these reloads of the same paths come after the spawn and do
        // not change it.
        castleGuardPrefab = (GameObject)Resources.Load("Characters/Prefabs/CastleGuard_PREFAB");
        lurkerPrefab = (GameObject)Resources.Load("Characters/Prefabs/Lurker_PREFAB");
        rabbitPrefab = (GameObject)Resources.Load("Characters/Prefabs/RabbitThing_PREFAB", typeof(GameObject));
        boomer = (GameObject)Resources.Load("Characters/Prefabs/Bosses/Guardian_Boomer_PREFAB", typeof(GameObject));
    }

    void Awake()
    {
        // These loads come before the flag checks, so these four prefabs are set when Instantiate
        // needs them.
        castleGuardPrefab = (GameObject)Resources.Load("Characters/Prefabs/CastleGuard_PREFAB", typeof(GameObject));
        lurkerPrefab = (GameObject)Resources.Load("Characters/Prefabs/Lurker_PREFAB", typeof(GameObject));
        rabbitPrefab = (GameObject)Resources.Load("Characters/Prefabs/RabbitThing_PREFAB", typeof(GameObject));
        boomer = (GameObject)Resources.Load("Characters/Prefabs/Bosses/Guardian_Boomer_PREFAB", typeof(GameObject));
        if (guardSpawn) {
            Instantiate(castleGuardPrefab, transform.position, transform.rotation);
        }
        else if (ratManSpawn) {
            Instantiate(ratManPrefab, transform.position, transform.rotation);
        }
        else if (stumpySpawn) {
            Instantiate(stumpyPrefab, transform.position, transform.rotation);
        }
        else if (ghostSpawn) {
            Instantiate(ghostPrefab, transform.position, transform.rotation);
        }
        else if (wolfSpawn) {
            Instantiate(wolfPrefab, transform.position, transform.rotation);
        }
        else if (lurkerSpawn) {
            Instantiate(lurkerPrefab, transform.position, transform.rotation);
        }
        else if (rabbitSpawn) {
            Instantiate(rabbitPrefab, transform.position, transform.rotation);
        }
        else if (bossBoomerSpawn) {
            Debug.Log("Instantiating boss");
            Instantiate(boomer, transform.position, transform.rotation);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
