using System.IO;
using UnityEngine;
using Xunit;

public class HostTests : Play
{
	[Fact]
	public void StartsIntoTheMainMenuAndIdles()
	{
		Assert.True(File.Exists(Path.Combine(data, "saveData.dat")));
		string shown = Do("wait 10", "show MainMenuCanvas MainMenu");
		var menu = Get<MainMenu>("MainMenuCanvas");
		Assert.True(menu.inMainMenu);
		Assert.True(menu.playButton.enabled && menu.optionsButton.enabled && menu.quitButton.enabled);
		Assert.Contains("inMainMenu = True", shown);
	}

	[Fact]
	public void CommandsSayWhatIsNotThere()
	{
		Assert.Contains("no object named 'Nobody'", Do("show Nobody"));
		Assert.Contains("has no component Ghost", Do("call MainMenuCanvas Ghost Play"));
		Assert.Contains("no key named 'Banana'", Do("key Banana"));
	}
}
