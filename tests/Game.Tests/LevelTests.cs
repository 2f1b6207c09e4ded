/*
 * Checks the level flow by typing host commands into a freshly loaded scene and reading component
 * fields back. It covers level select, per-level generation, the stair chain from the tutorial to
 * the snow field, the pause and lore menus, narration timing, music, banners, weather effects and
 * cheat keys. Each test enters a level through the main menu and then advances game time with
 * "wait" commands. Every wait in a test adds to the ones before it, so the delays are cumulative.
 * Objects are looked up by path through Get, Tagged and Commands.Find at the moment they are
 * checked, not earlier.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Levels from the host: level select, generation, stairs, pause menu, narration, music, banners and
/// screen helpers, cheats.</summary>
public class LevelTests : Play
{
	/// <summary>
	/// Opens level select and then picks the level by appending its name to the method name with no
	/// space, so Start("Tutorial") calls PlayTutorial.
	/// </summary>
	void Start(string level) { Do("call MainMenuCanvas MainMenu Play", "call MainMenuCanvas MainMenu Play" + level); }

	/// <summary>
	/// The text is looked up again on each read, so after a level change or scene load it reads
	/// whichever NarrationCanvas is present.
	/// </summary>
	static Text Subtitles { get { return Get<Text>("NarrationCanvas/SubtitlesText"); } }

	/// <summary>
	/// Invariant culture writes fractions with a dot, as in 8.5, on any machine locale, so the
	/// numbers embedded in set and click commands are not written with a locale decimal comma.
	/// </summary>
	static string At(string format, params object[] args) { return string.Format(CultureInfo.InvariantCulture, format, args); }

	/// <summary>Stands the boy just west of the object and walks him into it.</summary>
	void WalkInto(string obj)
	{
		// The object's position is read once, before the move. For stairs at (10, 0, 4), the boy
		// is set to 8.5,0,4, the right button (1) is clicked at 10 4, and 0.6 s is allowed for the
		// step into it.
		Vector3 p = Commands.Find(obj).transform.position;
		Do(At("set Boy Transform position {0},0,{1}", p.x - 1.5f, p.z), At("click 1 {0} {1}", p.x, p.z), "wait 0.6");
	}

	/// <summary>
	/// The timeline runs: fader black 0.5 s after PlayDungeon; fader clear with the banner up and
	/// the boy on the PlayerSpawn at 2.2 s; the first narration line at 3.7 s; then two Escapes.
	/// </summary>
	[Fact]
	public void PlayDungeonFadesShowsTheBannerPlayerAndFirstLineThenAllowsPause()
	{
		var menu = Get<MainMenu>("MainMenuCanvas");
		var setup = Get<SetupLevelGen>("xManager");
		var pause = Get<PauseMenu>("PauseMenuCanvas");
		Do("call MainMenuCanvas MainMenu Play");
		// In a normal build, level select is reached with both the tutorial and snow-field buttons
		// enabled.
		Assert.True(menu.inlevelSelect && menu.tutorialButton.enabled && menu.snowFieldButton.enabled);
		Do("call MainMenuCanvas MainMenu PlayDungeon", "wait 0.5");
		// Choosing a level disables the main-menu buttons as well as leaving the main menu.
		Assert.False(menu.inMainMenu || menu.playButton.enabled || menu.dungeonButton.enabled);
		// Entering a level switches from the menu light to the main light.
		Assert.True(setup.inDungeon && !setup.inTutorial && setup.mainLight.enabled && !setup.menuLight.enabled);
		Assert.True(Get<Animator>("Fader").GetBool("black"));
		Do("wait 1.7");
		Assert.False(Get<Animator>("Fader").GetBool("black"));
		Assert.True(Get<Animator>("LevelNameText").GetBool("showText"));
		Assert.Equal("- Dungeon -", Get<Text>("LevelNameText").text);
		Assert.Equal(GameObject.FindGameObjectWithTag("PlayerSpawn").transform.position, Commands.Find("Boy").transform.position);
		Assert.True(Get<VitalManager>("Boy").model.renderer.enabled);
		Do("wait 1.5");
		Assert.StartsWith("startLines", Subtitles.text);
		// The Escape pressed at 5.2 s is expected to leave the game unpaused, while the one half a
		// second later must pause it; both outcomes are pinned.
		Do("wait 1.5", "key Escape");
		Assert.False(pause.gamePaused);
		Do("wait 0.5", "key Escape");
		Assert.True(pause.gamePaused);
	}

	[Fact]
	public void TheDemoOffersOnlyTheDreamAndTheDungeonAndItsStairsEndIt()
	{
		// The demo flag has to be set before level select opens, because the buttons are checked
		// right after Start.
		Do("set xManager SetupLevelGen thisIsDemo true");
		var menu = Get<MainMenu>("MainMenuCanvas");
		Start("Tutorial");
		Assert.False(menu.castleButton.enabled || menu.woodsButton.enabled || menu.minesButton.enabled || menu.snowFieldButton.enabled);
		Do("wait 1.5");
		WalkInto("TutorialRoom(Clone)/Stairs");
		Do("wait 1");
		Assert.True(Get<SetupLevelGen>("xManager").inDungeon);
		// In the demo, the tutorial's stairs still lead to a generated dungeon.
		Assert.Contains("xDungeonRoomBareStart(Clone)", Tagged("Room"));
		WalkInto("xDungeonRoomBareBoss(Clone)/Stairs");
		Do("wait 2");
		var credits = Get<CreditManager>("xNarrationManager");
		Assert.True(credits.inDemoEndScreen && credits.demoEndCanvas.activeSelf);
		Assert.Equal(1, Get<GameStats>("StatsCanvas").endOfDemoReached);
		// The dungeon boss's stairs open the demo end screen, bump endOfDemoReached to 1 and clear
		// every room, instead of building the next level.
		Assert.True(Get<SetupLevelGen>("xManager").inDungeon); // no castle in the demo
		Assert.Empty(Tagged("Room"));
		Do("key Escape");
		// Escape on the demo end screen does not pause.
		Assert.False(Get<PauseMenu>("PauseMenuCanvas").gamePaused);
	}

	/// <summary>
	/// Castle rooms share the "xWall_" wall prefix with the dungeon, so the prefix column is not
	/// simply derived from the level name.
	/// </summary>
	[Theory]
	[InlineData("Dungeon", "xWall_", "Guardian_Spinner1", "- Dungeon -")]
	[InlineData("Castle", "xWall_", "Guardian_Boomer", "- Castle -")]
	[InlineData("Woods", "xWoodsWall_", "Guardian_Gasser1", "- Woods -")]
	[InlineData("Mines", "xMinesWall_", "Guardian_Driller", "- Mines -")]
	[InlineData("Snow", "xSnowWall_", "Guardian_Final_Hat", "- Snow Field -")]
	public void EachLevelIsBuiltFromItsOwnFolders(string level, string walls, string boss, string banner)
	{
		var astar = Get<AstarPath>("A*");
		Start(level);
		Do("wait 1.5");
		string[] rooms = Tagged("Room");
		// roomNumber is read after generation and sets how many numbered rooms are expected.
		int n = Get<Generator>("xManager").roomNumber;
		Assert.Single(rooms, r => r == "x" + level + "RoomBareStart(Clone)");
		Assert.Single(rooms, r => r == "x" + level + "RoomBareBoss(Clone)");
		// "x" + level + "Room" is level.Length + 5 characters long, so that index is the character
		// right after "Room". For Dungeon, index 12 is the character that follows "xDungeonRoom"
		// and is a digit in a name like "xDungeonRoom4(Clone)". BareStart and BareBoss fail the
		// digit test, which leaves the roomNumber - 1 numbered rooms.
		Assert.Equal(n - 1, rooms.Count(r => r.StartsWith("x" + level + "Room") && char.IsDigit(r[level.Length + 5])));
		// Combat, magic and deal rooms together must number exactly three.
		Assert.Equal(3, rooms.Count(r => r.Contains("CombatRoom") || r.Contains("MagicRoom") || r.Contains("DealRoom")));
		// Side rooms are optional, with at most two per room counted by roomNumber.
		Assert.InRange(rooms.Count(r => r.Contains("Sideroom")), 0, 2 * n);
		// Only combat and magic rooms are exempt from the level prefix. Deal rooms and side rooms
		// must come from the level's own set.
		Assert.All(rooms.Where(r => !r.Contains("Combat") && !r.Contains("Magic")), r => Assert.StartsWith("x" + level, r));
		Assert.NotEmpty(Tagged("Wall"));
		Assert.All(Tagged("Wall"), w => Assert.StartsWith(walls, w));
		Assert.NotEmpty(Tagged("DoorCol"));
		Assert.Contains(boss, Tagged("Boss"));
		Assert.Equal(banner, Get<Text>("LevelNameText").text);
		// Doors start unlocked.
		Assert.All(GameObject.FindGameObjectsWithTag("Door"), d => Assert.False(d.GetComponent<Door>().locked));
		// The A* graph is expected to have been scanned at least twice by the time the level is
		// up.
		Assert.True(astar.scans >= 2);
		Assert.Equal(Commands.Find("x" + level + "RoomBareStart(Clone)/PlayerSpawn").transform.position, Commands.Find("Boy").transform.position);
	}

	[Fact]
	public void StairsLeadFromTheDreamThroughEveryLevelToTheSnowField()
	{
		var setup = Get<SetupLevelGen>("xManager");
		var music = Get<MusicManager>("xMusicManager");
		var stats = Get<GameStats>("StatsCanvas");
		// The save lives in the test's own temporary data folder, which is deleted when the test
		// ends.
		string save = Path.Combine(data, "saveData.dat");
		Start("Tutorial");
		Do("wait 1.5");
		string stairs = "TutorialRoom(Clone)/Stairs";
		string[] levels = { "Dungeon", "Castle", "Woods", "Mines", "Snow" };
		AudioClip[] clips = { music.dungeonMusic, music.castleMusic, music.woodsMusic, music.minesMusic, music.snowMusic };
		for (int i = 0; i < levels.Length; i++)
		{
			// The save is deleted before each stair walk, so File.Exists afterwards proves that
			// this transition wrote it.
			File.Delete(save);
			// A taken deal is planted before each transition so the test can check that the stairs
			// clear it.
			Do("set DealCanvas DealManager dealTaken true", "set Boy VitalManager curHP 3");
			WalkInto(stairs);
			Assert.True(File.Exists(save));
			// furthestLevelReached counts from 1 for the dungeon up to 5 for the snow field.
			Assert.Equal(i + 1, stats.furthestLevelReached);
			Assert.False(Get<DealManager>("DealCanvas").dealTaken);
			Do("wait 0.6");
			// Exactly one level flag may be set. For i = 2 (Woods), the projection gives false,
			// false, true, false, false, and that must match inDungeon through inSnow in order.
			Assert.Equal(new[] { setup.inDungeon, setup.inCastle, setup.inWoods, setup.inMines, setup.inSnow }, levels.Select(l => l == levels[i]));
			Assert.Contains("x" + levels[i] + "RoomBareStart(Clone)", Tagged("Room"));
			// The room that held the stairs just used must be gone: TutorialRoom(Clone) on the
			// first pass, and the previous level's boss room after that.
			Assert.DoesNotContain(stairs.Split('/')[0], Tagged("Room"));
			Assert.Same(clips[i], Commands.Find("xMusicManager").GetComponent<AudioSource>().clip);
			// The next pass walks into the boss-room stairs of the level just entered.
			stairs = "x" + levels[i] + "RoomBareBoss(Clone)/Stairs";
		}
		// The snow field's own narration starts 4.2 s after arrival, after the last transition.
		Do("wait 4.2");
		Assert.StartsWith("snowStartLines", Subtitles.text);
	}

	[Fact]
	public void PauseMenuStopsTimeAndSoundsAndItsButtonsWork()
	{
		var pause = Get<PauseMenu>("PauseMenuCanvas");
		Start("Castle");
		Do("wait 6");
		// Rain sources that are playing are recorded before pausing, so that after unpausing
		// exactly these can be checked as resumed.
		AudioSource[] drips = Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Where(a => a.isPlaying && a.name.StartsWith("InsideRain")).ToArray();
		Assert.NotEmpty(drips);
		// Sources that are silent before the pause are recorded too, to check that unpausing does
		// not start them.
		AudioSource[] quiet = Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Where(a => !a.isPlaying).ToArray();
		Assert.NotEmpty(quiet);
		Do("key Escape", "wait 1");
		Assert.Equal(0f, Time.timeScale);
		// Outside the tutorial the pause menu hides the skip-tutorial button.
		Assert.True(pause.gamePaused && pause.continueButton.enabled && !pause.skipTutorialButton.enabled);
		Assert.All(drips, a => Assert.False(a.isPlaying));
		// The music keeps playing while the game is paused, even though the ambient sounds stop.
		Assert.True(Commands.Find("xMusicManager").GetComponent<AudioSource>().isPlaying);
		Do("call PauseMenuCanvas PauseMenu UnPauseGame");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(pause.gamePaused);
		Assert.All(drips, a => Assert.True(a.isPlaying));
		// Unpausing resumes only the sources that were playing before the pause.
		Assert.All(quiet, a => Assert.False(a.isPlaying));              // what wasn't playing stays quiet
		Do("key Escape", "call PauseMenuCanvas PauseMenu OptionsPress");
		Assert.True(Get<Canvas>("OptionsCanvas").enabled && pause.inOptionsMenu);
		// Escape from the options screen returns to the still-paused menu rather than resuming
		// play.
		Do("key Escape");
		Assert.False(Get<Canvas>("OptionsCanvas").enabled || pause.inOptionsMenu);
		Assert.True(pause.gamePaused && pause.continueButton.enabled);
		Do("call PauseMenuCanvas PauseMenu QuitConfirmation");
		// QuitConfirmation swaps continue for yes, and DontQuit swaps them back.
		Assert.True(pause.yesButton.enabled && !pause.continueButton.enabled);
		Do("call PauseMenuCanvas PauseMenu DontQuit");
		Assert.True(pause.continueButton.enabled && !pause.yesButton.enabled);
		// HP is lowered to 1 first, so that the reset back in the main menu is visible rather than
		// coincidental.
		Do("set Boy VitalManager curHP 1", "call PauseMenuCanvas PauseMenu QuitConfirmation", "call PauseMenuCanvas PauseMenu BackToMainMenu", "wait 0.2");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Get<MainMenu>("MainMenuCanvas").inMainMenu && Get<MainMenu>("MainMenuCanvas").playButton.enabled);
		Assert.True(Get<SetupLevelGen>("xManager").inTutorial);
		// Returning to the menu removes all generated rooms, walls, enemies, containers and
		// bosses.
		Assert.Empty(Tagged("Room").Concat(Tagged("Wall")).Concat(Tagged("Enemy")).Concat(Tagged("Container")).Concat(Tagged("Boss")));
		var vitals = Get<VitalManager>("Boy");
		// The boy is reset to 3 max and 2 current HP and MP, and placed at the origin.
		Assert.Equal(new[] { 3, 2, 3, 2 }, new[] { vitals.maxHP, vitals.curHP, vitals.maxMP, vitals.curMP });
		Assert.Equal(Vector3.zero, Commands.Find("Boy").transform.position);
	}

	[Fact]
	public void SkippingTheTutorialStartsTheDungeon()
	{
		var pause = Get<PauseMenu>("PauseMenuCanvas");
		Start("Tutorial");
		Do("wait 6", "key Escape");
		// The pause menu offers skipping only while in the tutorial.
		Assert.True(pause.skipTutorialButton.enabled);
		Do("call PauseMenuCanvas PauseMenu SkipConfirmation");
		Assert.True(pause.yesToSkipButton.enabled && pause.inSkipMenu);
		// A skip needs SkipConfirmation first. SkipTutorial then restores normal time and replaces
		// the tutorial room with a dungeon.
		Do("call PauseMenuCanvas PauseMenu SkipTutorial", "wait 1.5");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Get<SetupLevelGen>("xManager").inDungeon);
		Assert.Contains("xDungeonRoomBareStart(Clone)", Tagged("Room"));
		Assert.DoesNotContain("TutorialRoom(Clone)", Tagged("Room"));
	}

	[Fact]
	public void SubtitlesShowLinesForFiveSecondsInTheLevelColourAndTutorialLinesNameTheBoundKeys()
	{
		// Subtitles start switched off, and SubtitleToggle turns the narration canvas on.
		Assert.False(Get<Canvas>("NarrationCanvas").enabled);
		// Roll is rebound to Space and UpdateRemapper is called so that the tutorial hint names
		// the new key.
		Do("call OptionsCanvas OptionsMenu SubtitleToggle", "set BindCanvas Remapper kcRoll Space", "call BindCanvas Remapper UpdateRemapper");
		Assert.True(Get<Canvas>("NarrationCanvas").enabled);
		var tutorial = Get<Text>("NarrationCanvas/TutorialText");
		Start("Tutorial");
		Do("wait 4");
		Assert.Equal("You just gonna stand there? Get a move on.", Subtitles.text);
		// The hint names the right mouse button, which is the default movement button (1).
		Assert.Equal("Move with Right Mouse", tutorial.text);
		// Walking to x 6.2 brings on the next tutorial line and the roll hint.
		Do("click 1 6.2 0", "wait 2");
		Assert.Equal("Traps up ahead. You'll have to be quick.", Subtitles.text);
		Assert.Equal("Roll with Space", tutorial.text);
		Do("key Escape", "call PauseMenuCanvas PauseMenu SkipTutorial", "wait 3.6");
		Assert.StartsWith("startLines", Subtitles.text);
		// Dungeon lines are tinted RGB 100, 150, 255.
		Assert.Equal((Color)new Color32(100, 150, 255, 255), Subtitles.color);
		Assert.False(tutorial.enabled);
		Do("call xNarrationManager NarrationManager DealLines");
		// DealLines does not replace a line that is still on screen.
		Assert.StartsWith("startLines", Subtitles.text); // a line already showing is not cut
		Do("wait 5.2");
		// By this point the dungeon's opening line has timed out and the subtitle is empty.
		Assert.Equal("", Subtitles.text);
		var lore = Get<LoreManager>("LoreCanvas");
		// ShowLore 1 1 opens the entry titled "Notice".
		Do("call LoreCanvas LoreManager ShowLore 1 1");
		Assert.Equal("Notice", lore.loreTitleText.text);
		Assert.True(lore.loreBGImage.activeSelf && lore.leaveButtonImage.enabled);
		Do("key Escape");
		Assert.False(lore.loreBGImage.activeSelf);
		// Escape toggles the lore background, off and then back on. Only LeaveLore closes the lore
		// view fully.
		Do("key Escape");
		Assert.True(lore.loreBGImage.activeSelf);
		Do("call LoreCanvas LoreManager LeaveLore");
		Assert.False(lore.loreBGImage.activeSelf || lore.leaveButtonImage.enabled || lore.loreShowning);
	}

	[Fact]
	public void MusicCrossfadesPerLevelVolumesFollowTheSlidersAndMenuClicksSound()
	{
		var music = Get<MusicManager>("xMusicManager");
		var menuSource = Get<AudioSource>("MainMenuCanvas");
		// Menu sounds start switched off, so StartMyAudio stays silent until MenuSoundToggle
		// switches them on.
		Do("call MainMenuCanvas MainMenu StartMyAudio 1.2");
		Assert.False(menuSource.isPlaying);
		Do("call OptionsCanvas OptionsMenu MenuSoundToggle", "call MainMenuCanvas MainMenu StartMyAudio 1.2");
		Assert.True(menuSource.isPlaying);
		Assert.Equal(1.2f, menuSource.pitch);
		Start("Dungeon");
		Do("wait 1.5");
		WalkInto("xDungeonRoomBareBoss(Clone)/Stairs");
		// Mid-transition, the music object holds two sources, the second carrying the castle track
		// at a partial volume, which shows the crossfade.
		AudioSource[] sources = Commands.Find("xMusicManager").GetComponents<AudioSource>();
		Assert.Equal(2, sources.Length);
		Assert.Same(music.castleMusic, sources[1].clip);
		Assert.InRange(sources[1].volume, 0.1f, 0.9f);
		Do("wait 1");
		AudioSource castle = Commands.Find("xMusicManager").GetComponent<AudioSource>();
		// One second later the crossfade has finished, leaving a single castle source at full
		// volume.
		Assert.Single(Commands.Find("xMusicManager").GetComponents<AudioSource>());
		Assert.Same(music.castleMusic, castle.clip);
		Assert.Equal(1f, castle.volume);
		Do("set MusicSlider Slider value 4", "call OptionsCanvas OptionsMenu ChangeMusicVolume 4", "set SoundSlider Slider value 3",
			"call OptionsCanvas OptionsMenu ChangeSoundVolume 3");
		// Sliders work in tenths: music 4 gives 0.4, and sound 3 gives 0.3 on the sword source.
		Assert.Equal(0.4f, castle.volume, 3);
		Assert.Equal(0.3f, Commands.Find("Boy/SwordCone").GetComponent<AudioSource>().volume, 3);
		Do("call PauseMenuCanvas PauseMenu BackToMainMenu", "wait 1.2");
		Assert.Same(music.dungeonMusic, Commands.Find("xMusicManager").GetComponent<AudioSource>().clip);
		// Back in the menu, the dungeon track returns at the slider's 0.4 rather than at full
		// volume.
		Assert.Equal(0.4f, Commands.Find("xMusicManager").GetComponent<AudioSource>().volume, 3);
	}

	[Fact]
	public void BannersCursorAndGlowFollowTheGame()
	{
		var cursor = Get<CursorChanger>("Main Camera");
		var glow = Get<GlowEffect>("Effect Camera");
		Do("hold Mouse1");
		// Holding the right button swaps in the clicked cursor, and releasing it restores the
		// normal one.
		Assert.Same(cursor.clickedCursor, cursor.myCursor);
		Do("release Mouse1");
		Assert.Same(cursor.normalCursor, cursor.myCursor);
		Assert.True(glow.enabled);
		Start("Dungeon");
		Do("wait 2.2");
		// The glow effect is on in the menu and off 2.2 s into the dungeon.
		Assert.False(glow.enabled);
		var banner = Get<Animator>("LevelNameText");
		Assert.True(banner.GetBool("showText"));
		Do("wait 4");
		// The banner hides within four more seconds.
		Assert.False(banner.GetBool("showText"));
		Do("call LevelNameText LevelNameText GotWindWalkText");
		Assert.Equal("Active Spell: Windwalk", Get<Text>("LevelNameText/PowerUpText").text);
		Assert.True(Get<Animator>("LevelNameText/PowerUpText").GetBool("showPurpleText") && Get<Animator>("LevelNameText/PowerUpDescriptionText").GetBool("showText"));
		Do("wait 4.1");
		// The power-up text hides 4.1 s after GotWindWalkText.
		Assert.False(Get<Animator>("LevelNameText/PowerUpText").GetBool("showPurpleText"));
	}

	[Fact]
	public void WeatherHelpersBlinkDripAndStartEmitting()
	{
		Start("Woods");
		Do("wait 1.2");
		GameObject lightning = Commands.Find("xWoodsRoomBareStart(Clone)/EffectSpawner/Rain(Clone)/Lightning");
		Assert.False(lightning.activeSelf);
		bool flashed = false;
		// The scene is polled in 0.1 s steps for at most 110 steps (11 s), until the woods
		// lightning first shows.
		for (int i = 0; i < 110 && !flashed; i++) { Do("wait 0.1"); flashed = lightning.activeSelf; }
		Assert.True(flashed);
		Do("wait 0.3");
		// A flash lasts under 0.3 s.
		Assert.False(lightning.activeSelf);

		// The scene is reloaded from the same data folder, so each weather check starts again from
		// the main menu.
		Scene.Load(data);
		Start("Mines");
		Do("wait 1.1");
		var sand = Get<ParticleSystem>("xMinesRoomBareStart(Clone)/EffectSpawner/Falling_Sand_Effect_Parent(Clone)/Falling_Sand_Effect");
		Assert.False(sand.enableEmission);
		Do("wait 1");
		// Mines sand starts without emission and begins emitting within a second.
		Assert.True(sand.enableEmission);

		Scene.Load(data);
		Start("Castle");
		Do("wait 1.5");
		var drips = Commands.Find("xCastleRoomBareStart(Clone)/EffectSpawner/InsideRain(Clone)").GetComponents<AudioSource>();
		// At least one castle rain source must be playing a clip whose name starts with "drip", in
		// any letter case.
		Assert.Contains(drips, s => s.isPlaying && s.clip.name.ToLower().StartsWith("drip"));
	}

	[Fact]
	public void BossMusicPlaysSofterAndLeavingTheFightBringsBackTheDungeonMusic()
	{
		Start("Dungeon");
		Do("wait 1.5");
		Vector3 boss = Commands.Find("Guardian_Spinner1").transform.position;
		// The boy starts 4 west of the boss and walks 1 toward it. After 1.5 s the boss music must
		// be playing at 0.65 volume.
		Do(At("set Boy Transform position {0},0,{1}", boss.x - 4f, boss.z), At("click 1 {0} {1}", boss.x - 3f, boss.z), "wait 1.5");
		var source = Commands.Find("xMusicManager").GetComponent<AudioSource>();
		Assert.Same(Get<MusicManager>("xMusicManager").bossMusic, source.clip);
		Assert.Equal(0.65f, source.volume, 3);
		Do("call PauseMenuCanvas PauseMenu BackToMainMenu", "wait 1.2");
		source = Commands.Find("xMusicManager").GetComponent<AudioSource>();
		Assert.Same(Get<MusicManager>("xMusicManager").dungeonMusic, source.clip);
		// Leaving for the menu restores the dungeon track at volume 1.
		Assert.Equal(1f, source.volume, 3);
	}

	/// <summary>
	/// This runs in both the demo and the full game.
	/// </summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheDreamsSpellAndItsKeyLabelStayBehindOnTheStairs(bool demo)
	{
		Do("set xManager SetupLevelGen thisIsDemo " + demo);
		var label = Get<Text>("SpellCanvas/bindText1");
		Start("Tutorial");
		Do("wait 6");
		WalkInto("TutorialRoom(Clone)/MagicSpawner");
		// Picking up the tutorial's magic grants Ancient Armor and shows its key label.
		Assert.True(Get<SpellManager>("Boy").hasAncientArmor && label.enabled);
		WalkInto("TutorialRoom(Clone)/Stairs");
		Do("wait 1");
		Assert.True(Get<SetupLevelGen>("xManager").inDungeon);
		Assert.False(Get<SpellManager>("Boy").hasAncientArmor);
		// Taking the stairs removes the spell and hides its label.
		Assert.False(label.enabled);
	}

	[Fact]
	public void CheatsWorkOnlyWhenSwitchedOn()
	{
		var vitals = Get<VitalManager>("Boy");
		var canvas = Get<Canvas>("xManager/cheatCanvas");
		Start("Dungeon");
		// With cheats off, Tab and Keypad8 do nothing: the canvas stays hidden and max HP stays 3.
		Do("wait 1.5", "key Tab", "key Keypad8");
		Assert.False(canvas.enabled);
		Assert.Equal(3, vitals.maxHP);
		Do("set xManager Cheats cheatsOn true", "key Tab");
		Assert.True(canvas.enabled);
		// Opening the cheat canvas freezes time, and submitting a code closes it and restores time
		// 1.
		Assert.Equal(0f, Time.timeScale);
		Do("set xManager/cheatInput Text text aa", "call xManager Cheats CheatCodes");
		Assert.False(canvas.enabled);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Get<SpellManager>("Boy").hasAncientArmor);
		// The code "aa" is expected to grant Ancient Armor and list it among the current spells.
		Assert.Contains("AncientArmor", Get<SpellManager>("Boy").currentSpellNames);
		Do("key Tab", "set xManager/cheatInput Text text ara", "call xManager Cheats CheatCodes");
		Assert.True(Get<PassiveManager>("Boy").hasAreaAttack);
		Do("key Keypad8", "key Keypad6", "key Alpha0");
		// Keypad8, Keypad6 and Alpha0 together lift max and current HP and MP to 4, and Keypad2
		// and Keypad4 bring both maxima back to 3.
		Assert.Equal(new[] { 4, 4, 4, 4 }, new[] { vitals.maxHP, vitals.curHP, vitals.maxMP, vitals.curMP });
		Do("key Keypad2", "key Keypad4");
		Assert.Equal(new[] { 3, 3 }, new[] { vitals.maxHP, vitals.maxMP });
		Do("hold Alpha9", "release Alpha9");
		// Holding Alpha9 leaves the dungeon boss at 1 HP.
		Assert.Equal(1, Get<VitalManager>("Guardian_Spinner1").curHP);
		Vector3 player = Commands.Find("Player").transform.position, boy = Commands.Find("Boy").transform.position;
		Do("key RightArrow", "key UpArrow", "wait 1");
		Assert.Equal(player + new Vector3(5, 0, 5), Commands.Find("Player").transform.position);
		// RightArrow and UpArrow each shift both Player and Boy by 5, one along x and one along z,
		// and after a second of play they have not been pulled back.
		Assert.Equal(boy + new Vector3(5, 0, 5), Commands.Find("Boy").transform.position); // and he stays there
	}
}
