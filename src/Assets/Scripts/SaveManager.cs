using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

/// <summary>
/// Keeps options, key bindings and game stats in one binary file under
/// Application.persistentDataPath, and copies them back into OptionsMenu, Remapper and GameStats on
/// load.
/// </summary>
public class SaveManager : MonoBehaviour {
	
	public static SaveManager saveManager;
	
	public GameObject optionsCanvas;
	OptionsMenu optionsScript;
	
	public GameObject bindCanvas;
	Remapper remapperScript;

    public GameObject musicManagerObject;
    public GameObject soundManagerObject;
	MusicManager musicManagerScript;
	SoundManager soundManagerScript;

    public GameObject statsCanvas;
    GameStats statScript;
	
	/// <summary>
	/// The component lookups run before the singleton check. All five canvas and manager objects
	/// must be assigned in the inspector, even on a copy that is about to be destroyed.
	/// </summary>
	void Awake(){
		
		optionsScript = optionsCanvas.GetComponent<OptionsMenu>();
		remapperScript = bindCanvas.GetComponent<Remapper>();
        musicManagerScript = musicManagerObject.GetComponent<MusicManager> ();
		soundManagerScript = soundManagerObject.GetComponent<SoundManager>();
        statScript = statsCanvas.GetComponent<GameStats>();
		
		// The first instance to wake becomes the shared one, and any later copy removes its whole
		// GameObject. The static is never reset here, so it keeps pointing at the first instance.
		if(saveManager == null){
			saveManager = this;
		}
		else if(saveManager != this){
			Destroy(this.gameObject);
		}
	}
	
	void Start () {
		
		StartCoroutine("StartLoad");
		
	}
	
