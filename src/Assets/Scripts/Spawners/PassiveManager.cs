/*
 * Tracks which passive abilities the player holds through the has flags and shows them in two
 * ways. Each frame, Update turns particle emission on or off for every object tagged Detection or
 * SDetection, according to hasDetectTraps and hasDetectSecrets. UpdatePassives appends the icon
 * template of each newly held passive to currentPassivesIconList and places a copy on spellCanvas,
 * using a horizontal offset chosen by its list index. The IconAdded flags make sure each icon is
 * placed only once until ClearPassives or ClearPassiveIcons resets them. ClearPassives resets the
 * held passives and refills passivePool, while ClearPassiveIcons destroys the placed icons but
 * keeps the held passives.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PassiveManager : MonoBehaviour {

	public Canvas spellCanvas;
	public List<Image> currentPassivesIconList = new List<Image>();
	
	/// <summary>
	/// This is scratch state shared by every placement block. It is only overwritten when the list
	/// index is between 0 and 5, so any other index reuses the previous icon's offset.
	/// </summary>
	int myOffset;
	public int myOffset0;
	public int myOffset1;
	public int myOffset2;
	public int myOffset3;
	public int myOffset4;
	public int myOffset5;
	
	
	public Image detectTrapsIcon;
	public Image detectSecretsIcon;
	public Image areaAttackIcon;
	
	public Image lightLeggedIcon;
	public Image guardsx2Icon;
	public Image ratsx2Icon;
	public Image ghostsx2Icon;
	public GameObject[] allPassiveIcons;
	
	public bool hasDetectTraps;
	public GameObject[] allDetection;
	public bool hasDetectSecrets;
	public GameObject[] allSDetection;
	public bool hasAreaAttack;
	public bool hasLightLegged;
	public bool hasGuardsx2;
	public bool hasRatsx2;
	public bool hasGhostsx2;
	
	public List<string> passivePool = new List<string>();
	public List<string> currentPassiveNames = new List<string>();
	
	public bool detectTrapsIconAdded;
	public bool detectSecretsIconAdded;
	public bool areaAttackIconAdded;
	public bool lightLeggedIconAdded;
	public bool guardsx2IconAdded;
	public bool ratsx2IconAdded;
	public bool ghostsx2IconAdded;


	void Start () {
	
		// Placing icons at Start shows any passives whose has flags were already set in the
		// inspector.
		UpdatePassives();
		
	}
	
	void Update () {
	
	
		// Tagged objects are looked up again every frame, so detection effects spawned later pick
		// up the current passive state without needing to register.
		allDetection = GameObject.FindGameObjectsWithTag("Detection");
		
		if(hasDetectTraps)
		{
			foreach (GameObject detection in allDetection)
			{
				detection.GetComponent<ParticleSystem>().enableEmission = true;
			}
		}
		else
		{
			foreach (GameObject detection in allDetection)
			{
				detection.GetComponent<ParticleSystem>().enableEmission = false;
			}
		}
		
		allSDetection = GameObject.FindGameObjectsWithTag("SDetection");
		
		if(hasDetectSecrets)
		{
			foreach (GameObject detection in allSDetection)
			{
				detection.GetComponent<ParticleSystem>().enableEmission = true;
			}
		}
		else
		{
			foreach (GameObject detection in allSDetection)
			{
				detection.GetComponent<ParticleSystem>().enableEmission = false;
			}
		}
		
	}
		
	public void UpdatePassives () 
	{
		
		//update all icons
		
		if(hasDetectTraps && !detectTrapsIconAdded)
		{
			currentPassivesIconList.Add(detectTrapsIcon);
			
			detectTrapsIconAdded = true;
			
			// The template was just appended, so the name search normally stops at the last index,
			// which becomes the icon's slot. Example: with one icon already listed, this icon gets
			// index 1, so x becomes myOffset1 and y becomes -100. If an earlier entry has the same
			// name, a copy is also placed at that entry's slot.
			for (int i = 0; i < currentPassivesIconList.Count; i++) 
			{
				if(currentPassivesIconList[i].name == detectTrapsIcon.name)
				{
					if(i == 0)
					{
						myOffset = myOffset0;
					}
					if(i == 1)
					{
						myOffset = myOffset1;
					}
					if(i == 2)
					{
						myOffset = myOffset2;
					}
					if(i == 3)
					{
						myOffset = myOffset3;
					}
					if(i == 4)
					{
						myOffset = myOffset4;
					}
					if(i == 5)
					{
						myOffset = myOffset5;
					}
				
					// The template is cloned and parented to the canvas with worldPositionStays
					// false, so it takes its layout from anchoredPosition. Only x and y of the
					// Vector3 are used for anchoredPosition.
					Image myImage = Instantiate (currentPassivesIconList[i]) as Image;
					myImage.transform.SetParent(spellCanvas.transform, false);
					RectTransform rect = myImage.GetComponent<RectTransform>();
					Vector3 temp = transform.position;
					temp.y = -100;
					temp.x = myOffset;
					rect.anchoredPosition = temp;
				
					
				}
			}
			
		}
		
		
		// The blocks run in a fixed order. When several passives are gained before one call, their
		// left-to-right slots follow this order, not the order in which they were gained.
		if(hasDetectSecrets && !detectSecretsIconAdded)
		{
			currentPassivesIconList.Add(detectSecretsIcon);
			
			detectSecretsIconAdded = true;
			
			for (int i = 0; i < currentPassivesIconList.Count; i++) 
			{
				if(currentPassivesIconList[i].name == detectSecretsIcon.name)
				{
					if(i == 0)
					{
						myOffset = myOffset0;
					}
					if(i == 1)
					{
						myOffset = myOffset1;
					}
					if(i == 2)
					{
						myOffset = myOffset2;
					}
					if(i == 3)
					{
						myOffset = myOffset3;
					}
					if(i == 4)
					{
						myOffset = myOffset4;
					}
					if(i == 5)
					{
						myOffset = myOffset5;
					}
				
					Image myImage = Instantiate (currentPassivesIconList[i]) as Image;
					myImage.transform.SetParent(spellCanvas.transform, false);
					RectTransform rect = myImage.GetComponent<RectTransform>();
					Vector3 temp = transform.position;
					temp.y = -100;
					temp.x = myOffset;
					rect.anchoredPosition = temp;
				
					
				}
			}
			
		}
		
		
		if(hasAreaAttack && !areaAttackIconAdded)
		{
			currentPassivesIconList.Add(areaAttackIcon);
			
			areaAttackIconAdded = true;
			
			for (int i = 0; i < currentPassivesIconList.Count; i++) 
			{
				if(currentPassivesIconList[i].name == areaAttackIcon.name)
				{
					if(i == 0)
					{
						myOffset = myOffset0;
					}
					if(i == 1)
					{
						myOffset = myOffset1;
					}
					if(i == 2)
					{
						myOffset = myOffset2;
					}
					if(i == 3)
					{
						myOffset = myOffset3;
					}
					if(i == 4)
					{
						myOffset = myOffset4;
					}
					if(i == 5)
					{
						myOffset = myOffset5;
					}
				
					Image myImage = Instantiate (currentPassivesIconList[i]) as Image;
					myImage.transform.SetParent(spellCanvas.transform, false);
					RectTransform rect = myImage.GetComponent<RectTransform>();
					Vector3 temp = transform.position;
					temp.y = -100;
					temp.x = myOffset;
					rect.anchoredPosition = temp;
				
					
				}
			}
			
		}
		
		
		
		if(hasLightLegged && !lightLeggedIconAdded)
		{
			currentPassivesIconList.Add(lightLeggedIcon);
			
			lightLeggedIconAdded = true;
			
			for (int i = 0; i < currentPassivesIconList.Count; i++) 
			{
				if(currentPassivesIconList[i].name == lightLeggedIcon.name)
				{
					if(i == 0)
					{
						myOffset = myOffset0;
					}
					if(i == 1)
					{
						myOffset = myOffset1;
					}
					if(i == 2)
					{
						myOffset = myOffset2;
					}
					if(i == 3)
					{
						myOffset = myOffset3;
					}
					if(i == 4)
					{
						myOffset = myOffset4;
					}
					if(i == 5)
					{
						myOffset = myOffset5;
					}
				
					Image myImage = Instantiate (currentPassivesIconList[i]) as Image;
					myImage.transform.SetParent(spellCanvas.transform, false);
					RectTransform rect = myImage.GetComponent<RectTransform>();
					Vector3 temp = transform.position;
					temp.y = -100;
					temp.x = myOffset;
					rect.anchoredPosition = temp;
				
					
				}
			}
			
		}
		
		
		
		if(hasGuardsx2 && !guardsx2IconAdded)
		{
			currentPassivesIconList.Add(guardsx2Icon);
			
			guardsx2IconAdded = true;
			
			for (int i = 0; i < currentPassivesIconList.Count; i++) 
			{
				if(currentPassivesIconList[i].name == guardsx2Icon.name)
				{
					if(i == 0)
					{
						myOffset = myOffset0;
					}
					if(i == 1)
					{
						myOffset = myOffset1;
					}
					if(i == 2)
					{
						myOffset = myOffset2;
					}
					if(i == 3)
					{
						myOffset = myOffset3;
					}
					if(i == 4)
					{
						myOffset = myOffset4;
					}
					if(i == 5)
					{
						myOffset = myOffset5;
					}
				
					Image myImage = Instantiate (currentPassivesIconList[i]) as Image;
					myImage.transform.SetParent(spellCanvas.transform, false);
					RectTransform rect = myImage.GetComponent<RectTransform>();
					Vector3 temp = transform.position;
					temp.y = -100;
					temp.x = myOffset;
					rect.anchoredPosition = temp;
				
					
				}
			}
			
		}
		
		
		if(hasRatsx2 && !ratsx2IconAdded)
		{
			currentPassivesIconList.Add(ratsx2Icon);
			
			ratsx2IconAdded = true;
			
			for (int i = 0; i < currentPassivesIconList.Count; i++) 
			{
				if(currentPassivesIconList[i].name == ratsx2Icon.name)
				{
					if(i == 0)
					{
						myOffset = myOffset0;
					}
					if(i == 1)
					{
						myOffset = myOffset1;
					}
					if(i == 2)
					{
						myOffset = myOffset2;
					}
					if(i == 3)
					{
						myOffset = myOffset3;
					}
					if(i == 4)
					{
						myOffset = myOffset4;
					}
					if(i == 5)
					{
						myOffset = myOffset5;
					}
				
					Image myImage = Instantiate (currentPassivesIconList[i]) as Image;
					myImage.transform.SetParent(spellCanvas.transform, false);
					RectTransform rect = myImage.GetComponent<RectTransform>();
					Vector3 temp = transform.position;
					temp.y = -100;
					temp.x = myOffset;
					rect.anchoredPosition = temp;
				
					
				}
			}
			
		}
		
		
		if(hasGhostsx2 && !ghostsx2IconAdded)
		{
			currentPassivesIconList.Add(ghostsx2Icon);
			
			ghostsx2IconAdded = true;
			
			for (int i = 0; i < currentPassivesIconList.Count; i++) 
			{
				if(currentPassivesIconList[i].name == ghostsx2Icon.name)
				{
					if(i == 0)
					{
						myOffset = myOffset0;
					}
					if(i == 1)
					{
						myOffset = myOffset1;
					}
					if(i == 2)
					{
						myOffset = myOffset2;
					}
					if(i == 3)
					{
						myOffset = myOffset3;
					}
					if(i == 4)
					{
						myOffset = myOffset4;
					}
					if(i == 5)
					{
						myOffset = myOffset5;
					}
				
					Image myImage = Instantiate (currentPassivesIconList[i]) as Image;
					myImage.transform.SetParent(spellCanvas.transform, false);
					RectTransform rect = myImage.GetComponent<RectTransform>();
					Vector3 temp = transform.position;
					temp.y = -100;
					temp.x = myOffset;
					rect.anchoredPosition = temp;
				
					
				}
			}
			
		}

	}
	
	/// <summary>
	/// The held passives, the icon list and the IconAdded flags are reset, but icons already placed
	/// on the canvas are left in place.
	/// </summary>
	public void ClearPassives () 
	{
	
		//Combat Scripts
		hasDetectTraps = false;
		hasDetectSecrets = false;
		hasAreaAttack = false;
		
		hasLightLegged = false;
		hasGuardsx2 = false;
		hasRatsx2 = false;
		hasGhostsx2 = false;
		
		//Static icons
		currentPassivesIconList.Clear();
		
		// The pool is rebuilt with all seven passive names, one for each has flag.
		passivePool.Clear();
		
		passivePool.Add ("DetectTraps");
		passivePool.Add ("DetectSecrets");
		passivePool.Add ("AreaAttack");
		
		passivePool.Add ("LightLegged");
		passivePool.Add ("Guardsx2");
		passivePool.Add ("Ratsx2");
		passivePool.Add ("Ghostsx2");
		
		//updated icons
		detectTrapsIconAdded = false;
		detectSecretsIconAdded = false;
		areaAttackIconAdded = false;
		
		lightLeggedIconAdded = false;
		guardsx2IconAdded = false;
		ratsx2IconAdded = false;
		ghostsx2IconAdded = false;

	}
	
	/// <summary>
	/// Icons tagged SpellIcon are destroyed and the IconAdded flags reset, while the has flags are
	/// kept. A later UpdatePassives call therefore places icons again for the passives still held,
	/// starting from slot 0.
	/// </summary>
	public void ClearPassiveIcons () 
	{
	
		currentPassivesIconList.Clear();
		allPassiveIcons = GameObject.FindGameObjectsWithTag("SpellIcon");
		foreach (GameObject icon in allPassiveIcons) 
		{
			Destroy(icon);
		}
		
		detectTrapsIconAdded = false;
		detectSecretsIconAdded = false;
		areaAttackIconAdded = false;
		lightLeggedIconAdded = false;
		guardsx2IconAdded = false;
		ratsx2IconAdded = false;
		ghostsx2IconAdded = false;

	}

}
