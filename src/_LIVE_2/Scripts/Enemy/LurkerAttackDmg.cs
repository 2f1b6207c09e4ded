using UnityEngine;

/// <summary>
/// hasDamagedPlayer means each instance hurts the player or consumes ancient armor at most once.
/// </summary>
public class LurkerAttackDmg : MonoBehaviour 
{
	//variables for the player
	public GameObject player;
	private Animator anim;
	private PlayerAnimations playerAnimScript;
	private VitalManager playerVitalScript;
	public VitalUI playerVitalUIScript;
	private VitalCircle playerVitalCircleScript;
	private SpellManager spellScript;
	private DealManager dealScript;
	private SoundManager soundManagerScript;
	public bool hasDamagedPlayer;
	public GameObject hitEffect;
	public bool addedDmgSource;
	public AudioSource dmgSource;
	public AudioClip dmgSound;

	/*Name: Start
	Parameters: Nothing
	Return Type: Void
	Description: Called once when the script is initialized*/
	void Start() 
	{
		//getting references
		dealScript = GameObject.Find("DealCanvas").GetComponent<DealManager>();
		
		// player and spellScript are set only if an object named Player exists at start.
		if(GameObject.Find("Player") != null)
		{
			player = GameObject.FindGameObjectWithTag("Player");
			spellScript = player.GetComponent<SpellManager>();
		}	
	}

	/*Name: OnTriggerEnter
	Parameters: Collider other
	Return Type: Void
	Description: Called when something enters the trigger*/
	void OnTriggerEnter (Collider other) 
	{
		if(other.tag == "Player")
		{
			playerVitalScript = other.GetComponent<VitalManager>();
			playerVitalUIScript = playerVitalScript.vitalCanvas.GetComponent<VitalUI>();
			playerAnimScript = other.GetComponent<PlayerAnimations>();
			playerVitalCircleScript = other.GetComponent<PlayerMain>().circle.GetComponent<VitalCircle>();

			//if player is hit by attack from lurker
			if(!playerVitalScript.invincible && !playerAnimScript.sneaking && !spellScript.aaOn && !hasDamagedPlayer)
			{
				//if player doesnt have ancient armor take damage!
				if(!dealScript.hasDoubleDmg)
				{
					playerVitalScript.curHP--;
				}
				if(dealScript.hasDoubleDmg)
				{
					// With double damage, 2 HP is lost instead of 1.
					playerVitalScript.curHP -= 2;
				}
				// Vitals are refreshed both at once and through the UpdateVitals2 coroutine.
				playerVitalUIScript.UpdateVitals();
				playerVitalUIScript.StartCoroutine("UpdateVitals2");
				playerVitalCircleScript.UpdateVitalCircle();
				playerVitalScript.StartCoroutine("Flash");
				player.GetComponent<BoyAudio>().StartCoroutine("PlayerGotHitAudio");
				
				hasDamagedPlayer = true;
			}

			//if player has spells active!
			if(!hasDamagedPlayer)
			{
				if(spellScript.aaOn)
				{
					spellScript.AncientArmorD();
					hasDamagedPlayer = true;
				}
			}
		}
	}
}
