/*
 * Controls breakable containers such as barrels, boxes and chests, plus a few other selectable
 * objects that share the script. For the names Businessman(Clone), !EndMagic, !EndStamina,
 * ShrineParent and LoreItem, Start only finds the options menu. For every other name it loads drop
 * prefabs and sounds and picks the material for the current level area. Update shows or tints the
 * selection circle from mouseOver. OpenContainer runs only once: it counts the container in the
 * stats, plays an open animation, starts a random Drop (or SureDrop in the tutorial), disables the
 * collider and starts two one-shot sounds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Barrel : MonoBehaviour {

	public bool opened; 
	/// <summary>
	/// Read only by case 0 of Drop; when it is false, that roll spawns nothing.
	/// </summary>
	public bool dropsShielder;
	/// <summary>
	/// Picks the opening animation and where a shielder spawns: parented to the container when it
	/// lies on its side, at its position when it stands upright.
	/// </summary>
	public bool standing = true;
	
	public bool dropsHealth = true;

	public bool dropsMana = true;
	public float dropChance = 50f;

	public GameObject dust;

	public bool mouseOver;
	public GameObject selectionCircle;
	public Image circleImage;

	public GameObject SPOrb;
	public GameObject MPOrb;
	public GameObject weapon;
	public GameObject megaSPOrb;
	public GameObject megaMPOrb;
	public GameObject shielder;

	private Animation _anim;

	public bool addedSource;
	public AudioSource source;
	public bool addedSource2;
	public AudioSource source2;
	public AudioClip barrelSound;
	public AudioClip barrelSound2;
	public AudioClip barrelSound3;
	public AudioClip woodHitSound;
	public AudioClip chestSound;

	public Material normalBarrelMat;
	public Material woodsBarrelMat;
	public Material snowBarrelMat;

	public Material normalBoxMat;
	public Material woodsBoxMat;
	public Material snowBoxMat;

	public GameObject thisBarrel;

	DealManager dealScript;
	SetupLevelGen levelSetupScript;
	SoundManager soundManagerScript;
	OptionsMenu optionsScript;
	public GameStats statScript;
	/// <summary>
	/// Makes sure a container adds to containersOpened only once.
	/// </summary>
	public bool changedStats;

	public GameObject lidCol;

	public int loreTitleIndex;
	public int loreIndex;

	/// <summary>
	/// Set by Drop and read by its switch: 0 is a shielder, 1 a health orb, 2 a mana orb.
	/// </summary>
	int dropType;
	
	// Use this for initialization
	void Start () 
	{
		// The five names listed use this script only for its selection circle. They get none of
		// the container setup, only the OptionsMenu lookup, and Update relies on optionsScript
		// being set for them.
		if(name != "Businessman(Clone)" && name != "!EndMagic" && name != "!EndStamina" && name != "ShrineParent"
		   && name != "LoreItem")
		{
			_anim = GetComponent<Animation>();

			soundManagerScript = GameObject.Find("xSoundManager").GetComponent<SoundManager>();

			SPOrb = (GameObject)Resources.Load("Drops/SPOrb", typeof(GameObject));
			MPOrb = (GameObject)Resources.Load("Drops/MPOrb", typeof(GameObject));
			megaSPOrb = (GameObject)Resources.Load("Drops/SPOrbMega", typeof(GameObject));
			megaMPOrb = (GameObject)Resources.Load("Drops/MPOrbMega", typeof(GameObject));
			shielder = (GameObject)Resources.Load("Drops/ShielderPickup", typeof(GameObject));

			barrelSound = (AudioClip)Resources.Load("sounds/BoxSmash2_SOUND", typeof(AudioClip));
			barrelSound2 = (AudioClip)Resources.Load("sounds/BoxSmash3_SOUND", typeof(AudioClip));
			barrelSound3 = (AudioClip)Resources.Load("sounds/BarrelSmash2_SOUND", typeof(AudioClip));
			woodHitSound = (AudioClip)Resources.Load("sounds/Swordhit5_SOUND", typeof(AudioClip));
			chestSound = (AudioClip)Resources.Load("sounds/chest_SOUND", typeof(AudioClip));

			normalBarrelMat = (Material)Resources.Load("myMaterials/Barrels_and_Chest_MAT", typeof(Material)); 
			woodsBarrelMat = (Material)Resources.Load("myMaterials/Barrels_and_Chest_old_MAT", typeof(Material)); 
			snowBarrelMat = (Material)Resources.Load("myMaterials/Barrels_and_Chest_Snowy_MAT", typeof(Material)); 

			normalBoxMat = (Material)Resources.Load("myMaterials/Dig_Hole_ETC_MAT", typeof(Material)); 
			woodsBoxMat = (Material)Resources.Load("myMaterials/Dig_Hole_ETC_Old_MAT", typeof(Material));
			snowBoxMat = (Material)Resources.Load("myMaterials/Dig_Hole_ETC_Snow_MAT", typeof(Material)); 

			
			levelSetupScript = GameObject.Find("xManager").GetComponent<SetupLevelGen>();
			dealScript = GameObject.Find("DealCanvas").GetComponent<DealManager>();

			// The area checks run in order, so if several flags were set, the last match decides
			// the material: snow over woods over dungeon, castle or mines. Box_001_Animated takes
			// the box materials and any other name the barrel materials.
			if(levelSetupScript.inDungeon || levelSetupScript.inCastle || levelSetupScript.inMines)
			{
				if(thisBarrel.name == "Box_001_Animated")
				{
					thisBarrel.renderer.material = normalBoxMat;
				}
				else
				{
					thisBarrel.renderer.material = normalBarrelMat;
				}
			}

			if(levelSetupScript.inWoods)
			{
				if(thisBarrel.name == "Box_001_Animated")
				{
					thisBarrel.renderer.material = woodsBoxMat;
				}
				else
				{
					thisBarrel.renderer.material = woodsBarrelMat;
				}
			}

			if(levelSetupScript.inSnow)
			{
				if(thisBarrel.name == "Box_001_Animated")
				{
					thisBarrel.renderer.material = snowBoxMat;
				}
				else
				{
					thisBarrel.renderer.material = snowBarrelMat;
				}
			}
		}
		else
		{
			optionsScript = GameObject.Find("OptionsCanvas").GetComponent<OptionsMenu>();
		}

		// Every variant needs this, including the non-container names.
		statScript = GameObject.Find("StatsCanvas").GetComponent<GameStats>();
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(mouseOver)
		{
			// Containers only toggle the circle on and off. The other names keep it visible and
			// switch it between white on hover and the options menu's neutral colour.
			if(name != "Businessman(Clone)" && name != "!EndMagic" && name != "!EndStamina" && name != "ShrineParent"
			   && name != "LoreItem")
			{
				selectionCircle.SetActive(true);
			}
			else
			{
				selectionCircle.SetActive(true);
				circleImage.color = new Color(1,1,1,1);
			}
		}
		
		if(!mouseOver)
		{
			if(name != "Businessman(Clone)" && name != "!EndMagic" && name != "!EndStamina" && name != "ShrineParent"
			   && name != "LoreItem")
			{
				selectionCircle.SetActive(false);
			}
			else
			{
				selectionCircle.SetActive(true);

				circleImage.color = optionsScript.neutralCircleColor;
			}

		}
	}

	public float transformz {get;set;}

	/// <summary>
	/// addedSource is set here and not cleared, so each container plays its smash sound once.
	/// </summary>
	public IEnumerator OpenAudio()
	{
		if(!addedSource)
		{
			addedSource = true;
			AudioSource newSource = gameObject.AddComponent<AudioSource>();

			// With int bounds Random.Range excludes the upper value, so rand is 0, 1 or 2 and
			// picks one of three smash clips; a Chest then swaps in its own sound.
			int rand = Random.Range(0,3);

			switch(rand)
			{
				case 0:
					newSource.clip = barrelSound;
					break;
				case 1:
					newSource.clip = barrelSound2;
					break;
				case 2:
					newSource.clip = barrelSound3;
					break;

			}

			if(name == "Chest")
			{
				newSource.clip = chestSound;
			}

			// A random pitch between 0.9 and 1.0 varies repeated smashes.
			newSource.pitch = Random.Range(0.9f, 1.0f);

			soundManagerScript.ChangeVolume();

			newSource.Play();
			source = newSource;
			
			yield return new WaitForSeconds(source.clip.length);
			source.clip = null;
			Destroy(source);
		}
	}

	/// <summary>
	/// Plays the wood-hit clip next to OpenAudio on a separate source, guarded by addedSource2 in
	/// the same one-shot way.
	/// </summary>
	public IEnumerator OpenAudio2()
	{
		if(!addedSource2)
		{
			addedSource2 = true;
			AudioSource newSource2 = gameObject.AddComponent<AudioSource>();
			newSource2.clip = woodHitSound;

			newSource2.pitch = Random.Range(0.9f, 1.05f);

			soundManagerScript.ChangeVolume();

			newSource2.Play();
			source2 = newSource2;
			
			yield return new WaitForSeconds(source2.clip.length);
			source2.clip = null;
			Destroy(source2);
		}
	}

	/// <summary>
	/// The tutorial drop makes no random roll, so it can give both a health orb and a mana orb,
	/// each gated by its drops flag. Chests use the mega orbs after the same 0.8 s delay as Drop.
	/// </summary>
	IEnumerator SureDrop()
	{
		if(name == "Chest")
		{
			yield return new WaitForSeconds(0.8f);
		}

		if(dropsHealth)
		{
			if(name == "Chest")
			{
				Instantiate(megaSPOrb, transform.position, transform.rotation);
			}
			else
			{
				Instantiate(SPOrb, transform.position, transform.rotation);
			}
		}

		if(dropsMana)
		{
			if(name == "Chest")
			{
				Instantiate(megaMPOrb, transform.position, transform.rotation);
			}
			else
			{
				Instantiate(MPOrb, transform.position, transform.rotation);
			}
		}
	}

	IEnumerator Drop()
	{
		// The DealManager flags narrow the roll to two outcomes. With hasOnlyMagicOrbs, r of 0 or
		// 1 maps to shielder or mana; with hasOnlyStaminaOrbs, to shielder or health; otherwise
		// all three are equally likely. Example: hasOnlyMagicOrbs with r = 1 gives dropType 2, a
		// mana orb.
		if(dealScript.hasOnlyMagicOrbs)
		{
			int r = Random.Range(0,2);

			if(r == 0)
			{
				dropType = 0;
			}

			if(r == 1)
			{
				dropType = 2;
			}
		}
		else if(dealScript.hasOnlyStaminaOrbs)
		{
			int r = Random.Range(0,2);

			if(r == 0)
			{
				dropType = 0;
			}

			if(r == 1)
			{
				dropType = 1;
			}
		}
		else
		{
			dropType = Random.Range (0, 3);
		}

		if(name == "Chest")
		{
			yield return new WaitForSeconds(0.8f);
		}

		

		switch(dropType)
		{
		case 0:
			// A roll of 0 with dropsShielder false gives no drop at all.
			if(dropsShielder)
			{
				if(!standing)
				{
					// A container on its side parents the shielder to itself at local offset (0,
					// 0.675, 0); temp starts as the world position, but all three components are
					// overwritten.
					GameObject myshielder = Instantiate(shielder) as GameObject;
					myshielder.transform.parent = transform;
					Vector3 temp = transform.position;
					temp.x = 0;
					temp.y = 0.675f;
					temp.z = 0;

					myshielder.transform.localPosition = temp;
					print ("gothere");

				}
				else
				{
					Instantiate(shielder, transform.position, Quaternion.Euler(0, 0, 0));
				}

			}
			break;
			
		case 1:
			if(dropsHealth)
			{
				if(name == "Chest")
				{
					Instantiate(megaSPOrb, transform.position, transform.rotation);
				}
				else
				{
					Instantiate(SPOrb, transform.position, transform.rotation);
				}
			}
			break;
			
		case 2:
			if(dropsMana)
			{
				if(name == "Chest")
				{
					Instantiate(megaMPOrb, transform.position, transform.rotation);
				}
				else
				{
					Instantiate(MPOrb, transform.position, transform.rotation);
				}
			}
			break;
		}
	}

	/// <summary>
	/// The opened flag makes repeat calls do nothing. This needs Start's container setup to have
	/// run, since it uses _anim, levelSetupScript and the loaded clips.
	/// </summary>
	public void OpenContainer()
	{
		if(!opened)
		{
			if(!changedStats)
			{
				changedStats = true;
				statScript.containersOpened++;
			}

			if(standing)
			{
				if(name == "Chest")
				{
					_anim.Play("Chest_Open_ANI");

					StartCoroutine("EnableLidCol");
				}
				else
				{
					_anim.Play("Open1_ANI");
				}

				dust.SetActive(true);

				// Exactly one of Drop or SureDrop runs, chosen by inTutorial.
				if(!levelSetupScript.inTutorial)
				{
					StartCoroutine("Drop");
				}

				if(levelSetupScript.inTutorial)
				{
					StartCoroutine("SureDrop");
				}

				// A disabled collider no longer reports contacts or ray hits, so the opened
				// container drops out of interaction.
				collider.enabled = false;
			}
			else //if barrel is on its side
			{
				_anim.Play("Open2_ANI");
				
				dust.SetActive(true);

				if(!levelSetupScript.inTutorial)
				{
					StartCoroutine("Drop");
				}
				
				if(levelSetupScript.inTutorial)
				{
					StartCoroutine("SureDrop");
				}
				
				collider.enabled = false;
			}
		
			StartCoroutine("OpenAudio");
			StartCoroutine("OpenAudio2");

			opened = true;
		}
	}

	/// <summary>
	/// Waits 1 s after the chest animation starts before turning on the lid's collider object.
	/// </summary>
	IEnumerator EnableLidCol()
	{
		yield return new WaitForSeconds(1);
		lidCol.SetActive(true);
	}
}
