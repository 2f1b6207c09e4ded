using UnityEngine;
using System.Collections;

using UnityEngine.UI;

// This script shows the level name on the layout - may or may not have flavor text
public class LevelNameText : MonoBehaviour {
	
	/// <summary>
	/// The three animators and thisText are overwritten in Start, so values set in the inspector
	/// are replaced. powerUpText and powerUpDescriptionText must be assigned before Start, which
	/// reads their animators.
	/// </summary>
	public Animator anim;
	public Animator animP;
	public Animator animPD;
	public Text thisText;
	public Text powerUpText;
	public Text powerUpDescriptionText;
	
	// Find the required parts
	void Start () {
		
		// Animator
		anim = GetComponent<Animator>();
		
		// Powerup Animator
		animP = powerUpText.GetComponent<Animator>();
		
		// Powerup Description Animator
		animPD = powerUpDescriptionText.GetComponent<Animator>();
		
		// The text of this thing
		thisText = GetComponent<Text>();
		
		// Set the text to blank to start
		thisText.text = string.Empty;
	}
	
	//Calls the coroutine
	public void ShowLevelName () {
		// Started by name so the run belongs to this behaviour; StopAllCoroutines in Reset, or
		// StopCoroutine with the same name, ends it.
		StartCoroutine("ShowLevelNameCoroutine");
	}
	
	//Waits a little bit then displays LevelName
	public IEnumerator WaitAndShowLevelName () {		
		// The name shows 2 s after this call and hides 6 s after it, since ShowLevelNameCoroutine
		// holds it for 4 s.
		yield return new WaitForSeconds(2f);
			StartCoroutine("ShowLevelNameCoroutine");
	}
	
	// Shows the text
	public IEnumerator ShowLevelNameCoroutine() {
		
		// Show text on layout
		anim.SetBool("showText", true);
		
		// Wait
		yield return new WaitForSeconds(4f);
		
		// Hide the text
		anim.SetBool("showText", false);
	}
	
	// Shows you got a spell
	public IEnumerator GotWindWalkText ()
	{
		// Callers start this with StartCoroutine. If they start it on another behaviour, Reset
		// here cannot stop it, and it still clears its bools 4 s later. A second call within those
		// 4 s overwrites both texts, and the first call's timer still clears showText and its own
		// colour when it ends.
		powerUpText.text = "Active Spell: Windwalk";
		powerUpDescriptionText.text = "Make enemies ignore you for 5 seconds.";
		// Each entry raises one colour bool on animP plus showText on animPD; the hide step must
		// clear that same colour bool, or the colour stays set.
		animP.SetBool("showPurpleText", true);
		animPD.SetBool("showText", true);
		
		// Wait
		yield return new WaitForSeconds(4f);
		
		// Hide the text
		animPD.SetBool("showText", false);
		animP.SetBool("showPurpleText", false);
	}
	
	// Shows you got a spell
	public IEnumerator GotAncientArmorText ()
	{
		powerUpText.text = "Active Spell: Ancient Armor";
		powerUpDescriptionText.text = "Shield yourself from the next hit.";
		animP.SetBool("showBlueText", true);
		animPD.SetBool("showText", true);
		
		// Wait
		yield return new WaitForSeconds(4f);
		
		// Hide the text
		animP.SetBool("showBlueText", false);
		animPD.SetBool("showText", false);
	}
	
	// Shows you got a spell
	public IEnumerator GotTribalTrapText ()
	{
		powerUpText.text = "Active Spell: Tribal Trap";
		powerUpDescriptionText.text = "Enemies caught in the trap are unable to move or attack for 5 seconds.";
		animP.SetBool("showBlueText", true);
		animPD.SetBool("showText", true);
		
		// Wait
		yield return new WaitForSeconds(4f);
		
		// Hide the text
		animP.SetBool("showBlueText", false);
		animPD.SetBool("showText", false);
	}
	
	// Shows you got a spell
	public IEnumerator GotSoulShockText ()
	{
		powerUpText.text = "Active Spell: Soul Shock";
		powerUpDescriptionText.text = "Damage the enemies' souls, halving their health.";
		animP.SetBool("showPinkText", true);
		animPD.SetBool("showText", true);
		
		// Wait
		yield return new WaitForSeconds(4f);
		
		// Hide the text
		animP.SetBool("showPinkText", false);
		animPD.SetBool("showText", false);
	}
	
	// Shows you got a spell
	public IEnumerator GotBarbaricBlow ()
	{
		powerUpText.text = "Active Spell: Barbaric Blow";
		powerUpDescriptionText.text = "Attack as if you had full stamina.";
		animP.SetBool("showOrangeText", true);
		animPD.SetBool("showText", true);
		
		// Wait
		yield return new WaitForSeconds(4f);
		
		// Hide the text
		animP.SetBool("showOrangeText", false);
		animPD.SetBool("showText", false);
	}
	