	IEnumerator StartLoad(){//start load before it can call optionsscript.setstartresolution
		
		// Waiting one frame lets every other object's Start run before Load pushes values into
		// them. SetStartResolution then runs after res1 and res2 have been loaded.
		yield return 0;//wait one frame
		
		Load();
		optionsScript.SetStartResolution();
		
		
	}
    
	
	/// <summary>
	/// Writes every field in one go. File.Create replaces any earlier file, so a save only ever
	/// holds the current state.
	/// </summary>
	public void Save(){
	
    BinaryFormatter bf = new BinaryFormatter();
    FileStream file = File.Create (Application.persistentDataPath + "/saveData.dat"); //you can call it anything you want
    SaveData data = new SaveData();
	
	//options
		data.subtitlesOn = optionsScript.subtitlesOn;
        data.vSyncOn = optionsScript.vSyncOn;
        data.sixty = optionsScript.sixty;
		data.anisoOn = optionsScript.anisoOn;
        data.windowed = optionsScript.windowed;
        data.res1 = optionsScript.res1;
        data.res2 = optionsScript.res2;
        data.shadowQuality = optionsScript.shadowQuality;
        data.aa = optionsScript.aa;
		
		data.soundVolume = optionsScript.soundVolume;
		data.musicVolume = optionsScript.musicVolume;
		data.brightnessValue = optionsScript.brightnessValue;
        data.rotateSpeed = optionsScript.rotateSpeed;
        data.colorNumber = optionsScript.colorNumber;
        data.colorNumber2 = optionsScript.colorNumber2;
        data.colorNumber3 = optionsScript.colorNumber3;
        data.colorNumber4 = optionsScript.colorNumber4;
        data.colorNumber5 = optionsScript.colorNumber5;
        data.menuSoundsOn = optionsScript.menuSoundsOn;
		
		
	//remapper
		data.canZoom = remapperScript.canZoom;
		data.showBindText = remapperScript.showBindText;
		data.movementKey = remapperScript.movementKey;
		data.useSpellKey = remapperScript.useSpellKey;
		data.kcRoll = remapperScript.kcRoll;
		data.kcStop = remapperScript.kcStop;
		data.kcSpell1 = remapperScript.kcSpell1;
		data.kcSpell2 = remapperScript.kcSpell2;
		data.kcSpell3 = remapperScript.kcSpell3;
		data.kcSpell4 = remapperScript.kcSpell4;
		data.kcSpell5 = remapperScript.kcSpell5;
		data.kcSpell6 = remapperScript.kcSpell6;
		data.kcSneak = remapperScript.kcSneak;
		data.kcPause = remapperScript.kcPause;
        
	//game stats
        data.enemiesDefeated = statScript.enemiesDefeated;
        data.timesDied = statScript.timesDied;
        data.secretsFound = statScript.secretsFound;
        // The list is stored by reference, so what gets serialized is the GameStats list as it
        // stands when Serialize runs.
        data.secretLetters.Clear();
        data.secretLetters = statScript.secretLetters;
        data.uniqueSecretsFound = statScript.uniqueSecretsFound;
        data.endReached = statScript.endReached;
        data.endOfDemoReached = statScript.endOfDemoReached;

        data.lastDeathBy = statScript.lastDeathBy;
        data.deathsByGuard = statScript.deathsByGuard;
        data.deathsByRat = statScript.deathsByRat;
        data.deathsByGhost = statScript.deathsByGhost;
        data.deathsByTraps = statScript.deathsByTraps;
        data.deathsByGuardian = statScript.deathsByGuardian;

        data.containersOpened = statScript.containersOpened;
        data.orbsCollected = statScript.orbsCollected;

        data.dealsMade = statScript.dealsMade;
        data.uniqueDealsMade = statScript.uniqueDealsMade;
        data.uniqueDeals = statScript.uniqueDeals;

        data.spellsAcquired = statScript.spellsAcquired;
        data.mostUsedSpell = statScript.mostUsedSpell;
        data.uniqueSpells = statScript.uniqueSpells;
        data.uniqueSpellsFound = statScript.uniqueSpellsFound;

        data.uniquePassives = statScript.uniquePassives;
        data.passivesAcquired = statScript.passivesAcquired;
        data.uniquePassivesFound = statScript.uniquePassivesFound;

        data.timesWindWalkUsed = statScript.timesWindWalkUsed;
        data.timesAncientArmorUsed = statScript.timesAncientArmorUsed;
        data.timesTribalTrapUsed = statScript.timesTribalTrapUsed;
        data.timesSoulShockUsed = statScript.timesSoulShockUsed;
        data.timesBarbaricBlowUsed = statScript.timesBarbaricBlowUsed;
        data.timesRuneOfReflectionUsed = statScript.timesRuneOfReflectionUsed;

        data.furthestLevelReached = statScript.furthestLevelReached;
	
    // Serialize takes 2 parameters, the file stream to write to, the game data you want to save
    bf.Serialize (file, data);
		file.Close ();

        print("data saved");
    }

