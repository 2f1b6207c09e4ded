/*
 * Checks the main menu and options flow through typed host commands. It covers opening and closing
 * submenus, error reporting for a bad key name, quitting, option effects on screen, audio and UI,
 * restoring settings over later starts, stats text, and the credits scroll and links. Options are
 * changed through slider values and toggle calls, and the effects are then read from Unity
 * settings and component fields.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void StartsIntoTheMainMenuWhoseSubMenusOpenAndThePauseKeyGoesBack()
	{
		var menu = Get<MainMenu>("MainMenuCanvas");
		// Do returns all output so far, so this matches whatever "show" printed after ten idle
		// seconds.
		Assert.Contains("inMainMenu = True", Do("wait 10", "show MainMenuCanvas MainMenu"));  // and idles there
		Assert.True(menu.playButton.enabled && menu.optionsButton.enabled && menu.quitButton.enabled);
		// Each submenu hides Play, and Escape brings it back with every submenu flag cleared.
		foreach (string press in new[] { "OptionsPress", "CreditsPress", "StatsPress" })
		{
			Do("call MainMenuCanvas MainMenu " + press);
			Assert.False(menu.playButton.enabled);
			Assert.True(menu.inOptionsMenu || menu.inCredits || menu.inStatsScreen);
			Do("key Escape");
			Assert.True(menu.playButton.enabled);
			Assert.False(menu.inOptionsMenu || menu.inCredits || menu.inStatsScreen);
		}
		Do("call MainMenuCanvas MainMenu QuitPress");
		Assert.True(menu.quitMenu.enabled);
		Do("call MainMenuCanvas MainMenu NoQuitPress");
		Assert.False(menu.quitMenu.enabled);
	}

	[Fact]
	public void AKeyNameThatDoesNotExistIsToldAndTheSessionGoesOn()
	{
		KeyCode roll = Get<Remapper>("BindCanvas").kcRoll;
		// An unknown enum name is reported in the output and the field keeps its old value. The
		// next set in the same session still works.
		Assert.Contains("no value named 'Nope'", Do("set BindCanvas Remapper kcRoll Nope"));
		Assert.Equal(roll, Get<Remapper>("BindCanvas").kcRoll);
		Do("set BindCanvas Remapper kcRoll H");
		Assert.Equal(KeyCode.H, Get<Remapper>("BindCanvas").kcRoll);
	}

	[Fact]
	public void QuitEndsTheRun()
	{
		Do("call MainMenuCanvas MainMenu QuitPress", "call MainMenuCanvas MainMenu QuitGame");
		// QuitGame needs QuitPress first to open the confirmation.
		Assert.True(Application.quitting);
	}

	[Fact]
	public void OptionsSetScreenQualityVolumesColoursAndCircleSpeed()
	{
		var options = Get<OptionsMenu>("OptionsCanvas");
		Do("call MainMenuCanvas MainMenu OptionsPress", "call OptionsCanvas OptionsMenu FullscreenToggle", "call OptionsCanvas OptionsMenu VSyncToggle",
			"call OptionsCanvas OptionsMenu ShadowToggle", "call OptionsCanvas OptionsMenu ColorToggle4",
			"set MusicSlider Slider value 5", "set RotateSlider Slider value 30", "wait 1.5");
		// Each toggle flips its default: fullscreen goes off, vSync goes to 1 with text "On", and
		// colour 4 turns the stamina bar to 0, 0.5, 1.
		Assert.False(Screen.fullScreen);
		Assert.Equal(1, QualitySettings.vSyncCount);
		Assert.Equal("On", options.vSyncText.text);
		Assert.Equal(new Color(0f, 0.5f, 1f, 1f), options.spBarImage.color);
		// Music slider 5 gives volume 0.5, and rotate slider 30 gives a circle speed of 30.
		Assert.Equal(0.5f, Commands.Find("xMusicManager").GetComponent<AudioSource>().volume, 3);
		Assert.Equal(30f, Get<Rotate>("Boy/Circle").speed);
		Do("call OptionsCanvas OptionsMenu GoToBindMenu");
		Assert.True(options.inBindMenu && Get<Canvas>("BindCanvas").enabled);
		Do("call BindCanvas Remapper BackToOptions");
		// BackToOptions closes the bind canvas and leaves the options menu open. Back then closes
		// the options menu itself.
		Assert.False(options.inBindMenu || Get<Canvas>("BindCanvas").enabled);
		Assert.True(options.optionsMenu.enabled);
		Do("call OptionsCanvas OptionsMenu Back");
		Assert.False(options.optionsMenu.enabled);
	}

	[Fact]
	public void ASecondStartRestoresOptionsKeysAndStats()
	{
		// The constructor's first scene load has already written the save.
		Assert.True(File.Exists(Path.Combine(data, "saveData.dat")));                        // the first start saves
		Do("call MainMenuCanvas MainMenu OptionsPress", "call OptionsCanvas OptionsMenu VSyncToggle", "call OptionsCanvas OptionsMenu ColorToggle4",
			"set BindCanvas Remapper kcRoll Space", "set StatsCanvas GameStats enemiesDefeated 7",
			"set MusicSlider Slider value 4", "set SoundSlider Slider value 3", "set BrightnessSlider Slider value 8", "call OptionsCanvas OptionsMenu Back");
		// Two further starts each reopen and close options, showing that values saved by one start
		// survive into the next.
		for (int start = 2; start <= 3; start++)
		{
			Scene.Load(data);
			var restored = Get<OptionsMenu>("OptionsCanvas");
			Assert.Equal(new[] { 4f, 3f, 8f }, new[] { restored.musicVolume, restored.soundVolume, restored.brightnessValue });
			// Brightness 8 gives an ambient red of 0.8.
			Assert.Equal(0.8f, RenderSettings.ambientLight.r, 3);
			Do("call MainMenuCanvas MainMenu OptionsPress", "call OptionsCanvas OptionsMenu Back");
		}
		var options = Get<OptionsMenu>("OptionsCanvas");
		Assert.True(options.vSyncOn);
		Assert.Equal(1, options.colorNumber4);
		Assert.Equal(new Color(0f, 0.5f, 1f, 1f), options.spBarImage.color);
		// The rebound roll key comes back both as a key code and in its label text.
		Assert.Equal(KeyCode.Space, Get<Remapper>("BindCanvas").kcRoll);
		Assert.Equal("Space", Get<Remapper>("BindCanvas").rollKeyText.text);
		Assert.Equal(7, Get<GameStats>("StatsCanvas").enemiesDefeated);
	}

	[Fact]
	public void StatsScreenShowsTheCounters()
	{
		// furthestLevelReached 2 is shown as Castle, matching the dungeon-to-snow order from 1 to
		// 5, and timesDied is shown under "Times fainted".
		Do("set StatsCanvas GameStats timesDied 3", "set StatsCanvas GameStats timesSoulShockUsed 2", "set StatsCanvas GameStats furthestLevelReached 2",
			"call MainMenuCanvas MainMenu StatsPress");
		var stats = Get<GameStats>("StatsCanvas");
		Assert.True(Get<Canvas>("StatsCanvas").enabled);
		Assert.StartsWith("Times fainted: 3", stats.deathsText.text);
		Assert.Contains("Most used: Soul Shock", stats.spellUsesText.text);
		Assert.Equal("Furthest level reached: Castle", stats.furthestLevelText.text);
	}

	[Fact]
	public void CreditsScrollRecordLinksAndGoBack()
	{
		// Pressing P starts the scroll, and after two seconds the text has risen above -228.
		Do("call MainMenuCanvas MainMenu CreditsPress", "key P", "wait 2");
		Assert.True(Get<MenuCredits>("CreditsCanvas").scrollStarted);
		Assert.True(Commands.Find("CreditsCanvas/CreditsText").transform.localPosition.y > -228f);
		// Console output is redirected so that the lines printed by the two link openers can be
		// compared. The finally block puts the console back even if a command throws.
		TextWriter console = Console.Out;
		var shown = new StringWriter();
		Console.SetOut(shown);
		try { Do("call xNarrationManager CreditManager OpenIGLink", "call xNarrationManager CreditManager OpenGRLink"); }
		finally { Console.SetOut(console); }
		Assert.Equal("Application.OpenURL: http://campaign.example/at/game" + Environment.NewLine
			+ "Application.OpenURL: http://community.example/sharedfiles/filedetails/?id=0" + Environment.NewLine, shown.ToString());
		Do("key Escape");
		Assert.True(Get<MainMenu>("MainMenuCanvas").playButton.enabled);
	}
}
