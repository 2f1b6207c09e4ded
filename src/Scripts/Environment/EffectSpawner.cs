/*
 * Adds fixed weather and particle effects to a spot chosen in the Inspector. On Start all nine
 * effect prefabs are loaded, then every flag set to true instantiates its effect at this position
 * as a child. The flags are independent, so rain and snow can be layered on one spawner, and with
 * none set nothing is created. Each effect gets a world rotation of zero instead of the spawner's
 * rotation.
 */
using UnityEngine;

public class EffectSpawner : MonoBehaviour 
{
    /// <summary>
    /// These prefab references are private and are filled only by the loads in Start.
    /// </summary>
    GameObject fallingSand;
    GameObject insideRain;
    GameObject rain;
    GameObject rainSmaller;
    GameObject rainSmall;
    GameObject snowFall;
    GameObject snowFallHeavy;
    GameObject snowFallSmaller;
    GameObject snowFallFinalBoss;
    public bool spawnSandEffect = false;
    public bool spawnInsideRain = false;
    public bool spawnsRain = false;
    public bool spawnsRainSmaller = false;
    public bool spawnsRainSmall = false;
    public bool spawnsSnowFall = false;
    public bool spawnsSnowFallHeavy = false;
    public bool spawnsSnowFallSmaller = false;
    public bool spawnsSnowFallFinalBoss = false;
    
    void Start() 
    {
        // All nine prefabs are loaded even when their flags are false. A load that resolves to
        // null only causes an error if its flag is set.
        fallingSand = (GameObject)Resources.Load("effects/Falling_Sand_Effect_Parent", typeof(GameObject));
        insideRain = (GameObject)Resources.Load("effects/InsideRain", typeof(GameObject));
        rain = (GameObject)Resources.Load("effects/Rain", typeof(GameObject));
        rainSmaller = (GameObject)Resources.Load("effects/RainSmaller", typeof(GameObject));
        rainSmall = (GameObject)Resources.Load("effects/RainSmall", typeof(GameObject));
        snowFall = (GameObject)Resources.Load("effects/Snowfall", typeof(GameObject));
        snowFallHeavy = (GameObject)Resources.Load("effects/SnowfallHeavy", typeof(GameObject));
        snowFallSmaller = (GameObject)Resources.Load("effects/SnowfallSmaller", typeof(GameObject));
        snowFallFinalBoss = (GameObject)Resources.Load("effects/SnowfallFinalBoss", typeof(GameObject));
        Spawn();
    }

    void Spawn()
    {
        // Each block follows the same four steps: instantiate, place at this position, zero the
        // rotation, then parent.
        if(spawnSandEffect == true)
        {
            GameObject fallingSandSpawned = Instantiate(fallingSand) as GameObject;
            fallingSandSpawned.transform.position = transform.position;
            // Quaternion.Euler(0, 0, 0) is the identity rotation, so the effect stays
            // world-aligned whichever way the spawner faces.
            fallingSandSpawned.transform.rotation = Quaternion.Euler(0, 0, 0);
            // Reparenting keeps the world transform, so the effect stays axis-aligned under a
            // rotated spawner and is destroyed along with it.
            fallingSandSpawned.transform.parent = transform;
        }
        if(spawnInsideRain == true)
        {
            GameObject insideRainSpawned = Instantiate(insideRain) as GameObject;
            insideRainSpawned.transform.position = transform.position;
            insideRainSpawned.transform.rotation = Quaternion.Euler(0, 0, 0);
            insideRainSpawned.transform.parent = transform;
        }
        // The three rain variants are separate prefabs with separate flags, and setting more than
        // one spawns each of them.
        if(spawnsRain == true)
        {
            GameObject rainSpawned = Instantiate(rain) as GameObject;
            rainSpawned.transform.position = transform.position;
            rainSpawned.transform.rotation = Quaternion.Euler(0, 0, 0);
            rainSpawned.transform.parent = transform;
        }
        if(spawnsRainSmaller == true)
        {
            GameObject rainSmallerSpawned = Instantiate(rainSmaller) as GameObject;
            rainSmallerSpawned.transform.position = transform.position;
            rainSmallerSpawned.transform.rotation = Quaternion.Euler(0, 0, 0);
            rainSmallerSpawned.transform.parent = transform;
        }
        if(spawnsRainSmall == true)
        {
            GameObject rainSmallSpawned = Instantiate(rainSmall) as GameObject;
            rainSmallSpawned.transform.position = transform.position;
            rainSmallSpawned.transform.rotation = Quaternion.Euler(0, 0, 0);
            rainSmallSpawned.transform.parent = transform;
        }
        // The snowfall variants follow the same pattern, each switched on by its own flag.
        if(spawnsSnowFall == true)
        {
            GameObject snowFallSpawned = Instantiate(snowFall) as GameObject;
            snowFallSpawned.transform.position = transform.position;
            snowFallSpawned.transform.rotation = Quaternion.Euler(0, 0, 0);
            snowFallSpawned.transform.parent = transform;
        }
        if(spawnsSnowFallHeavy == true)
        {
            GameObject snowFallHeavySpawned = Instantiate(snowFallHeavy) as GameObject;
            snowFallHeavySpawned.transform.position = transform.position;
            snowFallHeavySpawned.transform.rotation = Quaternion.Euler(0, 0, 0);
            snowFallHeavySpawned.transform.parent = transform;
        }
        if(spawnsSnowFallSmaller == true)
        {
            GameObject snowFallSmallerSpawned = Instantiate(snowFallSmaller) as GameObject;
            snowFallSmallerSpawned.transform.position = transform.position;
            snowFallSmallerSpawned.transform.rotation = Quaternion.Euler(0, 0, 0);
            snowFallSmallerSpawned.transform.parent = transform;
        }
        // This is the last check. The flags are read only in this one call from Start, so changing
        // them later spawns nothing.
        if(spawnsSnowFallFinalBoss == true)
        {
            GameObject snowFallFinalBossSpawned = Instantiate(snowFallFinalBoss) as GameObject;
            snowFallFinalBossSpawned.transform.position = transform.position;
            snowFallFinalBossSpawned.transform.rotation = Quaternion.Euler(0, 0, 0);
            snowFallFinalBossSpawned.transform.parent = transform;
        }
    }
}
