/*
 * Sits on spell effect prefabs. On the first Update after spawning it adds one to the GameStats
 * counter that matches the instance's clone name. Ancient Armor is not counted in the tutorial.
 */
using UnityEngine;

public class UpdateSpellStats : MonoBehaviour {

	public GameStats 					statScript;
	public bool							changedStats;

	private SetupLevelGen				levelSetupScript;

	// Use this for initialization
	void Start ()
	{
		levelSetupScript = 		GameObject.Find("xManager").GetComponent <SetupLevelGen>();
		statScript = 			GameObject.Find("StatsCanvas").GetComponent <GameStats>();
	}

	// Update is called once per frame
	void Update ()
	{
		// changedStats makes the count happen once per instance. Start has already run by this
		// first Update, so levelSetupScript is set.
		if(!changedStats)
		{
			changedStats = true;

			if(this.name == "Spell_Effect_Windwalk(Clone)")
			statScript.timesWindWalkUsed ++;

			if(this.name == "Spell_Effect_Ancient_Armor_PREFAB(Clone)" && !levelSetupScript.inTutorial)
			statScript.timesAncientArmorUsed ++;

			if(this.name == "Spell_Effect_Tribal_Trap_PREFAB(Clone)")
			statScript.timesTribalTrapUsed ++;

			if(this.name == "Spell_Effect_SoulShock(Clone)")
			statScript.timesSoulShockUsed ++;

			if(this.name == "Spell_Effect_BarbaricBlow(Clone)")
			statScript.timesBarbaricBlowUsed ++;

			if(this.name == "Spell_Effect_Rune_of_Reflection(Clone)")
			statScript.timesRuneOfReflectionUsed ++;
		}
	}
}