 /// <summary>
 /// Reads the save file and applies it. On first run it first writes one from the current settings,
 /// so the read below always finds a file.
 /// </summary>
 public void Load(){
	 
	 if(!File.Exists (Application.persistentDataPath + "/saveData.dat")){//first time
         // Runs before Save so any rotate speed it sets goes into the first file; 90 is the
         // first-run value.
         optionsScript.ChangeRotateSpeed(90);
			Save();
		}
	 
    // if the file exists, read from it
    if (File.Exists (Application.persistentDataPath + "/saveData.dat")) {
        BinaryFormatter bf = new BinaryFormatter ();
        FileStream file = File.Open (Application.persistentDataPath + "/saveData.dat", FileMode.Open);
        // Deserialize throws if the file is damaged or was written with a different SaveData
        // layout, and nothing here catches that.
        SaveData data = (SaveData)bf.Deserialize (file); // open and pass the file
        file.Close ();
		
	//options
		optionsScript.subtitlesOn = data.subtitlesOn;
        optionsScript.vSyncOn = data.vSyncOn;
        optionsScript.sixty = data.sixty;
		optionsScript.anisoOn = data.anisoOn;
        optionsScript.windowed = data.windowed;
        optionsScript.res1 = data.res1;
        optionsScript.res2 = data.res2;
        optionsScript.shadowQuality = data.shadowQuality;
        optionsScript.aa = data.aa;
		optionsScript.soundSlider.value = data.soundVolume;
		// Runs after the slider value is set, so it works with the loaded volume already in place.
		soundManagerScript.ChangeVolume();

		optionsScript.musicSlider.value = data.musicVolume;
		musicManagerScript.ChangeVolume();

		optionsScript.brightnessSlider.value = data.brightnessValue;
		optionsScript.rotateSlider.value = data.rotateSpeed;
        optionsScript.ChangeRotateSpeed(data.rotateSpeed);
        optionsScript.colorNumber = data.colorNumber;
        optionsScript.colorNumber2 = data.colorNumber2;
        optionsScript.colorNumber3 = data.colorNumber3;
        optionsScript.colorNumber4 = data.colorNumber4;
        optionsScript.colorNumber5 = data.colorNumber5;
        optionsScript.menuSoundsOn = data.menuSoundsOn;
		
	//remapper
		
		remapperScript.canZoom = data.canZoom;
		remapperScript.showBindText = data.showBindText;
		remapperScript.movementKey = data.movementKey;
		remapperScript.useSpellKey = data.useSpellKey;
		remapperScript.kcRoll = data.kcRoll;
		remapperScript.kcStop = data.kcStop;
		remapperScript.kcSpell1 = data.kcSpell1;
		remapperScript.kcSpell2 = data.kcSpell2;
		remapperScript.kcSpell3 = data.kcSpell3;
		remapperScript.kcSpell4 = data.kcSpell4;
		remapperScript.kcSpell5 = data.kcSpell5;
		remapperScript.kcSpell6 = data.kcSpell6;
		remapperScript.kcSneak = data.kcSneak;
		remapperScript.kcPause = data.kcPause;
		
		// Both refresh calls come after every field of their script has been assigned, so they see
		// the full loaded set.
		optionsScript.UpdateOptions();
		remapperScript.UpdateRemapper();
        
	//game stats
        statScript.enemiesDefeated = data.enemiesDefeated;
        statScript.timesDied = data.timesDied;
        statScript.endReached = data.endReached;
        statScript.endOfDemoReached = data.endOfDemoReached;

        statScript.lastDeathBy = data.lastDeathBy;
        statScript.deathsByGuard = data.deathsByGuard;
        statScript.deathsByRat = data.deathsByRat;
        statScript.deathsByGhost = data.deathsByGhost;
        statScript.deathsByTraps = data.deathsByTraps;
        statScript.deathsByGuardian = data.deathsByGuardian;

        statScript.containersOpened = data.containersOpened;
        statScript.orbsCollected = data.orbsCollected;

        statScript.secretsFound = data.secretsFound;
        statScript.uniqueSecretsFound = data.uniqueSecretsFound;
        // The saved list of remaining letters is discarded and rebuilt as the fixed set A, B, C
        // minus those in uniqueSecretsFound. For example, with "B" found the result is A, C.
        data.secretLetters.Clear();
        data.secretLetters.Add("A");
        data.secretLetters.Add("B");
        data.secretLetters.Add("C");
        for (int i = 0; i < data.secretLetters.Count; i++)
        {
            if (data.uniqueSecretsFound.Contains(data.secretLetters[i]))
            {
                data.secretLetters.RemoveAt(i);
                // Steps back after RemoveAt because the next element has moved into index i.
                // Without it, two found items in a row would leave the second one in the list.
                i--;
            }
        }
        statScript.secretLetters = data.secretLetters;

        statScript.spellsAcquired = data.spellsAcquired;
        statScript.mostUsedSpell = data.mostUsedSpell;
        statScript.uniqueSpellsFound = data.uniqueSpellsFound;
        // Same rebuild for spells: the six names minus uniqueSpellsFound, so with SoulShock found
        // five remain.
        data.uniqueSpells.Clear();
        data.uniqueSpells.Add("WindWalk");
        data.uniqueSpells.Add("AncientArmor");
        data.uniqueSpells.Add("TribalTrap");
        data.uniqueSpells.Add("SoulShock");
        data.uniqueSpells.Add("BarbaricBlow");
        data.uniqueSpells.Add("RuneOfReflection");
        for (int i = 0; i < data.uniqueSpells.Count; i++)
        {
            if (data.uniqueSpellsFound.Contains(data.uniqueSpells[i]))
            {
                data.uniqueSpells.RemoveAt(i);
                i--;
            }
        }
        statScript.uniqueSpells = data.uniqueSpells;

        statScript.dealsMade = data.dealsMade;
        statScript.uniqueDealsMade = data.uniqueDealsMade;
        // Deals are rebuilt the same way, from seven names minus uniqueDealsMade.
        data.uniqueDeals.Clear();
        data.uniqueDeals.Add("DoubleDmg");
        data.uniqueDeals.Add("DmgFromMp");
        data.uniqueDeals.Add("OnlyStaminaOrbs");
        data.uniqueDeals.Add("OnlyMagicOrbs");
        data.uniqueDeals.Add("DmgFromMissingSp");
        data.uniqueDeals.Add("ExtraSpell");
        data.uniqueDeals.Add("ExtraPassive");
        for (int i = 0; i < data.uniqueDeals.Count; i++)
        {
            if (data.uniqueDealsMade.Contains(data.uniqueDeals[i]))
            {
                data.uniqueDeals.RemoveAt(i);
                i--;
            }
        }
        statScript.uniqueDeals = data.uniqueDeals;

        statScript.passivesAcquired = data.passivesAcquired;
        // statScript gets the same list object that is cleared and refilled below, so until then
        // it holds the saved contents.
        statScript.uniquePassives = data.uniquePassives;
        statScript.uniquePassivesFound = data.uniquePassivesFound;
        // Passives are rebuilt from seven names minus uniquePassivesFound.
        data.uniquePassives.Clear();
        data.uniquePassives.Add("DetectTraps");
        data.uniquePassives.Add("DetectSecrets");
        data.uniquePassives.Add("AreaAttack");
        data.uniquePassives.Add("LightLegged");
        data.uniquePassives.Add("Guardsx2");
        data.uniquePassives.Add("Ratsx2");
        data.uniquePassives.Add("Ghostsx2");
        for (int i = 0; i < data.uniquePassives.Count; i++)
        {
            if (data.uniquePassivesFound.Contains(data.uniquePassives[i]))
            {
                data.uniquePassives.RemoveAt(i);
                i--;
            }
        }
        statScript.uniquePassives = data.uniquePassives;

        statScript.timesWindWalkUsed = data.timesWindWalkUsed;
        statScript.timesAncientArmorUsed = data.timesAncientArmorUsed;
        statScript.timesTribalTrapUsed = data.timesTribalTrapUsed;
        statScript.timesSoulShockUsed = data.timesSoulShockUsed;
        statScript.timesBarbaricBlowUsed = data.timesBarbaricBlowUsed;
        statScript.timesRuneOfReflectionUsed = data.timesRuneOfReflectionUsed;

        statScript.furthestLevelReached = data.furthestLevelReached;

        print("data loaded");
    }
 }
}

