/*
 * Holds current and maximum HP and MP for the player and for enemies, and handles hit feedback and
 * player death. Each frame Update clamps the values. For the player it also drives the faint, the
 * death slowdown, the narration prompts and the BackToMainMenu coroutine, which saves, fades to
 * black, tears down the run and restores the main menu and the tutorial. Flash swaps in a flash
 * material for 0.15 seconds and, for a player with HP left, chains into InvisFrames. Many members
 * are looked up by object name in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VitalManager : MonoBehaviour {

	//Drops When Killed
	public List<GameObject>	_dropList;
	public GameObject		sleepEffect;

    public int curHP;
    public int curMP;

    public int maxHP;
    public int maxMP;
    
    public Texture mark;
    public bool showMark;

    public GameObject   model;
    public GameObject   mask;
    public GameObject   weapon;
    public Material     normalMaterial;
    public Material     flashMaterial;
    public Material     invisMaterial;
    public Material		maskMaterial;
	public bool			invincible;
	public BoxCollider	col;
	public GameObject	vitalCanvas;

    private PlayerAnimations        playerAnimScript;
	private SpellManager			spellManagerScript;

	public Canvas					mainMenuCanvas;
	private MainMenu				mainMenuScript;
	private	Fader					fader;
	private Generator				generatorScript;
	/// <summary>
	/// Only the first BackToMainMenu run that finds this false does the menu return; later starts
	/// end at once.
	/// </summary>
	public bool						backToMMCoroutineStarted;

	public GameObject               player;
	public GameObject               pauseMenuObject;
	public GameObject				narrationManager;
    private NarrationManager        narrationManagerScript;

    public DealManager				dealScript;

	private SetupLevelGen			levelSetupScript;
	private MusicManager			musicManagerScript;

	public GameObject				playerSPCircle;
	private VitalCircle				vitalCircleScript;

	private bool					swordHidden;

	//STATS
	public GameStats				statScript;
	/// <summary>
	/// This is set on death so that timesDied and the slowdown fire only once; BackToMainMenu
	/// clears it again for the player.
	/// </summary>
	public bool						changedStats;

	//SAVING
	public bool						saved;

	//CHEATS
	private Cheats					cheatScript;
	
	//CAMERAEFFECS

	private CameraEffectManager		cameraEffectScript;

    private Remapper remapperScript;

    public PickUpManager    pickUpManagerScript;

	/// <summary>
	/// True while an enemy's 0.15 second flash is showing.
	/// </summary>
	public bool						flashing;


	// Use this for initialization
	void Start ()
	{
		levelSetupScript = 			GameObject.Find("xManager").GetComponent <SetupLevelGen>();
		musicManagerScript = 		GameObject.Find("xMusicManager").GetComponent <MusicManager>();
        remapperScript = GameObject.Find ("BindCanvas").GetComponent <Remapper>();

        pickUpManagerScript = GameObject.Find ("xxxPickUpManager").GetComponent <PickUpManager>();

		// The player starts with 2 of 3 HP and 2 of 3 MP; enemies keep their Inspector values.
		if(gameObject.tag == "Player")
		{
			if(levelSetupScript.inTutorial)
			{
				maxHP = 			3;
				curHP = 			2;
				maxMP = 			3;
				curMP = 			2;
			}

			else
			{
			    maxHP = 			3;
				curHP = 			2;
				maxMP = 			3;
				curMP = 			2;
			}
		}

        //PLAYER = SPELL MANAGER + PLAYERANIM + MAINMENUSCRIPT + REMAPPER

		col = 						GetComponent <BoxCollider>();
		// The spell, animation, menu, generator and vital circle scripts are fetched only for the
		// player, and the methods that use them expect to run on the player.
		if(tag == "Player")
		{
        spellManagerScript = 		GetComponent<SpellManager>();
        playerAnimScript = 			GetComponent <PlayerAnimations>();
		mainMenuScript =			mainMenuCanvas.GetComponent<MainMenu>();
		generatorScript = 			GameObject.Find("xManager").GetComponent <Generator>();
		
		vitalCircleScript = 		playerSPCircle.GetComponent <VitalCircle>();
		}
        //PAUSE COMES UP TO PLAYER NOT MAINMENUCANVAS


        pauseMenuObject = 			GameObject.Find("PauseMenuCanvas");
        narrationManager =          GameObject.Find("xNarrationManager");
        narrationManagerScript =    narrationManager.GetComponent<NarrationManager>();

        dealScript = 				GameObject.Find("DealCanvas").GetComponent <DealManager>();
		
		statScript =				GameObject.Find("StatsCanvas").GetComponent <GameStats>();
		
		cheatScript =				GameObject.Find("xManager").GetComponent <Cheats>();
		
		cameraEffectScript =		GameObject.Find("Effect Camera").GetComponent <CameraEffectManager>();
	} 


	// Update is called once per frame
	void Update ()
	{
		// HP cannot go below 0
		if(curHP < 0)
		{
		curHP = 0;
		}

		// MP cannot go below 0
		if(curMP < 0)
		{
		curMP = 0;
		}

		// HP cannot go above maxHP
		if(curHP >= maxHP)
		{
			// curHP is clamped against maxHP before maxHP itself is held to the 2 to 8 range
			// below. So with curHP 10 and maxHP 10, this frame ends with maxHP 8 and curHP 10, and
			// curHP becomes 8 one frame later.
			curHP = maxHP;
		}

		// MP cannot go above maxMP
		if(curMP >= maxMP)
		{
			curMP = maxMP;
		}

		if(gameObject.tag == "Player")
		{
			//PLAYER DEATH PROCEDURE
			if (curHP <= 0)
			{
				// This block runs on every frame that HP is zero. The changedStats, saved and
				// backToMMCoroutineStarted flags keep the death count, the slowdown, the save and
				// the menu return to one run each.
				playerAnimScript.Fainted();

				// An active Ancient Armor effect is found by its clone name and removed on death.
				if(GameObject.Find("Spell_Effect_Ancient_Armor_PREFAB(Clone)") != null)
				{
					Destroy (GameObject.Find("Spell_Effect_Ancient_Armor_PREFAB(Clone)"));
				}

				if(!changedStats)
				{
					changedStats = true;
					statScript.timesDied ++;
					StartCoroutine("SlowdownAndVignette");
				}

				StartCoroutine("BackToMainMenu");

				playerAnimScript.StartCoroutine("FaintAudio");
			}

			if(maxHP >= 8)
			{
				maxHP = 8;
			}

			if(maxHP <= 2)
			{
				maxHP = 2;
			}

			if(maxMP >= 8)
			{
				maxMP = 8;
			}

			if(maxMP <= 2)
			{
				maxMP = 2;
			}

            if (levelSetupScript.inTutorial == false)
            {
                if (curHP == 1)
				{
					// Random.Range with ints excludes the upper bound, so rand is 0 or 1.
					// OneSPLines is therefore called on about half of the frames spent at 1 HP.
					int rand = Random.Range (0, 2);

					if (rand == 0)
					{
						narrationManagerScript.OneSPLines();	
					}
                }

                if (curHP > 1)
				{
                    narrationManagerScript.calledOneSpLines = false;
                }

                if (curHP == 0)
				{
                    narrationManagerScript.FaintLines();
                }

                if (curHP > 0)
				{
                    narrationManagerScript.calledFaintLines = false;
                }
            }

        }
	}

	//TAKES PLAYER TO MAIN MENU AFTER DYING
	public IEnumerator BackToMainMenu()
	{

		// saved is checked before the coroutine guard, so the save happens on the first start
		// only; it is cleared at the end of the menu return.
		if(!saved)
		{
			saved = true;
			SaveManager.saveManager.Save();
		}

		if(!backToMMCoroutineStarted)
		{
			backToMMCoroutineStarted = true;
		// WaitForSeconds uses scaled time. During the 1.5 real second slowdown at scale 0.1, only
		// 0.15 of these seconds pass, so the wait lasts about 5.35 real seconds.
		yield return new WaitForSeconds(4.0f);

		// Music goes back to the dungeon track after a death anywhere other than the dungeon or
		// the tutorial. In the dungeon it does so only if the Guardian_Spinner1 boss had noticed
		// the player.
		if(!levelSetupScript.inDungeon && !levelSetupScript.inTutorial)
		{
			musicManagerScript.CrossFadeMusic(musicManagerScript.dungeonMusic, 1);
		}

        if (levelSetupScript.inDungeon && GameObject.Find("Guardian_Spinner1") != null) {
            BossSpinner bossSpinner = GameObject.Find("Guardian_Spinner1").GetComponent<BossSpinner>();

            if (bossSpinner.playerNoticed) {
                musicManagerScript.CrossFadeMusic(musicManagerScript.dungeonMusic, 1);
            }
        }


		//FIND OTHER SCRIPTS
		fader = 				GameObject.Find("Fader").GetComponent <Fader>();

		//BLACK FADE
		fader.anim.SetTrigger("straightToBlack");
		// Everything from here on happens behind the black fade set here, which is cleared again
		// near the end.
		fader.anim.SetBool("black", true);

		yield return new WaitForSeconds(1.0f);

		//DESTROY EVERYTHING
		generatorScript.DestroyEverything();
        remapperScript.spellBindText1.enabled = false;
        remapperScript.spellBindText2.enabled = false;
        remapperScript.spellBindText3.enabled = false;
        remapperScript.spellBindText4.enabled = false;
        remapperScript.spellBindText5.enabled = false;
        remapperScript.spellBindText6.enabled = false;
		if(gameObject.tag == "Player")
		{
		GetComponent <SpellManager>().ClearSpells();
		GetComponent <SpellManager>().UpdateSpells();

		GetComponent <PassiveManager>().ClearPassives();
		GetComponent <PassiveManager>().UpdatePassives();

        dealScript.ClearDeals();
        dealScript.UpdateDeals();

		//PLAYER HIDE AND STOP
		transform.position = new Vector3 (0,0,0);
		model.renderer.enabled =  false;
		mask.renderer.enabled = false;
		weapon.renderer.enabled = false;

		//Clear All Player Things + UI
		GetComponent <PlayerMain>().uiCircle.enabled = false;
		GetComponent <PlayerMain>().magicCircle.enabled = false;
		GetComponent <PlayerPath>().clickedOnBarrel = false;
		GetComponent <PlayerPath>().clickedOnBoss = false;
		GetComponent <PlayerPath>().clickedOnEnemy = false;

		mainMenuScript.canPlayFootStepSound = false;

		// These are the same starting values as in Start and Reset: 2 of 3 HP and 2 of 3 MP.
		maxHP = 				3;
		curHP = 				2;
		maxMP = 				3;
		curMP = 				2;
		
		// Cleared so that the next death counts again.
		changedStats = 			false;
		}

		//MAIN MENU FRONT

		mainMenuScript.inMainMenu = true;
		mainMenuScript.quitMenu.enabled = false;

		mainMenuScript.playButton.enabled = true;
		mainMenuScript.playText.enabled = true;
		mainMenuScript.quitButton.enabled = true;
		mainMenuScript.quitText.enabled = true;
        mainMenuScript.versionText.enabled = true;
		mainMenuScript.logoImage.enabled = true;
		mainMenuScript.optionsButton.enabled = true;
		mainMenuScript.optionsText.enabled = true;
        mainMenuScript.creditsButton.enabled = true;
        mainMenuScript.creditsText.enabled = true;
		mainMenuScript.statsButton.enabled = true;
		mainMenuScript.statsText.enabled = true;
		mainMenuScript.supportImage.enabled = true;
        mainMenuScript.IGLink.enabled = true;  
        mainMenuScript.GRLink.enabled = true;  
		mainMenuScript.bgImage.enabled = true;
		mainMenuScript.menuBubbles.SetActive(true);
        mainMenuScript.mainMenuBoy.SetActive(true);
        mainMenuScript.mainMenuSnow.SetActive(true);

		levelSetupScript.menuLight.enabled = true;
		levelSetupScript.mainLight.enabled = false;

		cameraEffectScript.anim.SetTrigger("novignette");

        narrationManagerScript.Clear();
		fader.anim.SetBool("black", false);
		levelSetupScript.SetupTutorial();

		// Cleared so that the next death saves again.
		saved = false;

        pickUpManagerScript.ClearPickUps();

        dealScript.powerUpScript.gavePassive = false;
        dealScript.powerUpScript.gaveSpell = false;

        yield return null;
		}


	}

    //FUNCTION CALLED TO FLASH MATERIAL TO INDICATE IMPACT
	public IEnumerator Flash()
    {
		if(gameObject.tag == "Enemy")
		{
			// Enemies flash only the model. The player flashes the model, mask and weapon, and the
			// mask and weapon go back to maskMaterial, not normalMaterial.
			flashing = true;
	        model.renderer.material = flashMaterial;
	        yield return new WaitForSeconds(0.15f);
	        model.renderer.material = normalMaterial;
			flashing = false;
		}
        if (gameObject.tag == "Player")
		{
	        model.renderer.material = flashMaterial;
	        mask.renderer.material = flashMaterial;
			weapon.renderer.material = flashMaterial;
	        yield return new WaitForSeconds(0.15f);
	        model.renderer.material = normalMaterial;
	        mask.renderer.material = maskMaterial;
			weapon.renderer.material = maskMaterial;
		}

		// INVIS FRAMES IF IM THE PLAYER

		if(gameObject.tag == "Player" && curHP > 0)
		{
			// Invincibility frames follow the flash only while the player still has HP, so a
			// killing hit does not start them.
			StartCoroutine("InvisFrames");
		}
    }

	//FUNCTION CALLED TO TEMPORARILY MAKE PLAYER INVINCIBLE AFTER HIT
    public IEnumerator InvisFrames()
	{
		//makes player temporarily invincible
		invincible = true;

		//makes player blink
		for(int i = 0; i <4; i++)
		{

			// Each of the 4 passes takes 0.3 seconds either way, so invincibility lasts about 1.2
			// scaled seconds. While wind walking, the shadow material is kept instead of blinking.
			if(!spellManagerScript.windWalking)
			{
				model.renderer.material = normalMaterial;
	        	mask.renderer.material = maskMaterial;
				weapon.renderer.material = maskMaterial;
		        yield return new WaitForSeconds(0.15f);
	       		model.renderer.material = invisMaterial;
	       		mask.renderer.material = invisMaterial;
				weapon.renderer.material = invisMaterial;
		        yield return new WaitForSeconds(0.15f);
		        model.renderer.material = normalMaterial;
		        mask.renderer.material = maskMaterial;
				weapon.renderer.material = maskMaterial;
			}
			if(spellManagerScript.windWalking)
			{
				model.renderer.material = spellManagerScript.shadowMaterial;
	        	mask.renderer.material = spellManagerScript.shadowMaterial;
		        yield return new WaitForSeconds(0.3f);
			}

		}
		
		invincible = false;
	}

	//FUNCTION CALLED TO RESET PLAYER STATS
	public void Reset()
	{
		if(gameObject.tag == "Player")
		{
			if(levelSetupScript.inTutorial)
			{
				maxHP = 			3;
				curHP = 			2;
				maxMP = 			3;
				curMP = 			2;
			}

			else
			{
				maxHP = 			3;
				curHP = 			2;
				maxMP = 			3;
				curMP = 			2;
			}
			// After setting the values, the vital circle is redrawn. Nothing happens for
			// non-player objects.
			vitalCircleScript.UpdateVitalCircle();
		}
	}


	//FUNCTIONS CALLED TO HIDE AND SHOW SWORD
	public void HideSword()
	{
		// swordHidden stops repeated calls from setting the material again, and ShowSword restores
		// maskMaterial only after a HideSword.
		if(swordHidden == false)
		{
		swordHidden = true;
		weapon.renderer.material = invisMaterial;
		}
	}

	public void ShowSword()
	{
		if(swordHidden == true)
		{
			swordHidden = false;
			weapon.renderer.material = maskMaterial;
		}
	}

	//FUNCTIONS CALLED TO HIDE AND SHOW PLAYER
    public void MakeInvis()
    {
        model.renderer.material = invisMaterial;
        mask.renderer.material = invisMaterial;
		weapon.renderer.material = invisMaterial;
    }

	public void MakeVisible()
	{
        model.renderer.material = normalMaterial;
        mask.renderer.material = maskMaterial;
		weapon.renderer.material = maskMaterial;
	}

	//SLOWDOWN PAUSE EFFECT
	private IEnumerator SlowdownAndVignette()
	{
		cameraEffectScript.anim.SetTrigger("vignette");
		cheatScript.shortPause = true;
		// WaitForSeconds uses scaled time, so 1.5 × 0.1 = 0.15 scaled seconds take 1.5 real
		// seconds at scale 0.1. Cheats.shortPause is set for that window.
		Time.timeScale = 0.1f;

		yield return new WaitForSeconds(1.5f * Time.timeScale);
		
		cheatScript.shortPause = false;
		Time.timeScale = 1f;
	}


	//SLOWDOWN PAUSE NO VIGNETTE
	private IEnumerator SlowdownWithoutVignette()
	{
		
		cheatScript.shortPause = true;
		Time.timeScale = 0.1f;

		// In the same way, 1 × 0.1 = 0.1 scaled seconds gives a slowdown of one real second.
		yield return new WaitForSeconds(1 * Time.timeScale);
		
		cheatScript.shortPause = false;
		Time.timeScale = 1f;
	}
}
