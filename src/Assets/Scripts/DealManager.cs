/*
 * Runs a once-per-level offer drawn at random from a pool of seven named effects, shows it with
 * take and leave buttons, and records each accepted effect as a flag plus an icon on the spell
 * canvas. ShowDeal draws the offer into rand and offeredDeal and fills the text. Update keeps the
 * panel in step with the pause menu while dealShowing is set. TakeDeal reads those same two fields
 * to apply the effect, update GameStats, remove the entry from dealPool, run narration and place
 * the icon through UpdateDeals. LeaveDeal only hides the panel. NextLevelDealSetup re-arms the
 * offer while keeping taken effects, and ClearDeals resets everything and refills the pool.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class DealManager : MonoBehaviour {
	
	/// <summary>
	/// The background is toggled with SetActive, while the buttons and texts below are toggled
	/// through their enabled flags.
	/// </summary>
	public GameObject dealBGImage;
	
	//Main buttons
	public Image leaveButtonImage;
	public Image takeButtonImage;
	/// <summary>
	/// Single button shown in place of take and leave once dealTaken is set.
	/// </summary>
	public Image leaveButton2Image;
	//text
	public Text leaveText;
	public Text takeText;
	public Text leave2Text;
	
	public Text dealText;
	public Text actualDealText;
	public Text takeOrLeaveText;
	
	private DealManager dealManagerScript;
	public NarrationManager narrationManagerScript;
	public PauseMenu pauseMenuScript;
	
	public Canvas spellCanvas;
	
	//Details
	public bool hasDoubleDmg;
		/// <summary>
		/// Each has-flag is set by TakeDeal and cleared only by ClearDeals. Its IconAdded partner
		/// stops UpdateDeals from spawning a second icon for the same effect.
		/// </summary>
		public bool doubleDmgIconAdded;
		public Image doubleDmgIcon;
	public bool hasDmgFromMp;
		public bool dmgFromMpIconAdded;
		public Image dmgFromMpIcon;
	public bool hasOnlyStaminaOrbs;
		public bool onlyStaminaOrbsIconAdded;
		public Image onlyStaminaOrbsIcon;
	public bool hasOnlyMagicOrbs;
		public bool onlyMagicOrbsIconAdded;
		public Image onlyMagicOrbsIcon;
	public bool hasDmgFromMissingSp;
		public bool dmgFromMissingSpIconAdded;
		public Image dmgFromMissingSpIcon;
	
	public Image extraSpellIcon;
		public bool hasExtraSpell;
		public bool extraSpellIconAdded;
	
	public Image extraPassiveIcon;
		public bool hasExtraPassive;
		public bool extraPassiveIconAdded;
		
	
	//Icons setup
	private int xOffset;
	public int xOffset0;
	public int xOffset1;
	public int xOffset2;
	public int xOffset3;
	public int xOffset4;
	public int xOffset5;
	
	/// <summary>
	/// Index into dealPool chosen by ShowDeal and reused by TakeDeal to remove that entry. The pool
	/// must not change between the two calls, or a different entry is removed.
	/// </summary>
	public int rand;
	
	/// <summary>
	/// Icons in the order their deals were accepted. A deal's position here picks its horizontal
	/// slot.
	/// </summary>
	public List<Image> currentDealsIconList = new List<Image>();
	
	public GameObject[] allDealIcons;
 
	/// <summary>
	/// Deals that can still be offered. TakeDeal removes the taken one, so it is not offered again
	/// until ClearDeals refills the list.
	/// </summary>
	public List<string> dealPool = new List<string>();
	public List<string> currentDealNames = new List<string>();
	
	/// <summary>
	/// dealShown means ShowDeal has already run for this level, dealChosen means an offer has been
	/// drawn, and dealShowing means the panel should be open, which Update re-asserts every frame.
	/// </summary>
	public bool dealShown;
	public bool dealChosen;
	public bool dealTaken;
	public bool dealShowing;
	
	public bool gamePaused;
	
	public string offeredDeal;
	
	public GameStats statScript;
	/// <summary>
	/// Guards the stats update inside one TakeDeal call and is cleared at the end of that call.
	/// </summary>
	public bool changedStats;
	
	public PowerUp powerUpScript;
	
	// Use this for initialization
	void Start () {
		
		// Everything starts hidden until ShowDeal opens it.
		dealBGImage.SetActive(false);
		
		leaveButtonImage.enabled = false;
		leaveText.enabled = false;
		
		takeButtonImage.enabled = false;
		takeText.enabled = false;
		
		leaveButton2Image.enabled = false;
		leave2Text.enabled = false;
		
		// These lookups by object name require objects with those exact names and components in
		// the scene, or the later calls fail.
		narrationManagerScript = GameObject.Find("xNarrationManager").GetComponent<NarrationManager>();
		pauseMenuScript = GameObject.Find("PauseMenuCanvas").GetComponent<PauseMenu>();
		statScript = GameObject.Find("StatsCanvas").GetComponent<GameStats>();
		powerUpScript = GetComponent<PowerUp>();
	}
	
	// Update is called once per frame
	void Update () {
		
		// Pausing hides the whole panel every frame. The next block restores it once the game is
		// unpaused, provided dealShowing is still set.
		if (pauseMenuScript.gamePaused) {
			dealBGImage.SetActive(false);
			
			leaveButtonImage.enabled = false;
			leaveText.enabled = false;
			
			takeButtonImage.enabled = false;
			takeText.enabled = false;
			
			leaveButton2Image.enabled = false;
			leave2Text.enabled = false;
		}
		
		if (!pauseMenuScript.gamePaused && dealShowing) {
			
			dealBGImage.SetActive(true);
			
			// Only the buttons for the current state are enabled here. The other set was already
			// turned off by ShowDeal or TakeDeal.
			if (!dealTaken) {
				leaveButtonImage.enabled = true;
				leaveText.enabled = true;
				
				takeButtonImage.enabled = true;
				takeText.enabled = true;
			}
			
			if (dealTaken) {
				leaveButton2Image.enabled = true;
				leave2Text.enabled = true;
			}
			
		}
	}
	
	public void ShowDeal() {
		
		//show screen etc							
			if (!dealShown) {
				
				//---------------------------------------------------------------------------------DECIDE DEAL---------------
				//only get deal here. if already seen, taken, or refused dpnt give out a new one
				
				if ( !dealChosen && !dealTaken ){
					// The integer overload excludes the upper bound, so rand falls in 0..Count-1.
					// With the full pool from ClearDeals, rand 3 selects "OnlyMagicOrbs".
					rand = Random.Range (0,dealPool.Count);
					
					//decide on the deal
					
					for ( int i = 0; i < dealPool.Count; i++) {
						// Only the entry at index rand can match. Because each branch copies a
						// known name, an entry outside the seven names leaves offeredDeal at its
						// previous value.
						if (i == rand) {
							if (dealPool[i] == "DoubleDmg") {
								offeredDeal = "DoubleDmg";
							}
							
							if (dealPool[i] == "DmgFromMp") {
								offeredDeal = "DmgFromMp";
							}
							
							if (dealPool[i] == "OnlyStaminaOrbs") {
								offeredDeal = "OnlyStaminaOrbs";
							}
							
							if (dealPool[i] == "OnlyMagicOrbs") {
								offeredDeal = "OnlyMagicOrbs";
							}
							
							if (dealPool[i] == "DmgFromMissingSp") {
								offeredDeal = "DmgFromMissingSp";
							}
							
							if (dealPool[i] == "ExtraSpell") {
								offeredDeal = "ExtraSpell";
							}
							
							if (dealPool[i] == "ExtraPassive") {
								offeredDeal = "ExtraPassive";
							}
						}	
					}
					// Marks the offer as drawn so that it is not redrawn until a reset clears this
					// flag.
					dealChosen = true;	
				}
				
				//-------------------------------------------------------------
				
				//text etc
				
				if (!dealTaken) {
					// The offer text is built from offeredDeal, so it also works for an offer
					// drawn earlier.
					dealText.text = "Here's the deal:";
					takeOrLeaveText.text = "Take it or leave it.";
					
					if (offeredDeal == "DoubleDmg") {
							actualDealText.text = "Deal and take double damage.";
					}
					
					if (offeredDeal == "DmgFromMp") {
							actualDealText.text = "Your damage comes from your magic instead of your stamina.";
					}
					
					if (offeredDeal == "OnlyStaminaOrbs") {
							actualDealText.text = "Find only stamina orbs.";
					}
					
					if (offeredDeal == "OnlyMagicOrbs") {
							actualDealText.text = "Find only magic orbs.";
					}
					
					if (offeredDeal == "DmgFromMissingSp") {
							actualDealText.text = "Your damage comes from the amount of stamina you're missing.";
					}
					
					if (offeredDeal == "ExtraSpell") {
							actualDealText.text = "Get a random extra spell now, but -1 maximum magic. ";
					}
					
					if (offeredDeal == "ExtraPassive") {
							actualDealText.text = "Get a random extra passive now, but -1 maximum stamina.";
					}
				}
				
				if (dealTaken) {
					// The upper bound is exclusive, so rand2 is 0 or 1 and each line is picked
					// with equal odds.
					int rand2 = Random.Range (0,2);
					if (rand2 == 0) {
						dealText.text = "Sorry, only one deal per customer.";
					}
					
					if (rand2 == 1) {
						dealText.text = "Pleasure doing business with you. ";
					}
					
					// Clears the offer lines so that only the closing remark remains.
					actualDealText.text = string.Empty;
					takeOrLeaveText.text = string.Empty;
				}
				
				
				//-------------------------------------------------------------
				
				//Button images etc
				
				if (!dealTaken) {
					// Set here as well as in Update, so the panel appears at once rather than on
					// the next frame.
					dealBGImage.SetActive(true);
				
					leaveButtonImage.enabled = true;
					leaveText.enabled = true;
					
					takeButtonImage.enabled = true;
					takeText.enabled = true;
					
					leaveButton2Image.enabled = false;
					leave2Text.enabled = false;
				}
				
				if (dealTaken) {
					dealBGImage.SetActive(true);
				
					leaveButtonImage.enabled = false;
					leaveText.enabled = false;
					
					takeButtonImage.enabled = false;
					takeText.enabled = false;
					
					leaveButton2Image.enabled = true;
					leave2Text.enabled = true;
				}
				
				//-------------------------------------------------------------
				
				//Only at the end
				
				dealShown = true;
				dealShowing = true;
			}
	}
	
	/// <summary>
	/// Hides the panel and clears dealShowing without touching dealChosen, dealTaken or the pool.
	/// The offered entry therefore stays in dealPool, and since dealShown remains set, ShowDeal
	/// does not reopen the panel this level.
	/// </summary>
	public void LeaveDeal() {
		dealBGImage.SetActive(false);
			
			leaveButtonImage.enabled = false;
			leaveText.enabled = false;
				
			takeButtonImage.enabled = false;
			takeText.enabled = false;
				
			leaveButton2Image.enabled = false;
			leave2Text.enabled = false;
			
			dealShowing = false;
	}
	
	/// <summary>
	/// Applies offeredDeal, then removes the pool entry at rand and runs narration. It finishes
	/// with UpdateDeals so the new effect's icon is placed. It expects ShowDeal to have set rand
	/// and offeredDeal first.
	/// </summary>
	public void TakeDeal() {
		dealBGImage.SetActive(false);
			
			leaveButtonImage.enabled = false;
			leaveText.enabled = false;
				
			takeButtonImage.enabled = false;
			takeText.enabled = false;
			
			//-----------------------------ACTUAL EFFECTS-----------
			
			if (offeredDeal == "DoubleDmg") {
				
				// Each branch sets its effect flag and appends the name. Only ExtraSpell and
				// ExtraPassive also grant something immediately, through PowerUp.
				hasDoubleDmg = true;
				
				currentDealNames.Add("DoubleDmg");
				
				//change stats
				if (!changedStats) {
					changedStats = true;
					
					// dealsMade rises only when the name is still in statScript.uniqueDeals, and
					// the name is then removed. Taking the same deal again after a ClearDeals
					// therefore adds nothing to dealsMade, and uniqueDealsMade holds each name at
					// most once.
					for (int c = 0; c < statScript.uniqueDeals.Count; c++) {
						if (statScript.uniqueDeals[c] == "DoubleDmg") {
							statScript.dealsMade += 1;
							
							statScript.uniqueDeals.RemoveAt(c);	
							if ( !statScript.uniqueDealsMade.Contains("DoubleDmg") ) {
								statScript.uniqueDealsMade.Add ("DoubleDmg");
							}
						}
					}
				}
			}
			
			if (offeredDeal == "DmgFromMp") {
				
				hasDmgFromMp = true;
				
				currentDealNames.Add("DmgFromMp");
				
				//change stats
				if (!changedStats) {
					changedStats = true;
					
					for (int b = 0; b < statScript.uniqueDeals.Count; b++) {
						if (statScript.uniqueDeals[b] == "DmgFromMp") {
							statScript.dealsMade += 1;
							
							statScript.uniqueDeals.RemoveAt(b);	
							if ( !statScript.uniqueDealsMade.Contains("DmgFromMp") ) {
								statScript.uniqueDealsMade.Add ("DmgFromMp");
							}
						}
					}
				}
			}
			
			if (offeredDeal == "OnlyStaminaOrbs") {
				
				hasOnlyStaminaOrbs = true;
				
				currentDealNames.Add("OnlyStaminaOrbs");
				
				//change stats
				if (!changedStats) {
					changedStats = true;
					
					for (int d = 0; d < statScript.uniqueDeals.Count; d++) {
						if (statScript.uniqueDeals[d] == "OnlyStaminaOrbs") {
							statScript.dealsMade += 1;
							
							statScript.uniqueDeals.RemoveAt(d);	
							if ( !statScript.uniqueDealsMade.Contains("OnlyStaminaOrbs") ) {
								statScript.uniqueDealsMade.Add ("OnlyStaminaOrbs");
							}
						}
					}
				}
			}
			
			if (offeredDeal == "OnlyMagicOrbs") {
				
				hasOnlyMagicOrbs = true;
				
				currentDealNames.Add("OnlyMagicOrbs");
				
				//change stats
				if (!changedStats) {
					changedStats = true;
					
					for (int e = 0; e < statScript.uniqueDeals.Count; e++) {
						if (statScript.uniqueDeals[e] == "OnlyMagicOrbs") {
							statScript.dealsMade += 1;
							
							statScript.uniqueDeals.RemoveAt(e);	
							if ( !statScript.uniqueDealsMade.Contains("OnlyMagicOrbs") ) {
								statScript.uniqueDealsMade.Add ("OnlyMagicOrbs");
							}
						}
					}
				}
			}
			
			if (offeredDeal == "DmgFromMissingSp") {
				
				hasDmgFromMissingSp = true;
				
				currentDealNames.Add("DmgFromMissingSp");
				
				//change stats
				if (!changedStats) {
					changedStats = true;
					
					for (int g = 0; g < statScript.uniqueDeals.Count; g++) {
						if (statScript.uniqueDeals[g] == "DmgFromMissingSp") {
							statScript.dealsMade += 1;
							
							statScript.uniqueDeals.RemoveAt(g);	
							if ( !statScript.uniqueDealsMade.Contains("DmgFromMissingSp") ) {
								statScript.uniqueDealsMade.Add ("DmgFromMissingSp");
							}
						}
					}
				}
			}
			
			if (offeredDeal == "ExtraSpell") {
				
				hasExtraSpell = true;
				
				currentDealNames.Add("ExtraSpell");
				
				// Grants the spell at the moment the deal is taken, not later when UpdateDeals
				// runs.
				powerUpScript.GiveSpell();
				
				//change stats
				if (!changedStats) {
					changedStats = true;
					
					for (int h = 0; h < statScript.uniqueDeals.Count; h++) {
						if (statScript.uniqueDeals[h] == "ExtraSpell") {
							statScript.dealsMade += 1;
							
							statScript.uniqueDeals.RemoveAt(h);	
							if ( !statScript.uniqueDealsMade.Contains("ExtraSpell") ) {
								statScript.uniqueDealsMade.Add ("ExtraSpell");
							}
						}
					}
				}
			}
			
			if (offeredDeal == "ExtraPassive") {
				
				hasExtraPassive = true;
				
				currentDealNames.Add("ExtraPassive");
				
				powerUpScript.GivePassive();
				
				//change stats
				if (!changedStats) {
					changedStats = true;
					
					for (int i = 0; i < statScript.uniqueDeals.Count; i++) {
						if (statScript.uniqueDeals[i] == "ExtraPassive") {
							statScript.dealsMade += 1;
							
							statScript.uniqueDeals.RemoveAt(i);	
							if ( !statScript.uniqueDealsMade.Contains("ExtraPassive") ) {
								statScript.uniqueDealsMade.Add ("ExtraPassive");
							}
						}
					}
				}
			}

			
			
			//----------------------------------------------------
		
			dealPool.RemoveAt( rand );
			// Marks the deal as taken for this level. NextLevelDealSetup clears the flag again for
			// the next level.
			dealTaken = true;
			
			dealShowing = false;
			
			// Narration runs before the icon is placed.
			narrationManagerScript.DealLines();
				
			UpdateDeals();
			// Cleared so that the next TakeDeal can record stats again.
			changedStats = false;
	}
	
	/// <summary>
	/// Full reset: clears every effect flag, icon-added flag and name list, and destroys every
	/// active object tagged DealIcon. It then refills dealPool in a fixed order, and rand values
	/// refer to that order.
	/// </summary>
	public void ClearDeals() {
		
		hasDoubleDmg = false;
		hasDmgFromMp = false;
		hasOnlyStaminaOrbs = false;
		hasOnlyMagicOrbs = false;
		hasDmgFromMissingSp = false;
		
		hasExtraSpell = false;
		hasExtraPassive = false;
		
		dealChosen = false;
		dealShown = false;
		dealTaken = false;
		
		currentDealsIconList.Clear();
		
		// The array is rebuilt on each call and only lists objects that are active when the call
		// runs.
		allDealIcons = GameObject.FindGameObjectsWithTag("DealIcon");
		
		foreach (GameObject deal in allDealIcons) {
			Destroy(deal);
		}
		
		dealPool.Clear();
		
		dealPool.Add("DoubleDmg");
		dealPool.Add("DmgFromMp");
		dealPool.Add("OnlyStaminaOrbs");
		dealPool.Add("OnlyMagicOrbs");
		dealPool.Add("DmgFromMissingSp");
		dealPool.Add("ExtraSpell");
		dealPool.Add("ExtraPassive");
		
		currentDealNames.Clear();
		
		doubleDmgIconAdded = false;
		dmgFromMpIconAdded = false;
		onlyStaminaOrbsIconAdded = false;
		onlyMagicOrbsIconAdded = false;
		dmgFromMissingSpIconAdded = false;
		
		extraSpellIconAdded = false;
		extraPassiveIconAdded = false;
	}
	
	
	/// <summary>
	/// Re-arms the offer for a new level while keeping effect flags, icons and the shrunken pool.
	/// Effects therefore carry over, and taken deals are not offered again.
	/// </summary>
	public void NextLevelDealSetup() {
		
		dealShown = false;
		dealChosen = false;
		dealTaken = false;
	}
	
	//Details
	
	public void UpdateDeals() {
		
		// Each block fires only for an effect that has been taken but has no icon yet. Because
		// TakeDeal sets one flag per call, normally a single block runs.
		if ( hasDoubleDmg && !doubleDmgIconAdded ) {
			
			currentDealsIconList.Add(doubleDmgIcon);
			doubleDmgIconAdded = true;
			
			// Finds the slot of the icon just added by matching its name. Because it was appended,
			// the slot equals Count-1, so the second accepted deal lands in slot 1 and uses
			// xOffset1.
			for (int i = 0; i < currentDealsIconList.Count; i++) {
				if ( currentDealsIconList[i].name == doubleDmgIcon.name) {
					
					if (i == 0 ) {
									xOffset = xOffset0; 
								} else if (i == 1) {
									xOffset = xOffset1;		
								} else if (i == 2) {
									xOffset = xOffset2;	
								} else if (i == 3) {
									xOffset = xOffset3;	
								} else if (i == 4) {
									xOffset = xOffset4;
								} else if (i == 5) {
									xOffset = xOffset5;					
								}
								
					// A copy is placed rather than the referenced image itself, which stays where
					// it is.
					var copy = Instantiate(currentDealsIconList[i]) as Image;
				
						// Passing false keeps the copy's local layout values instead of preserving
						// its world position under the new parent.
						copy.transform.SetParent(spellCanvas.transform, false);	

							var pos = copy.GetComponent<RectTransform>();
							// Only the vector type is borrowed from transform.position: x and y
							// are overwritten, and z is dropped when the value is assigned to the
							// two-component anchoredPosition. For xOffset1 = 60 the icon sits at
							// (-60, -40).
							var goPosition  = transform.position;
								goPosition.x = -xOffset;
								goPosition.y = -40;
							pos.anchoredPosition = goPosition;
				}
			}
			
		}
		
		
		
		if ( hasDmgFromMp && !dmgFromMpIconAdded ) {
			
			currentDealsIconList.Add(dmgFromMpIcon);
			dmgFromMpIconAdded = true;
			
			for (int i = 0; i < currentDealsIconList.Count; i++) {
				if ( currentDealsIconList[i].name == dmgFromMpIcon.name) {
					
					if (i == 0 ) {
									xOffset = xOffset0; 
								} else if (i == 1) {
									xOffset = xOffset1;		
								} else if (i == 2) {
									xOffset = xOffset2;	
								} else if (i == 3) {
									xOffset = xOffset3;	
								} else if (i == 4) {
									xOffset = xOffset4;
								} else if (i == 5) {
									xOffset = xOffset5;					
								}
								
					var copy = Instantiate(currentDealsIconList[i]) as Image;
				
						copy.transform.SetParent(spellCanvas.transform, false);	

							var pos = copy.GetComponent<RectTransform>();
							var goPosition  = transform.position;
								goPosition.x = -xOffset;
								goPosition.y = -40;
							pos.anchoredPosition = goPosition;
				}
			}
			
		}
		
		if ( hasOnlyStaminaOrbs && !onlyStaminaOrbsIconAdded ) {
			
			currentDealsIconList.Add(onlyStaminaOrbsIcon);
			onlyStaminaOrbsIconAdded = true;
			
			for (int i = 0; i < currentDealsIconList.Count; i++) {
				if ( currentDealsIconList[i].name == onlyStaminaOrbsIcon.name) {
					
					if (i == 0 ) {
									xOffset = xOffset0; 
								} else if (i == 1) {
									xOffset = xOffset1;		
								} else if (i == 2) {
									xOffset = xOffset2;	
								} else if (i == 3) {
									xOffset = xOffset3;	
								} else if (i == 4) {
									xOffset = xOffset4;
								} else if (i == 5) {
									xOffset = xOffset5;					
								}
								
					var copy = Instantiate(currentDealsIconList[i]) as Image;
				
						copy.transform.SetParent(spellCanvas.transform, false);	

							var pos = copy.GetComponent<RectTransform>();
							var goPosition  = transform.position;
								goPosition.x = -xOffset;
								goPosition.y = -40;
							pos.anchoredPosition = goPosition;
				}
			}
			
		}
		
		
		if ( hasOnlyMagicOrbs && !onlyMagicOrbsIconAdded ) {
			
			currentDealsIconList.Add(onlyMagicOrbsIcon);
			onlyMagicOrbsIconAdded = true;
			
			for (int i = 0; i < currentDealsIconList.Count; i++) {
				if ( currentDealsIconList[i].name == onlyMagicOrbsIcon.name) {
					
					if (i == 0 ) {
									xOffset = xOffset0; 
								} else if (i == 1) {
									xOffset = xOffset1;		
								} else if (i == 2) {
									xOffset = xOffset2;	
								} else if (i == 3) {
									xOffset = xOffset3;	
								} else if (i == 4) {
									xOffset = xOffset4;
								} else if (i == 5) {
									xOffset = xOffset5;					
								}
								
					var copy = Instantiate(currentDealsIconList[i]) as Image;
				
						copy.transform.SetParent(spellCanvas.transform, false);	

							var pos = copy.GetComponent<RectTransform>();
							var goPosition  = transform.position;
								goPosition.x = -xOffset;
								goPosition.y = -40;
							pos.anchoredPosition = goPosition;
				}
			}
			
		}
		
		
		if ( hasDmgFromMissingSp && !dmgFromMissingSpIconAdded ) {
			
			currentDealsIconList.Add(dmgFromMissingSpIcon);
			dmgFromMissingSpIconAdded = true;
			
			for (int i = 0; i < currentDealsIconList.Count; i++) {
				if ( currentDealsIconList[i].name == dmgFromMissingSpIcon.name) {
					
					if (i == 0 ) {
									xOffset = xOffset0; 
								} else if (i == 1) {
									xOffset = xOffset1;		
								} else if (i == 2) {
									xOffset = xOffset2;	
								} else if (i == 3) {
									xOffset = xOffset3;	
								} else if (i == 4) {
									xOffset = xOffset4;
								} else if (i == 5) {
									xOffset = xOffset5;					
								}
								
					var copy = Instantiate(currentDealsIconList[i]) as Image;
				
						copy.transform.SetParent(spellCanvas.transform, false);	

							var pos = copy.GetComponent<RectTransform>();
							var goPosition  = transform.position;
								goPosition.x = -xOffset;
								goPosition.y = -40;
							pos.anchoredPosition = goPosition;
				}
			}
			
		}
		
		if ( hasExtraSpell && !extraSpellIconAdded ) {
			
			currentDealsIconList.Add(extraSpellIcon);
			extraSpellIconAdded = true;
			
			for (int i = 0; i < currentDealsIconList.Count; i++) {
				if ( currentDealsIconList[i].name == extraSpellIcon.name) {
					
					if (i == 0 ) {
									xOffset = xOffset0; 
								} else if (i == 1) {
									xOffset = xOffset1;		
								} else if (i == 2) {
									xOffset = xOffset2;	
								} else if (i == 3) {
									xOffset = xOffset3;	
								} else if (i == 4) {
									xOffset = xOffset4;
								} else if (i == 5) {
									xOffset = xOffset5;					
								}
								
					var copy = Instantiate(currentDealsIconList[i]) as Image;
				
						copy.transform.SetParent(spellCanvas.transform, false);	

							var pos = copy.GetComponent<RectTransform>();
							var goPosition  = transform.position;
								goPosition.x = -xOffset;
								goPosition.y = -40;
							pos.anchoredPosition = goPosition;
				}
			}
		}
		
		
		
		if ( hasExtraPassive && !extraPassiveIconAdded ) {
			
			currentDealsIconList.Add(extraPassiveIcon);
			extraPassiveIconAdded = true;
			
			for (int i = 0; i < currentDealsIconList.Count; i++) {
				if ( currentDealsIconList[i].name == extraPassiveIcon.name) {
					
					if (i == 0 ) {
									xOffset = xOffset0; 
								} else if (i == 1) {
									xOffset = xOffset1;		
								} else if (i == 2) {
									xOffset = xOffset2;	
								} else if (i == 3) {
									xOffset = xOffset3;	
								} else if (i == 4) {
									xOffset = xOffset4;
								} else if (i == 5) {
									xOffset = xOffset5;					
								}
								
					var copy = Instantiate(currentDealsIconList[i]) as Image;
				
						copy.transform.SetParent(spellCanvas.transform, false);	

							var pos = copy.GetComponent<RectTransform>();
							var goPosition  = transform.position;
								goPosition.x = -xOffset;
								goPosition.y = -40;
							pos.anchoredPosition = goPosition;
				}
			}
		}
	}
}
