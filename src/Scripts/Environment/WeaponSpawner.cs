/*
 * Drops one random weapon pickup on Start, chosen evenly from six prefabs and created at this
 * object's position and rotation.
 */
using UnityEngine;

public class WeaponSpawner : MonoBehaviour 
{
    public GameObject blowpipe;
    public GameObject drum;
    public GameObject hammer;
    public GameObject quarterstaff;
    public GameObject slingshot;
    public GameObject sword;
    public int spawner;

    void Start()
    {
        blowpipe = (GameObject)Resources.Load("pickUpsWeapon/WeaponPickUp_Blowpipe", typeof(GameObject));
        drum = (GameObject)Resources.Load("pickUpsWeapon/WeaponPickUp_Drum", typeof(GameObject));
        hammer = (GameObject)Resources.Load("pickUpsWeapon/WeaponPickUp_Hammer", typeof(GameObject));
        quarterstaff = (GameObject)Resources.Load("pickUpsWeapon/WeaponPickUp_QuarterStaff", typeof(GameObject));
        slingshot = (GameObject)Resources.Load("pickUpsWeapon/WeaponPickUp_Slingshot", typeof(GameObject));
        sword = (GameObject)Resources.Load("pickUpsWeapon/WeaponPickUp_Sword", typeof(GameObject));
        Spawn();
    }

    void Spawn()
    {
        // Random.Range(1, 7) returns 1 to 6, so each weapon has a one-in-six chance: 6 blowpipe, 5
        // drum, 4 hammer, 3 quarterstaff, 2 slingshot, 1 sword.
        spawner = (Random.Range(1, 7));
        switch(spawner)
        {
            case 6:
                // This overload sets position and rotation at creation. No parent is assigned, so
                // the pickup sits at the scene root and stays if the spawner is destroyed; its
                // name keeps the "(Clone)" suffix.
                Instantiate(blowpipe, transform.position, transform.rotation);
                break;
            case 5:
                Instantiate(drum, transform.position, transform.rotation);
                break;
            case 4:
                Instantiate(hammer, transform.position, transform.rotation);
                break;
            case 3:
                Instantiate(quarterstaff, transform.position, transform.rotation);
                break;
            case 2:
                Instantiate(slingshot, transform.position, transform.rotation);
                break;
            case 1:
                Instantiate(sword, transform.position, transform.rotation);
                break;
            default:
                break;
        }
    }
}
