/*
 * An upgrade pickup. On player contact, a combat upgrade calls GivePassive, which raises maxHP and
 * grants a random passive from PassiveManager's pool. A magic upgrade calls GiveSpell, which
 * raises maxMP and grants a random spell, or AncientArmor in the tutorial. Each grant plays a
 * sound, spawns an effect, records GameStats and triggers narration lines. Start finds every scene
 * object these steps use, by name. An object named DealCanvas takes the other path: it lowers the
 * max instead and is not destroyed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PowerUp : MonoBehaviour 
{
	public GameObject player;
	public VitalManager playerVitalScript;
	VitalCircle playerVitalCircleScript;
	SpellManager spellScript;
	PassiveManager passiveScript;
	
	public GameObject levelNameTextObject;
	LevelNameText levelNameTextScript;
	
	public bool thisIsCombatUpgrade;
	public bool thisIsMagicUpgrade;
	public AudioClip orbSound;
	
	/// <summary>
	/// One-shot guards: each grant runs at most once per instance.
	/// </summary>
	public bool gaveSpell;
	public bool gavePassive;
	
	public bool audioPlaying;
	
	public GameObject combatUpgradeEffect;
	public GameObject magicUpgradeEffect;
	
	public GameObject narrationManager;
	public NarrationManager narrationManagerScript;
	public SetupLevelGen levelSetupScript;
	
	/// <summary>
	/// True while MyAudio owns a temporary AudioSource. While it is set, a grant skips its sound
	/// and the DestroyThis call.
	/// </summary>
	bool addedSource;
	public AudioClip mySound;
	public AudioClip mySound2;
	AudioSource mySource;
	SoundManager soundManagerScript;
	
	int rand;
	
	public GameObject ring;
	public GameObject myLight;
	
	//STATS
	public GameStats statScript;
	/// <summary>
	/// Shared by spells and passives. If one instance gives both, only the first grant updates the
	/// stats.
	/// </summary>
	public bool changedStats;
	
	public Text bindText1;
	public Text bindText2;
	public Text bindText3;
	public Text bindText4;
	public Text bindText5;
	public Text bindText6;
	
	void Start()
	{
		//dealer level
		if(GameObject.Find ("Player") != null)
		{
			player = GameObject.FindGameObjectWithTag("Player");
			spellScript = player.GetComponent<SpellManager>();
			passiveScript = player.GetComponent<PassiveManager>();
			playerVitalScript = player.GetComponent<VitalManager>();
			playerVitalCircleScript = player.GetComponent<PlayerMain>().circle.GetComponent<VitalCircle>();
		}
		
		//EVERYWHERE
		combatUpgradeEffect = (GameObject) Resources.Load("effects/combatUpgradeEffect", typeof(GameObject));
		magicUpgradeEffect = (GameObject) Resources.Load("effects/magicUpgradeEffect", typeof(GameObject));
		
		levelNameTextObject = GameObject.Find("LevelNameText");
		levelNameTextScript = levelNameTextObject.GetComponent<LevelNameText>();
		
		narrationManager = GameObject.Find("xNarrationManager");
		narrationManagerScript = narrationManager.GetComponent<NarrationManager>();
		levelSetupScript = GameObject.Find ("xManager").GetComponent<SetupLevelGen>();
		
		soundManagerScript = GameObject.Find ("xSoundManager").GetComponent<SoundManager>();
		
		mySound = (AudioClip)Resources.Load("sounds/SOrbUpgrade", typeof(AudioClip));
		mySound2 = (AudioClip)Resources.Load("sounds/MOrbUpgrade", typeof(AudioClip));

		//STATS
		statScript = GameObject.Find("StatsCanvas").GetComponent<GameStats>();

		// Up to six bind labels; a label is enabled for each spell slot in use.
		bindText1 = GameObject.Find("bindText1").GetComponent<Text>();
		bindText2 = GameObject.Find("bindText2").GetComponent<Text>();
		bindText3 = GameObject.Find("bindText3").GetComponent<Text>();
		bindText4 = GameObject.Find("bindText4").GetComponent<Text>();
		bindText5 = GameObject.Find("bindText5").GetComponent<Text>();
		bindText6 = GameObject.Find("bindText6").GetComponent<Text>();
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player") 
		{
			// Both flags may be set, in which case both grants run in this order.
			if (thisIsCombatUpgrade) 
			{
				GivePassive();
			}
			if (thisIsMagicUpgrade) 
			{
				GiveSpell();
			}
		}
	}
	
	public void GiveSpell()
	{
		if (!gaveSpell) 
		{
			// StartCoroutine runs MyAudio until its first yield, so addedSource is already true
			// when it returns. For example, DealCanvas calling GivePassive and then GiveSpell
			// skips this block the second time. thisIsMagicUpgrade is set first so MyAudio picks
			// the magic clip.
			if(!addedSource)
			{
				thisIsMagicUpgrade = true;
				StartCoroutine("MyAudio");
				if(name != "DealCanvas")
					StartCoroutine("DestroyThis");
			}
			
			if(name != "DealCanvas")
				playerVitalScript.maxMP++;
			// DealCanvas lowers maxMP and clamps curMP to it. For example, curMP 5 of maxMP 5
			// becomes 4 of 4.
			if(name == "DealCanvas")
			{
				playerVitalScript.maxMP--;
				if(playerVitalScript.curMP > playerVitalScript.maxMP)
					playerVitalScript.curMP = playerVitalScript.maxMP;
			}
			

			
			playerVitalCircleScript.UpdateVitalCircle();
			Instantiate(magicUpgradeEffect, this.transform.position, Quaternion.identity);
			
			if(!levelSetupScript.inTutorial)
			{
				// The integer Random.Range excludes its upper bound, so rand is a valid index; the
				// loop acts only at i == rand. With an empty pool Range returns 0, the loop does
				// not run and no spell is given, but the maxMP change and gaveSpell still happen.
				rand = Random.Range(0,spellScript.spellPool.Count);
				for (int i = 0; i < spellScript.spellPool.Count; i++) 
				{
					if(i == rand)
					{
						if(spellScript.spellPool[i] == "WindWalk")
						{
							levelNameTextScript.StartCoroutine("GotWindWalkText");
							spellScript.hasWindWalk = true;
							spellScript.UpdateSpells();
							spellScript.currentSpellNames.Add("WindWalk");

							//STATS
							if(!changedStats)
							{
								changedStats = true;
								// The spell is counted only while its name is still in
								// uniqueSpells. Removing it means a later copy of the same spell
								// adds nothing to spellsAcquired. Each spell branch repeats this
								// pattern.
								for (int j = 0; j < statScript.uniqueSpells.Count; j++) 
								{
									if(statScript.uniqueSpells[j] == "WindWalk")
									{
										statScript.spellsAcquired++;
										statScript.uniqueSpells.RemoveAt(j);

										if(!statScript.uniqueSpellsFound.Contains("WindWalk"))
											statScript.uniqueSpellsFound.Add("WindWalk");
									}
								}
							}
						}
						if(spellScript.spellPool[i] == "AncientArmor")
						{
							levelNameTextScript.StartCoroutine("GotAncientArmorText");
							spellScript.hasAncientArmor = true;
							spellScript.UpdateSpells();
							spellScript.currentSpellNames.Add("AncientArmor");

							//STATS
							if(!changedStats)
							{
								changedStats = true;
								for (int j = 0; j < statScript.uniqueSpells.Count; j++) 
								{
									if(statScript.uniqueSpells[j] == "AncientArmor")
									{
										statScript.spellsAcquired++;
										statScript.uniqueSpells.RemoveAt(j);

										if(!statScript.uniqueSpellsFound.Contains("AncientArmor"))
											statScript.uniqueSpellsFound.Add("AncientArmor");
									}
								}
							}
						}
						
						if(spellScript.spellPool[i] == "TribalTrap")
						{
							levelNameTextScript.StartCoroutine("GotTribalTrapText");
							spellScript.hasTribalTrap = true;
							spellScript.UpdateSpells();
							spellScript.currentSpellNames.Add("TribalTrap");

							//STATS
							if(!changedStats)
							{
								changedStats = true;
								for (int j = 0; j < statScript.uniqueSpells.Count; j++) 
								{
									if(statScript.uniqueSpells[j] == "TribalTrap")
									{
										statScript.spellsAcquired++;
										statScript.uniqueSpells.RemoveAt(j);

										if(!statScript.uniqueSpellsFound.Contains("TribalTrap"))
											statScript.uniqueSpellsFound.Add("TribalTrap");
									}
								}
							}
						}
						
						if(spellScript.spellPool[i] == "SoulShock")
						{
							levelNameTextScript.StartCoroutine("GotSoulShockText");
							spellScript.hasSoulShock = true;
							spellScript.UpdateSpells();
							spellScript.currentSpellNames.Add("SoulShock");

							//STATS
							if(!changedStats)
							{
								changedStats = true;
								for (int j = 0; j < statScript.uniqueSpells.Count; j++) 
								{
									if(statScript.uniqueSpells[j] == "SoulShock")
									{
										statScript.spellsAcquired++;
										statScript.uniqueSpells.RemoveAt(j);

										if(!statScript.uniqueSpellsFound.Contains("SoulShock"))
											statScript.uniqueSpellsFound.Add("SoulShock");
									}
								}
							}
						}
						
						if(spellScript.spellPool[i] == "BarbaricBlow")
						{
							levelNameTextScript.StartCoroutine("GotBarbaricBlow");
							spellScript.hasBarbaricBlow = true;
							spellScript.UpdateSpells();
							spellScript.currentSpellNames.Add("BarbaricBlow");

							//STATS
							if(!changedStats)
							{
								changedStats = true;
								for (int j = 0; j < statScript.uniqueSpells.Count; j++) 
								{
									if(statScript.uniqueSpells[j] == "BarbaricBlow")
									{
										statScript.spellsAcquired++;
										statScript.uniqueSpells.RemoveAt(j);

										if(!statScript.uniqueSpellsFound.Contains("BarbaricBlow"))
											statScript.uniqueSpellsFound.Add("BarbaricBlow");
									}
								}
							}
						}
				
						if(spellScript.spellPool[i] == "RuneOfReflection")
						{
							levelNameTextScript.StartCoroutine("GotRuneOfReflection");
							spellScript.hasRuneOfReflection = true;
							spellScript.UpdateSpells();
							spellScript.currentSpellNames.Add("RuneOfReflection");

							//STATS
							if(!changedStats)
							{
								changedStats = true;
								for (int j = 0; j < statScript.uniqueSpells.Count; j++) 
								{
									if(statScript.uniqueSpells[j] == "RuneOfReflection")
									{
										statScript.spellsAcquired++;
										statScript.uniqueSpells.RemoveAt(j);

										if(!statScript.uniqueSpellsFound.Contains("RuneOfReflection"))
											statScript.uniqueSpellsFound.Add("RuneOfReflection");
									}
								}
							}
						}
						// Removing the drawn name from the pool keeps the same spell from being
						// drawn again.
						spellScript.spellPool.RemoveAt(i);
						
						// Labels 1 to N are enabled, where N is the spell count capped at six; 3
						// spells enable labels 1 to 3.
						if(spellScript.currentSpellNames.Count >= 1) 			
							bindText1.enabled = true;
						if(spellScript.currentSpellNames.Count >= 2) 			
							bindText2.enabled = true;
						if(spellScript.currentSpellNames.Count >= 3) 			
							bindText3.enabled = true;
						if(spellScript.currentSpellNames.Count >= 4) 			
							bindText4.enabled = true;
						if(spellScript.currentSpellNames.Count >= 5) 			
							bindText5.enabled = true;
						if(spellScript.currentSpellNames.Count >= 6) 			
							bindText6.enabled = true;
					}
				}
			}
			
			// The tutorial always grants AncientArmor and shows the first label. It skips the
			// pool, the stats and the narration.
			if(levelSetupScript.inTutorial)
			{
				//Tutorial
				levelNameTextScript.StartCoroutine("GotAncientArmorText");
				spellScript.hasAncientArmor = true;
				spellScript.UpdateSpells();
				spellScript.currentSpellNames.Add("AncientArmor");
				bindText1.enabled = true;
			}
				
			
			if(name == "PowerUp_SpellBook" && !levelSetupScript.inTutorial)
				narrationManagerScript.SpellBookLines();
			if(name == "PowerUp_SpellScroll" && !levelSetupScript.inTutorial)
				narrationManagerScript.SpellScrollLines();
			
			gaveSpell = true;
		}
	}
	
	
	public void GivePassive()
	{
		if (!gavePassive) 
		{
			if(!addedSource)
			{
				thisIsCombatUpgrade = true;
				StartCoroutine("MyAudio");
				if(name != "DealCanvas")
					StartCoroutine("DestroyThis");
			}
			
			if(name != "DealCanvas")
				playerVitalScript.maxHP++;
			// The same DealCanvas reduction as GiveSpell, applied to HP: maxHP 5 with curHP 5
			// becomes 4 and 4.
			if(name == "DealCanvas")
			{
				playerVitalScript.maxHP--;
				if(playerVitalScript.curHP > playerVitalScript.maxHP)
					playerVitalScript.curHP = playerVitalScript.maxHP;
			}
			

			
			playerVitalCircleScript.UpdateVitalCircle();
			Instantiate(combatUpgradeEffect, this.transform.position, Quaternion.identity);
			
			// Same draw as GiveSpell: one index in [0, Count), nothing given from an empty pool.
			// Passive grants have no tutorial branch.
			rand = Random.Range(0,passiveScript.passivePool.Count);
			for (int i = 0; i < passiveScript.passivePool.Count; i++) 
			{
				if(i == rand)
				{
					if(passiveScript.passivePool[i] == "DetectTraps")
					{
						levelNameTextScript.StartCoroutine("GotDetectTrapsText");
						passiveScript.hasDetectTraps = true;
						passiveScript.UpdatePassives();
						passiveScript.currentPassiveNames.Add("DetectTraps");

						//STATS
						if(!changedStats)
						{
							changedStats = true;
							// Counted once per passive name, as in GiveSpell; after the name
							// leaves uniquePassives, later copies are not counted.
							for (int j = 0; j < statScript.uniquePassives.Count; j++) 
							{
								if(statScript.uniquePassives[j] == "DetectTraps")
								{
									statScript.passivesAcquired++;
									statScript.uniquePassives.RemoveAt(j);

									if(!statScript.uniquePassivesFound.Contains("DetectTraps"))
										statScript.uniquePassivesFound.Add("DetectTraps");
								}
							}
						}
					}
					if(passiveScript.passivePool[i] == "DetectSecrets")
					{
						levelNameTextScript.StartCoroutine("GotDetectSecretsText");
						passiveScript.hasDetectSecrets = true;
						passiveScript.UpdatePassives();
						passiveScript.currentPassiveNames.Add("DetectSecrets");

						//STATS
						if(!changedStats)
						{
							changedStats = true;
							for (int j = 0; j < statScript.uniquePassives.Count; j++) 
							{
								if(statScript.uniquePassives[j] == "DetectSecrets")
								{
									statScript.passivesAcquired++;
									statScript.uniquePassives.RemoveAt(j);

									if(!statScript.uniquePassivesFound.Contains("DetectSecrets"))
										statScript.uniquePassivesFound.Add("DetectSecrets");
								}
							}
						}
					}
					if(passiveScript.passivePool[i] == "AreaAttack")
					{
						levelNameTextScript.StartCoroutine("GotAreaAttackText");
						passiveScript.hasAreaAttack = true;
						passiveScript.UpdatePassives();
						passiveScript.currentPassiveNames.Add("AreaAttack");

						//STATS
						if(!changedStats)
						{
							changedStats = true;
							for (int j = 0; j < statScript.uniquePassives.Count; j++) 
							{
								if(statScript.uniquePassives[j] == "AreaAttack")
								{
									statScript.passivesAcquired++;
									statScript.uniquePassives.RemoveAt(j);

									if(!statScript.uniquePassivesFound.Contains("AreaAttack"))
										statScript.uniquePassivesFound.Add("AreaAttack");
								}
							}
						}
					}

					if(passiveScript.passivePool[i] == "LightLegged")
					{
						levelNameTextScript.StartCoroutine("GotLightLegged");
						passiveScript.hasLightLegged = true;
						passiveScript.UpdatePassives();
						passiveScript.currentPassiveNames.Add("LightLegged");

						//STATS
						if(!changedStats)
						{
							changedStats = true;
							for (int j = 0; j < statScript.uniquePassives.Count; j++) 
							{
								if(statScript.uniquePassives[j] == "LightLegged")
								{
									statScript.passivesAcquired++;
									statScript.uniquePassives.RemoveAt(j);

									if(!statScript.uniquePassivesFound.Contains("LightLegged"))
										statScript.uniquePassivesFound.Add("LightLegged");
								}
							}
						}
					}

					if(passiveScript.passivePool[i] == "Guardsx2")
					{
						levelNameTextScript.StartCoroutine("GotGuardsx2");
						passiveScript.hasGuardsx2 = true;
						passiveScript.UpdatePassives();
						passiveScript.currentPassiveNames.Add("Guardsx2");

						//STATS
						if(!changedStats)
						{
							changedStats = true;
							for (int j = 0; j < statScript.uniquePassives.Count; j++) 
							{
								if(statScript.uniquePassives[j] == "Guardsx2")
								{
									statScript.passivesAcquired++;
									statScript.uniquePassives.RemoveAt(j);

									if(!statScript.uniquePassivesFound.Contains("Guardsx2"))
										statScript.uniquePassivesFound.Add("Guardsx2");
								}
							}
						}
					}
					if(passiveScript.passivePool[i] == "Ratsx2")
					{
						levelNameTextScript.StartCoroutine("GotRatsx2");
						passiveScript.hasRatsx2 = true;
						passiveScript.UpdatePassives();
						passiveScript.currentPassiveNames.Add("Ratsx2");

						//STATS
						if(!changedStats)
						{
							changedStats = true;
							for (int j = 0; j < statScript.uniquePassives.Count; j++) 
							{
								if(statScript.uniquePassives[j] == "Ratsx2")
								{
									statScript.passivesAcquired++;
									statScript.uniquePassives.RemoveAt(j);

									if(!statScript.uniquePassivesFound.Contains("Ratsx2"))
										statScript.uniquePassivesFound.Add("Ratsx2");
								}
							}
						}
					}
					if(passiveScript.passivePool[i] == "Ghostsx2")
					{
						levelNameTextScript.StartCoroutine("GotGhostsx2");
						passiveScript.hasGhostsx2 = true;
						passiveScript.UpdatePassives();
						passiveScript.currentPassiveNames.Add("Ghostsx2");

						//STATS
						if(!changedStats)
						{
							changedStats = true;
							for (int j = 0; j < statScript.uniquePassives.Count; j++) 
							{
								if(statScript.uniquePassives[j] == "Ghostsx2")
								{
									statScript.passivesAcquired++;
									statScript.uniquePassives.RemoveAt(j);

									if(!statScript.uniquePassivesFound.Contains("Ghostsx2"))
										statScript.uniquePassivesFound.Add("Ghostsx2");
								}
							}
						}
					}
					// Removing the drawn passive keeps it from coming back in a later draw.
					passiveScript.passivePool.RemoveAt(i);
				}
			}
			// Unlike GiveSpell, the passive narration below also runs in the tutorial.
			gavePassive = true;
			
			if(name == "PowerUp_Totem")
				narrationManagerScript.TotemLines();
			
			if(name == "PowerUp_Talisman")
				narrationManagerScript.TalismanLines();
		}
	}
	
	/// <summary>
	/// A fresh AudioSource is added for each grant. If both upgrade flags are set, the magic clip
	/// wins because it is assigned second.
	/// </summary>
	public IEnumerator MyAudio()
	{
		if(!addedSource)
		{
			addedSource = true;
			AudioSource newMySource = gameObject.AddComponent<AudioSource>();
			if(thisIsCombatUpgrade)
				newMySource.clip = mySound;
			if(thisIsMagicUpgrade)
				newMySource.clip = mySound2;
			
			soundManagerScript.ChangeVolume();
			
			newMySource.Play();
			mySource = newMySource;
			
			yield return new WaitForSeconds(mySource.clip.length);
			// After the clip ends the source is removed and addedSource is cleared so a later
			// grant can play again. If the parent is destroyed first, the coroutine stops with it.
			mySource.clip = null;
			Destroy(mySource);
			addedSource = false;
			
			yield return null;
		}
	}

	/// <summary>
	/// The ring, light and mesh are hidden, and the collider is disabled so the player cannot
	/// trigger the pickup again. The object stays alive for 3.5 s so the upgrade sound can play,
	/// then the parent is destroyed; ring, myLight and a parent must all exist.
	/// </summary>
	IEnumerator DestroyThis()
	{
		ring.SetActive(false);
		myLight.SetActive(false);
		GetComponent<MeshRenderer>().enabled = false;
		GetComponent<SphereCollider>().enabled = false;
		yield return new WaitForSeconds(3.5f);
		Destroy(transform.parent.gameObject);
	}
}
