/*
 * Checks the splash and loading scenes: the order of the splash's loading labels, where
 * LoadSceneUW sends the player and which LoadScene value it leaves, and the hint screen's camera
 * size before it opens the level.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LoadingTests : Play
{
	[Fact]
	public void SplashStepsThroughItsLabelsAndOpensTheMenu()
	{
		Start("PTSplash");
		List<string> seen = new List<string>();
		// Samples the label once per frame at about 60 per second, for at most 120 frames or until
		// the scene changes, and keeps each new non-empty text in the order seen.
		for (int i = 0; i < 120 && Application.loadedLevelName == "PTSplash"; i++)
		{
			string t = Text("loadingLabel");
			Run("wait 0.0167");
			if (t != "" && !seen.Contains(t)) seen.Add(t);
		}
		Assert.Equal(new[] { "Loading Qublers...", "Loading Quizo's millions...", "Qublifying worlds..." }, seen);
		Assert.Equal("MenuLoader", Application.loadedLevelName);
	}

	[Fact]
	public void BackToMenuOpensMenuLoaderAndTheMapWhenMeteorModeIsNew()
	{
		Start("LoadSceneUW", ("LoadScene", 1), ("MeteorModeUnlocked", 1));
		Run("wait 0.5");
		Assert.Equal("LoadSceneUW", Application.loadedLevelName);
		Run("wait 1");
		Assert.Equal("MenuLoader", Application.loadedLevelName);
		// A new meteor unlock turns LoadScene 1 into 2; once it has been seen, the test's
		// LoadScene of 3 is kept.
		Assert.Equal(2, Pref("LoadScene"));
	}

	[Fact]
	public void BackToMenuKeepsTheScreenWhenMeteorModeWasSeen()
	{
		Start("LoadSceneUW", ("LoadScene", 3), ("MeteorModeUnlocked", 1), ("MeteorModeAlreadyUnlocked", 1));
		Run("wait 1.5");
		Assert.Equal("MenuLoader", Application.loadedLevelName);
		Assert.Equal(3, Pref("LoadScene"));
	}

	[Fact]
	public void HintScreenSetsTheCameraShowsAHintAndOpensTheLevel()
	{
		Start("ADScene", ("ProffyHintLevel", 31), ("World", 1), ("Level", 1));
		Run("wait 0.1");
		// 4.5 / 0.5625 = 8, the expected orthographic size.
		Assert.Equal(4.5f / 0.5625f, Camera.main.orthographicSize, 3);
		Assert.NotEqual("", Text("label1"));
		Run("wait 1.5");
		Assert.Equal("GridTest", Application.loadedLevelName);
	}
}
