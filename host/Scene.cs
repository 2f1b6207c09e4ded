// The main scene, built in code: the objects the game finds by name or tag, with the game's components and the
// references a Unity scene would hold. Anything only art would fill is a blank (Build.Blanks).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Builds the main scene in code. Load is the only public member, and every other method here is a
/// helper reached from it.
/// </summary>
public static class Scene
{
	/// <summary>Empties the world and loads the main scene, running its first frames (the save is loaded); saves go to dataPath (Application.persistentDataPath).</summary>
	public static void Load(string dataPath)
	{
		// Clearing first means a second Load rebuilds the scene instead of adding another copy of
		// every object.
		World.Clear();
		Directory.CreateDirectory(dataPath);
		// This is set before BeginLoad and World.Run, so anything that reads
		// Application.persistentDataPath while the scene is built or during its first frames sees
		// this folder. CreateDirectory has already made the folder, and it does nothing if the
		// folder exists.
		Application.persistentDataPath = dataPath;
		World.BeginLoad();
		// Prefabs are registered before Objects runs, because Objects asks Prefabs for the
		// tutorial room it hands to the Generator.
		Prefabs.Register();
		Objects();
		World.EndLoad();
		World.Run(0.1f);
	}

	static Canvas CanvasObj(string name, bool enabled = true)
	{
		var c = Obj(name).Add<Canvas>();
		// A canvas built with enabled false starts hidden. The options, bind, stats and credits
		// canvases start this way.
		c.enabled = enabled;
		return c;
	}

	/// <summary>
	/// Makes a UI icon object with the given tag ("SpellIcon", "DealIcon" or "Untagged" below) and
	/// returns its Image, which the managers store in their icon fields.
	/// </summary>
	static Image Icon(string name, string tag)
	{
		var g = Obj(name, null, tag);
		g.AddComponent<RectTransform>();
		var image = g.Add<Image>();
		World.MakeAsset(g);
		return image;
	}

	/// <summary>
	/// With staysOnPlayer set, the effect also gets SpellsStayOnPlayer. The soul shock and tribal
	/// trap pass false, and the other spell effects pass true.
	/// </summary>
	static GameObject Effect(string name, bool staysOnPlayer)
	{
		var g = Obj(name, null, "Spell");
		g.Add<UpdateSpellStats>();
		if (staysOnPlayer) g.Add<SpellsStayOnPlayer>();
		return g;
	}

