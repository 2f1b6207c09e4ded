/*
 * Keeps the game's counters in public fields and writes them as text into the stats screen's Text
 * fields. UpdateStats first picks the most used of the six spells from their use counters and
 * stores its name in mostUsedSpell. Then it fills each label, showing the unique lists' counts
 * against fixed totals. Every Text field must be assigned before UpdateStats runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class GameStats : MonoBehaviour {

	public int enemiesDefeated;
	public int timesDied;
	public List<string> secretLetters = new List<string>();
	public int secretsFound;
	public List<string> uniqueSecretsFound = new List<string>();
	public int endReached;
	public int endOfDemoReached;

	public string lastDeathBy;
	public bool deathByAdded;
	public int deathsByGuard;
	public int deathsByRat;
	public int deathsByGhost;
	public int deathsByTraps;
	public int deathsByGuardian;

	public int containersOpened;
	public int orbsCollected;

	public int dealsMade;
	public List<string> uniqueDeals = new List<string>();
	public List<string> uniqueDealsMade = new List<string>();

	public int spellsAcquired;
	public string mostUsedSpell;
	public List<string> uniqueSpells = new List<string>();
	public List<string> uniqueSpellsFound = new List<string>();

	public List<string> uniquePassives = new List<string>();
	public int passivesAcquired;
	public List<string> uniquePassivesFound = new List<string>();

	public int timesWindWalkUsed;
	public int timesAncientArmorUsed;
	public int timesTribalTrapUsed;
	public int timesSoulShockUsed;
	public int timesBarbaricBlowUsed;
	public int timesRuneOfReflectionUsed;

	public int furthestLevelReached;

	public Text deathsText;
	public Text enemiesText;
	public Text containersText;
	public Text orbsText;
	public Text secretsText;
	public Text dealsText;
	public Text spellsText;
	public Text passivesText;
	public Text spellUsesText;
	public Text furthestLevelText;

	/// <summary>
	/// Indexed by furthestLevelReached: 0 is "Dream" and 5 is "Snow".
	/// </summary>
	string[] levelNames = { "Dream", "Dungeon", "Castle", "Woods", "Mines", "Snow" };

	//writes the counters into the stats screen
	public void UpdateStats () {
		// The two arrays must stay in the same order, because the index found in uses picks the
		// name in spells.
		int[] uses = { timesWindWalkUsed, timesAncientArmorUsed, timesTribalTrapUsed, timesSoulShockUsed, timesBarbaricBlowUsed, timesRuneOfReflectionUsed };
		string[] spells = { "Wind Walk", "Ancient Armor", "Tribal Trap", "Soul Shock", "Barbaric Blow", "Rune of Reflection" };
		int most = 0;
		// Index 0 is the first best, so the loop starts at 1. Strict > keeps the earliest spell on
		// a tie: uses {3,5,5,0,0,0} gives index 1, "Ancient Armor".
		for (int i = 1; i < uses.Length; i++) {
			if (uses[i] > uses[most]) {
				most = i;
			}
		}
		// When every counter is 0, most stays 0 and uses[0] is 0, so the label shows "none" rather
		// than "Wind Walk".
		mostUsedSpell = uses[most] > 0 ? spells[most] : "none";

		// The "Last fainted to" line is appended only when lastDeathBy is neither null nor empty.
		deathsText.text = "Times fainted: " + timesDied + "\nBy knights: " + deathsByGuard + "\nBy rats: " + deathsByRat + "\nBy ghosts: " + deathsByGhost
			+ "\nBy traps: " + deathsByTraps + "\nBy guardians: " + deathsByGuardian + (string.IsNullOrEmpty(lastDeathBy) ? "" : "\nLast fainted to " + lastDeathBy);
		enemiesText.text = "Enemies defeated: " + enemiesDefeated;
		containersText.text = "Containers opened: " + containersOpened;
		orbsText.text = "Orbs collected: " + orbsCollected;
		// These totals (3, 7, 6, 7) are written in the strings and do not follow the lists'
		// contents.
		secretsText.text = "Secrets found: " + secretsFound + " (" + uniqueSecretsFound.Count + "/3 unique)";
		dealsText.text = "Deals made: " + dealsMade + " (" + uniqueDealsMade.Count + "/7 unique)";
		spellsText.text = "Spells acquired: " + spellsAcquired + " (" + uniqueSpellsFound.Count + "/6 unique)";
		passivesText.text = "Passives acquired: " + passivesAcquired + " (" + uniquePassivesFound.Count + "/7 unique)";
		spellUsesText.text = "Wind Walk: " + timesWindWalkUsed + "\nAncient Armor: " + timesAncientArmorUsed + "\nTribal Trap: " + timesTribalTrapUsed
			+ "\nSoul Shock: " + timesSoulShockUsed + "\nBarbaric Blow: " + timesBarbaricBlowUsed + "\nRune of Reflection: " + timesRuneOfReflectionUsed
			+ "\nMost used: " + mostUsedSpell;
		// The clamp keeps the index inside the six names: 9 shows "Snow" and -1 shows "Dream".
		furthestLevelText.text = "Furthest level reached: " + levelNames[Mathf.Clamp(furthestLevelReached, 0, levelNames.Length - 1)];
	}
}
