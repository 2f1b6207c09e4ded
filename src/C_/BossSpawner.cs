/*
 * Loads seven boss prefabs from Resources and instantiates every one whose spawn flag is set,
 * once, at startup. Each spawned boss is placed at this spawner's position. Start fills the prefab
 * fields and then calls Spawn, so the flags must be set before Start runs; changing them later
 * spawns nothing more. Several flags may be set together, and all the selected bosses then appear
 * on the same point.
 */
using UnityEngine;

public class BossSpawner : MonoBehaviour
{
  /// <summary>
  /// The prefab fields are public, but Start overwrites each one with a Resources load, so values
  /// assigned in the inspector are replaced. A path that does not resolve leaves the field null,
  /// and the matching spawn then fails.
  /// </summary>
  public GameObject boomer;
  public GameObject spinner;
  public GameObject gasser;
  public GameObject driller;
  public GameObject drillerB;
  public GameObject finalBossHat;
  public GameObject finalBossEye;

  /// <summary>
  /// Spawn flags are read only inside Spawn, which runs once from Start.
  /// </summary>
  public bool spawnBoomer;
  public bool spawnSpinner;
  public bool spawnGasser;
  public bool spawnDriller;
  public bool spawnDrillerB;
  public bool spawnFinalBossHat;
  public bool spawnFinalBossEye;

  // Use this for initialization
  void Start()
  {
    boomer = (GameObject)Resources.Load("enemies/Guardian_Boomer(Parent)", typeof(GameObject));
    spinner = (GameObject)Resources.Load("enemies/Guardian_Spinner(Parent)", typeof(GameObject));
    gasser = (GameObject)Resources.Load("enemies/Guardian_Gasser(Parent)", typeof(GameObject));
    driller = (GameObject)Resources.Load("enemies/Guardian_Driller(Parent)", typeof(GameObject));
    drillerB = (GameObject)Resources.Load("enemies/Guardian_DrillerB(Parent)", typeof(GameObject));
    finalBossHat = (GameObject)Resources.Load("enemies/Guardian_Final_Hat(Parent)", typeof(GameObject));
    finalBossEye = (GameObject)Resources.Load("enemies/Guardian_Final_Eye(Parent)", typeof(GameObject));
    Spawn();
  }

  void Spawn()
  {
    if (spawnBoomer)
    {
      GameObject boomerS;
      boomerS = Instantiate(boomer) as GameObject;
      // Renaming the clone drops the "(Clone)" suffix that Unity appends, so the clone carries the
      // same name as its prefab.
      boomerS.name = "Guardian_Boomer(Parent)";
      boomerS.transform.position = transform.position;
      // The first three bosses get an identity rotation whatever the spawner's orientation.
      boomerS.transform.rotation = Quaternion.Euler(0, 0, 0);
    }
    if (spawnSpinner)
    {
      GameObject spinnerS;
      spinnerS = Instantiate(spinner) as GameObject;
      spinnerS.name = "Guardian_Spinner(Parent)";
      spinnerS.transform.position = transform.position;
      spinnerS.transform.rotation = Quaternion.Euler(0, 0, 0);
    }
    if (spawnGasser)
    {
      GameObject gasserS;
      gasserS = Instantiate(gasser) as GameObject;
      gasserS.name = "Guardian_Gasser(Parent)";
      gasserS.transform.position = transform.position;
      gasserS.transform.rotation = Quaternion.Euler(0, 0, 0);
    }
    if (spawnDriller)
    {
      GameObject drillerS;
      drillerS = Instantiate(driller) as GameObject;
      drillerS.name = "Guardian_Driller(Parent)";
      drillerS.transform.position = transform.position;
      // The driller and every boss after it copy the spawner's rotation instead, so rotating the
      // spawner turns them.
      drillerS.transform.rotation = this.transform.rotation;
    }
    if (spawnDrillerB)
    {
      GameObject drillerSB;
      drillerSB = Instantiate(drillerB) as GameObject;
      drillerSB.name = "Guardian_DrillerB(Parent)";
      drillerSB.transform.position = transform.position;
      drillerSB.transform.rotation = this.transform.rotation;
    }
    if (spawnFinalBossHat)
    {
      GameObject finalBossHatS;
      finalBossHatS = Instantiate(finalBossHat) as GameObject;
      finalBossHatS.name = "Guardian_Final_Hat(Parent)";
      finalBossHatS.transform.position = transform.position;
      finalBossHatS.transform.rotation = this.transform.rotation;
    }
    if (spawnFinalBossEye)
    {
      GameObject finalBossEyeS;
      finalBossEyeS = Instantiate(finalBossEye) as GameObject;
      finalBossEyeS.name = "Guardian_Final_Eye(Parent)";
      finalBossEyeS.transform.position = transform.position;
      finalBossEyeS.transform.rotation = this.transform.rotation;
    }
  }
}
