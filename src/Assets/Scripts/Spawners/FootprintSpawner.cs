/*
 * Spawns snow footprint effects while PlayerAnimations reports running and roll-print effects
 * while it reports rolling, but only outside the main menu, dungeon and castle. Update tries to
 * start a spawn coroutine every frame. The reachedSpawnEnd flags make every extra start exit at
 * once, so only one footprint cycle and one roll cycle run at a time. Each print is one of three
 * prefab variants picked at random, rotated to match the Player-tagged object. A cycle that has
 * begun finishes even if the player stops running or rolling partway through.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FootprintSpawner : MonoBehaviour {

	private GameObject footprintSnowEffectL;
	private GameObject footprintSnowEffectL2;
	private GameObject footprintSnowEffectL3;
	
	private GameObject footprintSnowEffectR;
	private GameObject footprintSnowEffectR2;
	private GameObject footprintSnowEffectR3;
	
	private GameObject rollPrintSnowEffect;
	private GameObject rollPrintSnowEffect2;
	private GameObject rollPrintSnowEffect3;
	
	public Transform leftFootLocation;
	public Transform rightFootLocation;
	
	public float footprintOffset = 0.05f;
	
	public GameObject player;
	
	public bool reachedSpawnEnd;
	public bool reachedSpawnEnd2;
	
	private PlayerAnimations animScript;
	private SetupLevelGen levelSetupScript;
	private MainMenu mainMenuScript;
	
	void Start () {
	
		mainMenuScript = GameObject.Find ("MainMenuCanvas").GetComponent<MainMenu> ();
		
		footprintSnowEffectR = (GameObject)Resources.Load ("effects/Footprint_Snow_R_Effect_Parent", typeof(GameObject));
		footprintSnowEffectR2 = (GameObject)Resources.Load ("effects/Footprint_Snow_R2_Effect_Parent", typeof(GameObject));
		footprintSnowEffectR3 = (GameObject)Resources.Load ("effects/Footprint_Snow_R3_Effect_Parent", typeof(GameObject));
		
		footprintSnowEffectL = (GameObject)Resources.Load ("effects/Footprint_Snow_L_Effect_Parent", typeof(GameObject));
		footprintSnowEffectL2 = (GameObject)Resources.Load ("effects/Footprint_Snow_L2_Effect_Parent", typeof(GameObject));
		footprintSnowEffectL3 = (GameObject)Resources.Load ("effects/Footprint_Snow_L3_Effect_Parent", typeof(GameObject));
		
		rollPrintSnowEffect = (GameObject)Resources.Load ("effects/Rollprint_Snow_Effect_Parent", typeof(GameObject));
		rollPrintSnowEffect2 = (GameObject)Resources.Load ("effects/Rollprint2_Snow_Effect_Parent", typeof(GameObject));
		rollPrintSnowEffect3 = (GameObject)Resources.Load ("effects/Rollprint3_Snow_Effect_Parent", typeof(GameObject));

		animScript = GetComponent<PlayerAnimations>();
		
		levelSetupScript = GameObject.Find("xManager").GetComponent<SetupLevelGen>();
		
		player = GameObject.FindGameObjectWithTag("Player");
		
		// Both gates must start open, or no spawn coroutine would ever pass its first check.
		reachedSpawnEnd = true;
		reachedSpawnEnd2 = true;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!mainMenuScript.inMainMenu)
		{
		
			// StartCoroutine is called every frame while the condition holds. Overlapping calls
			// end immediately because of the reachedSpawnEnd gates.
			if(animScript.running && !levelSetupScript.inDungeon && !levelSetupScript.inCastle)
			{
				StartCoroutine("SpawnPrints");
			}
			if(animScript.rolling && !levelSetupScript.inDungeon && !levelSetupScript.inCastle)
			{
				StartCoroutine("SpawnRollPrint");
			}
			
		}
	
	}
	
	/// <summary>
	/// One roll cycle lasts 0.85 s: a 0.5 s wait, one print, then a 0.35 s wait before the gate
	/// reopens.
	/// </summary>
	public IEnumerator SpawnRollPrint () 
    {
        if (reachedSpawnEnd2)
		{	
			reachedSpawnEnd2 = false;
			
			yield return new WaitForSeconds(0.5f);
			
			// The roll print is placed at this component's own position, not at a foot, with y
			// fixed at 0.2.
			Vector3 temp = transform.position;
			temp.x = transform.position.x;
			temp.y = 0.2f;
			temp.z = transform.position.z;
			
			// The integer overload of Random.Range excludes its upper bound, so this yields 1, 2
			// or 3, one value for each prefab variant.
			int rand3 = Random.Range(1, 4);
			if(rand3 == 1)
			{
				GameObject newPrint = Instantiate(rollPrintSnowEffect) as GameObject;
				newPrint.transform.position = temp;
				newPrint.transform.rotation = player.transform.rotation;
			}
			if(rand3 == 2)
			{
				GameObject newPrint = Instantiate(rollPrintSnowEffect2) as GameObject;
				newPrint.transform.position = temp;
				newPrint.transform.rotation = player.transform.rotation;
			}
			if(rand3 == 3)
			{
				GameObject newPrint = Instantiate(rollPrintSnowEffect3) as GameObject;
				newPrint.transform.position = temp;
				newPrint.transform.rotation = player.transform.rotation;
			}

			yield return new WaitForSeconds(0.35f);
			
			reachedSpawnEnd2 = true;
			
		}
    }
	
	/// <summary>
	/// One footprint cycle places a right print 0.1 s in and a left print 0.2 s later, then reopens
	/// the gate. That gives roughly one pair of prints every 0.3 s while running.
	/// </summary>
	public IEnumerator SpawnPrints () 
    {
        if (reachedSpawnEnd)
		{	
			reachedSpawnEnd = false;
			
			yield return new WaitForSeconds(0.1f);
			
			int rand1 = Random.Range(1, 4);
			if(rand1 == 1)
			{
				GameObject newPrint = Instantiate(footprintSnowEffectR) as GameObject;
				newPrint.transform.position = rightFootLocation.position;
				newPrint.transform.rotation = player.transform.rotation;
			}
			if(rand1 == 2)
			{
				GameObject newPrint = Instantiate(footprintSnowEffectR2) as GameObject;
				newPrint.transform.position = rightFootLocation.position;
				newPrint.transform.rotation = player.transform.rotation;
			}
			if(rand1 == 3)
			{
				GameObject newPrint = Instantiate(footprintSnowEffectR3) as GameObject;
				newPrint.transform.position = rightFootLocation.position;
				newPrint.transform.rotation = player.transform.rotation;
			}

			yield return new WaitForSeconds(0.2f);
			
			int rand2 = Random.Range(1, 4);
			if(rand2 == 1)
			{
				GameObject newPrint = Instantiate(footprintSnowEffectL) as GameObject;
				newPrint.transform.position = leftFootLocation.position;
				newPrint.transform.rotation = player.transform.rotation;
			}
			if(rand2 == 2)
			{
				GameObject newPrint = Instantiate(footprintSnowEffectL2) as GameObject;
				newPrint.transform.position = leftFootLocation.position;
				newPrint.transform.rotation = player.transform.rotation;
			}
			if(rand2 == 3)
			{
				GameObject newPrint = Instantiate(footprintSnowEffectL3) as GameObject;
				newPrint.transform.position = leftFootLocation.position;
				newPrint.transform.rotation = player.transform.rotation;
			}
			
			reachedSpawnEnd = true;
			
		}
    }
}