	/// <summary>
	/// Each object is created before anything that stores a reference to it: lights, canvases and
	/// managers first, then the boy, and last the menus that point at all of them.
	/// </summary>
	static void Objects()
	{
		// lights, ground, pathfinding
		var mainLight = Obj("Directional Light").Add<Light>();
		var menuLight = Obj("Menu Light").Add<Light>();
		// A centre of -0.55 and a height of 1 put the top face at -0.55 + 0.5 = -0.05.
		// SpellManager's movementMask below selects this same GroundLayer.
		Obj("Ground", null, null, GroundLayer).At(200f, -0.55f, 30f).Box(500f, 1f, 500f); // top just below 0: no trigger stands on it
		var astar = Obj("A*").Add<AstarPath>();

		// canvases the menus switch on and off
		var mainMenuCanvas = CanvasObj("MainMenuCanvas");
		var optionsCanvas = CanvasObj("OptionsCanvas", false);
		var pauseCanvas = CanvasObj("PauseMenuCanvas");
		// PlayerPath looks up "BindCanvas", "MainMenuCanvas" and "PauseMenuCanvas" with
		// GameObject.Find, so these names must stay as written.
		var bindCanvas = CanvasObj("BindCanvas", false);
		var statsCanvas = CanvasObj("StatsCanvas", false);
		var dealCanvas = CanvasObj("DealCanvas");
		var creditsCanvas = CanvasObj("CreditsCanvas", false);
		var narrationCanvas = CanvasObj("NarrationCanvas");
		var spellCanvas = CanvasObj("SpellCanvas");
		var loreCanvas = CanvasObj("LoreCanvas");

		// Enumerable.Range(1, 6) yields 1 to 6, giving bindText1 to bindText6 under the spell
		// canvas. Index 0 holds bindText1, the order in which Remapper receives them.
		var bindTexts = Enumerable.Range(1, 6).Select(i => UI<Text>(spellCanvas.gameObject, "bindText" + i)).ToArray();
		foreach (Text t in bindTexts) t.enabled = false;

		var levelName = Obj("LevelNameText");
		levelName.AddComponent<RectTransform>();
		levelName.Add<Text>(); levelName.Add<Animator>();
		levelName.Add<LevelNameText>(l =>
		{
			l.powerUpText = UI<Text>(levelName, "PowerUpText"); l.powerUpText.gameObject.Add<Animator>();
			l.powerUpDescriptionText = UI<Text>(levelName, "PowerUpDescriptionText"); l.powerUpDescriptionText.gameObject.Add<Animator>();
		});
		var fader = Obj("Fader");
		fader.Add<Animator>(); fader.Add<Fader>();
		var camera = Obj("Main Camera", null, "MainCamera").At(0f, 12f, -6f);
		// The "MainCamera" tag is what Camera.main looks up, and PlayerPath casts its click rays
		// through Camera.main. PlayerCam starts disabled.
		camera.Add<Camera>(); camera.Add<PlayerCam>().enabled = false; camera.Add<CursorChanger>();
		var effectCamera = Obj("Effect Camera");
		effectCamera.Add<GlowEffect>(); effectCamera.Add<Vignetting>(); effectCamera.Add<Animator>(); effectCamera.Add<CameraEffectManager>();
		var bossBars = Obj("BossBars");
		bossBars.Add<Animator>(); bossBars.Add<BossBars>();

		// managers
		var musicManager = Obj("xMusicManager");
		musicManager.Add<AudioSource>();
		musicManager.Add<MusicManager>(m => m.optionsCanvas = optionsCanvas);
		var soundManager = Obj("xSoundManager");
		soundManager.Add<SoundManager>(s => s.optionsCanvas = optionsCanvas);
		var narration = Obj("xNarrationManager");
		narration.Add<NarrationManager>(n =>
		{
			n.subtitlesText = UI<Text>(narrationCanvas.gameObject, "SubtitlesText");
			n.tutorialText = UI<Text>(narrationCanvas.gameObject, "TutorialText");
			// Every public List<string> field of NarrationManager is padded to at least 7 entries,
			// and a list already that long is left alone. Because i starts at the current count, a
			// field named introSub holding 2 lines would lose "Sub" and gain "intro 3" through
			// "intro 7".
			foreach (var f in typeof(NarrationManager).GetFields().Where(f => f.FieldType == typeof(List<string>)))
			{
				var lines = (List<string>)f.GetValue(n);
				for (int i = lines.Count; i < 7; i++) lines.Add(f.Name.Replace("Sub", "") + " " + (i + 1));
			}
		});
		narration.Add<CreditManager>(c =>
		{
			c.creditsLogo = Obj("CreditsLogo", narration);
			c.creditsLogo.AddComponent<RectTransform>();
			c.scrollSpeed = 40f;
		});
		var player = Obj("Player");
		player.Add<PlayerSpawn>();
		var manager = Obj("xManager");
		manager.Add<SetupLevelGen>(s =>
		{
			s.mainLight = mainLight; s.menuLight = menuLight; s.inTutorial = true;
			// This chained assignment sets all five area room counts to 3.
			s.dungeonRoomNumber = s.castleRoomNumber = s.woodsRoomNumber = s.minesRoomNumber = s.snowRoomNumber = 3;
		});
		manager.Add<Generator>(g => { g.myAstar = astar; g.tutorialRoom = Prefabs.TutorialRoom(); g.scale = 10f; g.sideRoomProbability = 50; });
		manager.Add<Cheats>(c => c.player = player);
		manager.Add<SaveManager>(s =>
		{
			s.optionsCanvas = optionsCanvas.gameObject; s.bindCanvas = bindCanvas.gameObject; s.statsCanvas = statsCanvas.gameObject;
			s.musicManagerObject = musicManager; s.soundManagerObject = soundManager;
		});

		// the player: "Player" holds the spawn, "Boy" the character
		var boy = Obj("Boy", null, "Player");
		// A box 1.8 high centred at 0.9 spans y 0 to 1.8, so it stands on y 0 instead of sinking
		// halfway into the ground.
		boy.Box(0.6f, 1.8f, 0.6f).center = new Vector3(0f, 0.9f, 0f);
		boy.Add<Animator>();
		// PlayerPath.Start finds this child by the name "SwordCone" and reads its WeaponSword, so
		// the name must stay.
		var sword = boy.Child("SwordCone", "PlayerAttackCone");
		// A centre z of 0.8 and a depth of 1.2 reach from 0.2 to 1.4 in front of the boy, and the
		// box covers y 0 to 2.
		sword.Add<BoxCollider>(b => { b.isTrigger = true; b.center = new Vector3(0f, 1f, 0.8f); b.size = new Vector3(1.2f, 2f, 1.2f); }); // 2 high: reaches the ghosts, who float at y 1.5
		sword.Add<AudioSource>(); sword.Add<SwordAudio>(); sword.Add<WeaponSword>();
		var model = boy.Child("Model"); model.Add<MeshRenderer>();
		var mask = boy.Child("Mask"); mask.Add<MeshRenderer>();
		var weapon = boy.Child("Weapon"); weapon.Add<MeshRenderer>();
		var circle = boy.Child("Circle", "VitalCircle");
		circle.Add<Canvas>(); circle.Add<Rotate>();
		var hpRing = UI<Image>(circle, "HPRing");
		var mpRing = UI<Image>(circle, "MPRing");
		circle.Add<VitalCircle>(v => { v.thisCharacter = boy; v.circle = hpRing; v.circle2 = mpRing; });
		var vitalCanvas = boy.Child("VitalCanvas");
		vitalCanvas.AddComponent<RectTransform>();
		vitalCanvas.Add<VitalUI>(v =>
		{
			v.thisCharacter = boy;
			v.HP = Icon("HP", "Untagged"); v.HPEmpty = Icon("HPEmpty", "Untagged"); v.MP = Icon("MP", "Untagged"); v.MPEmpty = Icon("MPEmpty", "Untagged");
		});
		boy.Add<PlayerMain>(p => { p.circle = circle; p.uiCircle = hpRing; p.magicCircle = mpRing; });
		boy.Add<VitalManager>(v =>
		{
			v.mainMenuCanvas = mainMenuCanvas; v.playerSPCircle = circle; v.vitalCanvas = vitalCanvas;
			v.model = model; v.mask = mask; v.weapon = weapon;
		});
		boy.Add<PlayerAnimations>(p => p.swordCone = sword);
		boy.Add<PlayerPath>();
		boy.Add<SpellManager>(s =>
		{
			s.movementMask = 1 << GroundLayer;
			s.model = model; s.mask = mask; s.sword = weapon;
			s.playerCircleImage = hpRing; s.spellCanvas = spellCanvas;
			s.rangeCircle = boy.Child("RangeCircle"); s.rangeCircleImage = UI<Image>(s.rangeCircle, "RangeCircleImage");
			s.spellTargetObject = Obj("SpellTarget"); s.spellTargetImage = UI<Image>(s.spellTargetObject, "SpellTargetImage");
			s.barbaricBlowAttackEffect = boy.Child("BarbaricBlowAttackEffect");
			s.windWalkIcon = Icon("WindWalkIcon", "SpellIcon"); s.ancientArmorIcon = Icon("AncientArmorIcon", "SpellIcon");
			s.tribalTrapIcon = Icon("TribalTrapIcon", "SpellIcon"); s.soulShockIcon = Icon("SoulShockIcon", "SpellIcon");
			s.barbaricBlowIcon = Icon("BarbaricBlowIcon", "SpellIcon"); s.runeOfReflectionIcon = Icon("RuneOfReflectionIcon", "SpellIcon");
			s.windWalkEffect = Asset(Effect("Spell_Effect_Windwalk", true));
			s.aaEffect1 = Asset(Effect("Spell_Effect_Ancient_Armor_PREFAB", true));
			// The two "Break" effects are plain objects tagged "Spell", without UpdateSpellStats
			// or SpellsStayOnPlayer.
			s.aaEffectD = Asset(Obj("Spell_Effect_Ancient_Armor_Break", null, "Spell"));
			s.barbaricBlowEffect = Asset(Effect("Spell_Effect_BarbaricBlow", true));
			s.rorEffect = Asset(Effect("Spell_Effect_Rune_of_Reflection", true));
			s.rorEffectD = Asset(Obj("Spell_Effect_Rune_of_Reflection_Break", null, "Spell"));
			// Soul shock and tribal trap each get a trigger sphere: radius 3 for the shock and 1.5
			// for the trap.
			var soulShock = Effect("Spell_Effect_SoulShock", false);
			soulShock.Add<SphereCollider>(c => { c.isTrigger = true; c.radius = 3f; });
			soulShock.Add<SoulShock>();
			s.soulShockEffect = Asset(soulShock);
			var trap = Effect("Spell_Effect_Tribal_Trap_PREFAB", false);
			trap.Add<SphereCollider>(c => { c.isTrigger = true; c.radius = 1.5f; });
			// The trap's "Wall" and "Trap" children start inactive, and the ring's Rotate starts
			// disabled. TribalTrap receives both children as wall and trap.
			var trapWall = trap.Child("Wall"); trapWall.SetActive(false);
			var trapRing = trap.Child("Trap"); trapRing.Add<Rotate>().enabled = false; trapRing.SetActive(false);
			trap.Add<TribalTrap>(t => { t.wall = trapWall; t.trap = trapRing; });
			s.tribalTrapEffect = Asset(trap);
			// The six spell names follow the same order as the icon fields set above; the passive
			// and deal pools below match their icons the same way.
			s.spellPool = new List<string> { "WindWalk", "AncientArmor", "TribalTrap", "SoulShock", "BarbaricBlow", "RuneOfReflection" };
		});
		boy.Add<PassiveManager>(p =>
		{
			p.spellCanvas = spellCanvas;
			p.detectTrapsIcon = Icon("DetectTrapsIcon", "SpellIcon"); p.detectSecretsIcon = Icon("DetectSecretsIcon", "SpellIcon");
			p.areaAttackIcon = Icon("AreaAttackIcon", "SpellIcon"); p.lightLeggedIcon = Icon("LightLeggedIcon", "SpellIcon");
			p.guardsx2Icon = Icon("Guardsx2Icon", "SpellIcon"); p.ratsx2Icon = Icon("Ratsx2Icon", "SpellIcon"); p.ghostsx2Icon = Icon("Ghostsx2Icon", "SpellIcon");
			p.passivePool = new List<string> { "DetectTraps", "DetectSecrets", "AreaAttack", "LightLegged", "Guardsx2", "Ratsx2", "Ghostsx2" };
		});
		boy.Add<FootprintSpawner>(f => { f.leftFootLocation = boy.Child("LeftFoot").transform; f.rightFootLocation = boy.Child("RightFoot").transform; });
		boy.Add<BoyAudio>();

		var shielders = Obj("ShielderParent");
		shielders.Add<SpellsStayOnPlayer>();
		shielders.Add<Rotate>(r => r.speed = 180f); // the shielders orbit the boy
		shielders.Add<ShielderParent>(s =>
		{
			var list = Enumerable.Range(1, 4).Select(i =>
			{
				// Multiplying i by a quarter turn spaces the four shielders 90 degrees apart on a
				// unit circle at height 0.5. For example, i=1 gives about (0, 0.5, 1), i=2 (-1,
				// 0.5, 0), i=3 (0, 0.5, -1) and i=4 (1, 0.5, 0), where the cosine of a quarter
				// turn comes out as a tiny float rather than exactly 0.
				var g = shielders.Child("Shielder" + i).At(Mathf.Cos(i * Mathf.PI / 2f), 0.5f, Mathf.Sin(i * Mathf.PI / 2f));
				g.Trigger(0.5f);
				g.Add<Shielder>(sh => { sh.shielderParent = shielders; sh.thisShielderNumber = i; });
				return g;
			}).ToArray();
			// list[0] is Shielder1, whose thisShielderNumber is 1, so the field numbers and the
			// shielder numbers agree.
			s.shielder1 = list[0]; s.shielder2 = list[1]; s.shielder3 = list[2]; s.shielder4 = list[3];
		});
		Obj("xxxPickUpManager").Add<PickUpManager>(p => p.shielderParent = shielders);

		// menus
		mainMenuCanvas.gameObject.Add<AudioSource>();
		mainMenuCanvas.gameObject.Add<MainMenu>(m =>
		{
			m.optionsMenu = optionsCanvas; m.creditsMenu = creditsCanvas; m.statsMenu = statsCanvas;
			// The quit menu is a canvas under the main menu that starts hidden.
			m.quitMenu = UI<Canvas>(mainMenuCanvas.gameObject, "QuitMenu"); m.quitMenu.enabled = false;
			m.boy = boy; m.player = player; m.levelNameTextObject = levelName; m.manager = manager; m.soundManager = soundManager;
			m.musicManager = musicManager; m.narrationManager = narration; m.faderObject = fader;
		});
		optionsCanvas.gameObject.Add<OptionsMenu>(o =>
		{
			o.musicManagerObject = musicManager; o.soundManagerObject = soundManager;
			o.optionsMenu = optionsCanvas; o.mainMenu = mainMenuCanvas; o.pauseMenu = pauseCanvas; o.bindMenu = bindCanvas;
			o.mainLight = mainLight; o.menuLight = menuLight; o.narrationCanvas = narrationCanvas.gameObject;
			// The sliders start at 10 for music and sound, 5 for brightness and 90 for rotate
			// speed. Each one calls the matching method of this OptionsMenu.
			o.musicSlider = MakeSlider(optionsCanvas, "MusicSlider", 10f, o.ChangeMusicVolume); o.soundSlider = MakeSlider(optionsCanvas, "SoundSlider", 10f, o.ChangeSoundVolume);
			o.brightnessSlider = MakeSlider(optionsCanvas, "BrightnessSlider", 5f, o.ChangeBrightness); o.rotateSlider = MakeSlider(optionsCanvas, "RotateSlider", 90f, o.ChangeRotateSpeed);
			// brightnessValue 5 matches the brightness slider's starting value.
			o.res1 = 1280; o.res2 = 720; o.brightnessValue = 5f;
		});
		pauseCanvas.gameObject.Add<PauseMenu>(p =>
		{
			p.mainMenuCanvas = mainMenuCanvas; p.optionsCanvas = optionsCanvas;
			p.manager = manager; p.musicManager = musicManager; p.soundManager = soundManager; p.levelNameTextObject = levelName;
			p.boy = boy; p.player = player; p.faderObject = fader;
		});
		bindCanvas.gameObject.Add<Remapper>(r =>
		{
			// bindTexts[0] to bindTexts[5] go in order to spellBindText1 to spellBindText6.
			r.spellBindText1 = bindTexts[0]; r.spellBindText2 = bindTexts[1]; r.spellBindText3 = bindTexts[2];
			r.spellBindText4 = bindTexts[3]; r.spellBindText5 = bindTexts[4]; r.spellBindText6 = bindTexts[5];
		});
		statsCanvas.gameObject.Add<GameStats>();
		dealCanvas.gameObject.Add<DealManager>(d =>
		{
			d.spellCanvas = spellCanvas;
			d.doubleDmgIcon = Icon("DoubleDmgIcon", "DealIcon"); d.dmgFromMpIcon = Icon("DmgFromMpIcon", "DealIcon");
			d.onlyStaminaOrbsIcon = Icon("OnlyStaminaOrbsIcon", "DealIcon"); d.onlyMagicOrbsIcon = Icon("OnlyMagicOrbsIcon", "DealIcon");
			d.dmgFromMissingSpIcon = Icon("DmgFromMissingSpIcon", "DealIcon"); d.extraSpellIcon = Icon("ExtraSpellIcon", "DealIcon");
			d.extraPassiveIcon = Icon("ExtraPassiveIcon", "DealIcon");
			d.dealPool = new List<string> { "DoubleDmg", "DmgFromMp", "OnlyStaminaOrbs", "OnlyMagicOrbs", "DmgFromMissingSp", "ExtraSpell", "ExtraPassive" };
		});
		dealCanvas.gameObject.Add<PowerUp>();
		creditsCanvas.gameObject.Add<MenuCredits>(m =>
		{
			// The credits text is a child of the credits canvas and scrolls at 40, the same speed
			// the narration object's CreditManager gets.
			m.movingObject = Obj("CreditsText", creditsCanvas.gameObject);
			m.movingObject.AddComponent<RectTransform>();
			m.scrollSpeed = 40f;
		});
		loreCanvas.gameObject.Add<LoreManager>();

		// This runs last so every root object built above gets its blanks. Only objects with no
		// parent are passed in.
		foreach (GameObject g in World.SceneObjects.Where(g => g.transform.parent == null)) Blanks(g);
	}

	/// <summary>An options slider whose moves call its OptionsMenu method, as the scene wires them.</summary>
	static Slider MakeSlider(Canvas canvas, string name, float value, System.Action<float> changed)
	{
		var s = UI<Slider>(canvas.gameObject, name);
		// The value is set before the listener is added, so assigning the starting value cannot
		// call the OptionsMenu handler; only later moves do.
		s.value = value; s.onValueChanged.AddListener(changed);
		return s;
	}
}