	// Shows you got a spell
	public IEnumerator GotRuneOfReflection ()
	{
		powerUpText.text = "Active Spell: Rune of Reflection";
		powerUpDescriptionText.text = "Reflect next instance of damage taken back to the enemy.";
		animP.SetBool("showBlueText", true);
		animPD.SetBool("showText", true);
		
		// Wait
		yield return new WaitForSeconds(4f);
		
		// Hide the text
		animP.SetBool("showBlueText", false);
		animPD.SetBool("showText", false);
	}
	
	// Shows you got a passive effect
	public IEnumerator GotDetectTrapsText ()
	{
		powerUpText.text = "Passive Effect: Track Traps";
		powerUpDescriptionText.text = "Traps glow red.";
		animP.SetBool("showRedText", true);
		animPD.SetBool("showText", true);
		
		// Wait
		yield return new WaitForSeconds(4f);
		
		// Hide the text
		animP.SetBool("showRedText", false);
		animPD.SetBool("showText", false);
	}
	
	// Shows you got a passive effect
	public IEnumerator GotDetectSecretsText ()
	{
		powerUpText.text = "Passive Effect: See Secrets";
		powerUpDescriptionText.text = "Secrets glow yellow.";
		animP.SetBool("showOrangeText", true);
		animPD.SetBool("showText", true);
		
		// Wait
		yield return new WaitForSeconds(4f);
		
		// Hide the text
		animP.SetBool("showOrangeText", false);
		animPD.SetBool("showText", false);
	}
	
	// Shows you got a passive effect
	public IEnumerator GotAreaAttackText ()
	{
		powerUpText.text = "Passive Effect: Area Attack";
		powerUpDescriptionText.text = "Your basic attacks have an area of effect.";
		animPD.SetBool("showText", true);
		animP.SetBool("showOrangeText", true);
		
		// Wait
		yield return new WaitForSeconds(4f);
		
		// Hide the text
		animP.SetBool("showOrangeText", false);
		animPD.SetBool("showText", false);
	}
	
	// Shows you got a passive effect
	public IEnumerator GotLightLegged ()
	{
		powerUpText.text = "Passive Effect: Light-legged ";
		powerUpDescriptionText.text = "You don't trigger traps";
		animPD.SetBool("showText", true);
		animP.SetBool("showBlueText", true);
		
		// Wait
		yield return new WaitForSeconds(4f);
		
		// Hide the text
		animP.SetBool("showBlueText", false);
		animPD.SetBool("showText", false);
	}
	
	// Shows you got a passive effect
	public IEnumerator GotGuardsx2 ()
	{
		powerUpText.text = "Passive Effect: Swordsman ";
		powerUpDescriptionText.text = "Deal +1 damage to knights";
		animPD.SetBool("showText", true);
		animP.SetBool("showRedText", true);
		
		// Wait
		yield return new WaitForSeconds(4f);
		
		// Hide the text
		animP.SetBool("showRedText", false);
		animPD.SetBool("showText", false);
	}
	// Shows you got a passive effect
	public IEnumerator GotRatsx2 ()
	{
		powerUpText.text = "Passive Effect: Exterminator ";
		powerUpDescriptionText.text = "Deal +1 damage to rats";
		animPD.SetBool("showText", true);
		animP.SetBool("showBlueText", true);
		
		// Wait
		yield return new WaitForSeconds(4f);
		
		// Hide the text
		animP.SetBool("showBlueText", false);
		animPD.SetBool("showText", false);
	}
	
	// Shows you got a passive effect
	public IEnumerator GotGhostsx2 ()
	{
		powerUpText.text = "Passive Effect: Vanquisher ";
		powerUpDescriptionText.text = "Deal +1 damage to ghosts";
		animPD.SetBool("showText", true);
		animP.SetBool("showPurpleText", true);
		
		// Wait
		yield return new WaitForSeconds(4f);
		
		// Hide the text
		animP.SetBool("showPurpleText", false);
		animPD.SetBool("showText", false);
	}
	
	// Resets the text
	public void Reset () {
		// Clears every bool any coroutine here can set, all five colours included, since the
		// caller can't tell which colour is up.
		anim.SetBool("showText", false);
		animP.SetBool("showPurpleText", false);
		animP.SetBool("showRedText", false);
		animP.SetBool("showBlueText", false);
		animP.SetBool("showPinkText", false);
		animP.SetBool("showOrangeText", false);
		animPD.SetBool("showText", false);
		thisText.text = string.Empty;
		powerUpText.text = string.Empty;
		powerUpDescriptionText.text = string.Empty;
		// Stopping also drops a pending WaitAndShowLevelName, which would otherwise show the name
		// again once its 2 s wait ends.
		StopAllCoroutines();
	}
}
