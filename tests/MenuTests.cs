/*
 * Checks the main menu in MenuLoader: the running mascot's path and what a tap on it does, camera
 * size per screen shape, the settings sidebar's sound toggles and credits, and the quit window
 * with the debug win and saving on quit. TapMascot taps the mascot wherever it stands at that
 * moment and returns the host's printed output, so tests look for Page in it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	// A tap on the running mascot, wherever it is now.
	static string TapMascot()
	{
		Vector3 p = Obj("qubRunObj").transform.position;
		// Invariant culture keeps a dot as the decimal point, so the command reads the same under
		// any locale.
		return Output("tap " + p.x.ToString(CultureInfo.InvariantCulture) + " " + p.y.ToString(CultureInfo.InvariantCulture));
	}

	const string Page = "open URL https://www.facebook.com/examplestudio";

	[Fact]
	public void MascotRunsBetweenItsPointsAndATapOpensThePageUnlessSettingsAreOpen()
	{
		Start("MenuLoader");
		Run("wait 0.1");
		Assert.Equal(8f, Camera.main.orthographicSize);
		float min = 0, max = 0;
		// Over 7 seconds sampled every 0.1 seconds, the mascot stays at y -5 while x reaches about
		// -3 and about 3.
		for (int i = 0; i < 70; i++)
		{
			Run("wait 0.1");
			Vector3 p = Obj("qubRunObj").transform.position;
			Assert.Equal(-5f, p.y);
			min = Math.Min(min, p.x);
			max = Math.Max(max, p.x);
		}
		Assert.InRange(min, -3f, -2.8f);
		Assert.InRange(max, 2.8f, 3f);
		Assert.Contains(Page, TapMascot());
		Run("click settingsButton", "wait 0.1");
		// With settings open, the tap prints no page request; closing them brings it back.
		Assert.DoesNotContain(Page, TapMascot());
		Run("wait 1", "click settingsButtonDown", "wait 0.1");
		Assert.Contains(Page, TapMascot());
	}

	[Theory]
	[InlineData(1536, 2048, 6.1f)]
	[InlineData(1080, 2160, 5f)]
	public void CameraSizeFollowsOnlyTheListedAspects(int w, int h, float size)
	{
		Scenes.Boot("MenuLoader", data, 1, w, h);
		Run("wait 0.1");
		Assert.Equal(size, Camera.main.orthographicSize);
	}

	[Fact]
	public void SettingsToggleMusicAndSoundRollTheCreditsAndClose()
	{
		Start("MenuLoader");
		Run("wait 0.5");
		// Before settings open, this click prints nothing and writes no Music key.
		Assert.Equal("", Output("click musicOFFButton"));
		Assert.False(PlayerPrefs.HasKey("Music"));
		Run("click settingsButton", "wait 2");
		Assert.Equal(-4.6f, Obj("guiSideBar").transform.position.x, 3);
		Assert.True(El("settingsButtonDown").enabled);
		// The ON buttons mute: each prints a volume 0 line and saves 0, and the matching OFF
		// button saves 1 again.
		Assert.Contains("volume Music 0" + Environment.NewLine, Output("click musicONButton"));
		Assert.Equal(0, Pref("Music"));
		Assert.False(El("musicONButton").enabled);
		Run("click musicOFFButton");
		Assert.Equal(1, Pref("Music"));
		Assert.Contains("volume SFX 0" + Environment.NewLine, Output("click soundONButton"));
		Assert.Equal(0, Pref("SFX"));
		Run("click soundOFFButton");
		Assert.Equal(1, Pref("SFX"));
		Run("click infoButton", "wait 10");
		Assert.True(El("creditsWindow").enabled);
		// Ten seconds in, the credits are still scrolling; 27 seconds later they rest at y -6.
		Assert.InRange(El("creditsCont").positionAndSize.y, -Screen.height + 1, -100);
		Run("wait 27");
		Assert.Equal(-6f, El("creditsCont").positionAndSize.y, 3);
		Run("click settingsButtonDown", "wait 2");
		Assert.False(El("creditsWindow").enabled);
		Assert.False(El("musicONButton").enabled);
		// Closing settings hides the credits and music buttons and slides the sidebar from -4.6
		// back to -6.5.
		Assert.Equal(-6.5f, Obj("guiSideBar").transform.position.x, 3);
		Assert.True(El("settingsButton").enabled);
	}

	[Fact]
	public void SavedMuteShowsWhenTheSettingsOpen()
	{
		Start("MenuLoader", ("Music", 0), ("SFX", 0));
		Run("wait 0.5", "click settingsButton");
		Assert.True(El("musicOFFButton").enabled);
		Assert.True(El("soundOFFButton").enabled);
		Assert.False(El("musicONButton").enabled);
		Assert.Equal(0, Pref("Music"));
	}

	[Fact]
	public void QuitWindowRateAndTheCompletedSaveAreKeptOnQuit()
	{
		Start("MenuLoader", ("Qbux", 700));
		Run("wait 0.5");
		Assert.False(El("quitWindow").enabled);
		Run("key Escape");
		Assert.True(El("quitWindow").enabled);
		Run("click closeQuitScreen");
		Assert.False(El("quitWindow").enabled);
		// Only the prompt prints a rate request; the button prints none.
		Assert.Contains("[UniRate] rate request", Output("click ratePrompt"));
		Assert.DoesNotContain("[UniRate]", Output("click rateButton"));
		// The debug win fills the save: for worlds 1 to 3, 90 stars each, level 29 completed with
		// 3 stars, and all three qublers unlocked.
		Run("click iWinButton");
		Assert.Equal(3, Pref("UnlockedQublers"));
		for (int w = 1; w < 4; w++)
		{
			Assert.Equal(90, Pref("World" + w + "_Stars"));
			Assert.Equal(3, Pref("W" + w + "_L29_Stars"));
			Assert.Equal(1, Pref("W" + w + "_L29_Completed"));
		}
		Run("key Escape");
		Assert.Contains("[app] quit", Output("click closeGame"));
		Assert.True(Engine.quitRequested);
		// On quit the save file holds tab-separated type, key and value lines, including the 700
		// Qbux set at start.
		string[] saved = File.ReadAllLines(Path.Combine(data, "PlayerPrefs.txt"));
		Assert.Contains("int\tQbux\t700", saved);
		Assert.Contains("int\tUnlockedQublers\t3", saved);
		Assert.Contains("int\tWorld3_Stars\t90", saved);
	}
}
