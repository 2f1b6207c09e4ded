/*
 * Each frame, derives fainted from the VitalManager's current HP, sets the notice and range flags
 * by comparing distanceToPlayer with noticeRange and attackRange, and copies two UI colours from
 * the options menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMain : MonoBehaviour 
{

    VitalManager vitalScript;

	public bool fainted;
	
	public bool mouseOver;
	public bool playerNoticed;
	public bool playerInRange;
	public bool markShown;
	
	
	public float distanceToPlayer;
	public float noticeRange;
	public float attackRange;
	public GameObject circle;
	public Image uiCircle;
	public Image magicCircle;
	
	
	VitalUI vitalUIScript;
	
	OptionsMenu optionsScript;
	
	void Start () 
	{
		vitalScript = GetComponent<VitalManager>();
		optionsScript = GameObject.Find ("OptionsCanvas").GetComponent<OptionsMenu>();
	}

	void Update () 
	{
		
		if(vitalScript.curHP <= 0)
		{
			fainted = true;
		}
		if(vitalScript.curHP > 0)
		{
			fainted = false;
		}
		
		
		// Example: with noticeRange 10, attackRange 2 and distance 5, playerNoticed becomes true
		// and playerInRange false. Nothing here clears playerNoticed once it is set.
		if(distanceToPlayer <= noticeRange)
		{
			playerNoticed = true;
		}
		
		if(distanceToPlayer <= attackRange)
		{
			playerInRange = true;
		}
		if(distanceToPlayer > attackRange)
		{
			playerInRange = false;
		}
		
		
		uiCircle.color = optionsScript.playerCircleColor;
		magicCircle.color = optionsScript.magicBarColor;
		
	}
}
