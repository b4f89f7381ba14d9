/*
 * Checks how the menu's play and read-comic buttons route through the Comic scene, using the
 * FirstGame save value to tell a first play from a later one; each test boots MenuLoader and
 * drives it with timed host commands.
 */
using UnityEngine;
using Xunit;

public class ComicTests : Play
{
	[Fact]
	public void FirstPlayShowsTheComicThenTheMap()
	{
		Start("MenuLoader");
		Run("wait 0.5", "click playButton", "wait 2");
		Assert.Equal("Comic", Application.loadedLevelName);
		Run("tap 0 0", "wait 1.5");
		Assert.Equal("MenuLoader", Application.loadedLevelName);
		// Pref defaults to 1 here, so the 0 shows FirstGame was written rather than left absent.
		Assert.Equal(0, Pref("FirstGame", 1));
		Run("wait 0.5");
		Assert.True(Obj("OverWorld").activeSelf);
		Assert.False(Obj("MainMenu").activeSelf);
	}

	[Fact]
	public void LaterPlayGoesStraightToTheMap()
	{
		Start("MenuLoader", ("FirstGame", 0));
		Run("wait 0.5", "click playButton", "wait 2");
		Assert.Equal("MenuLoader", Application.loadedLevelName);
		Assert.Equal(2, SceneManager.instance.sceneNum);
		Assert.True(Obj("OverWorld").activeSelf);
	}

	[Fact]
	public void ReadComicReturnsToTheMenu()
	{
		Start("MenuLoader", ("FirstGame", 0));
		Run("wait 0.5", "click readComicButton", "wait 0.1");
		Assert.Equal("Comic", Application.loadedLevelName);
		Run("key Escape", "wait 1.5");
		Assert.Equal("MenuLoader", Application.loadedLevelName);
		Run("wait 0.2");
		Assert.True(Obj("MainMenu").activeSelf);
		Assert.Equal(0, Pref("FirstGame"));
	}
}