/// <summary>
/// Only this type is written to disk. A new value persists only if it is added here and also copied
/// in both Save and Load.
/// </summary>
[Serializable]
class SaveData
{
	//options
	public bool subtitlesOn;
	public bool vSyncOn;
    public bool sixty;
	public bool anisoOn;
    public bool windowed;
    public int res1;
    public int res2;
    public int shadowQuality;
    public int aa;
	public float soundVolume;
	public float musicVolume;
	public float narrationVolume;
	public float brightnessValue;
    public float rotateSpeed;
    public int colorNumber;
    public int colorNumber2;
    public int colorNumber3;
    public int colorNumber4;
    public int colorNumber5;
    public bool menuSoundsOn;

	//remapper

    public bool canZoom;
	
    public bool showBindText;
	
    public int movementKey;
    public int useSpellKey;
	public KeyCode kcRoll;
	public KeyCode kcStop;
	public KeyCode kcSpell1;
	public KeyCode kcSpell2;
	public KeyCode kcSpell3;
	public KeyCode kcSpell4;
	public KeyCode kcSpell5;
	public KeyCode kcSpell6;
	public KeyCode kcSneak;
	public KeyCode kcPause;

    //game stats
    public int enemiesDefeated;
    public int timesDied;
    public List<string> secretLetters = new List<string>();
    public int secretsFound;
    public List<string> uniqueSecretsFound = new List<string>();
    public int endReached;
    public int endOfDemoReached;

    public string lastDeathBy;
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

}
