using System;
using System.IO;
using System.Linq;
using iGUI;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene through the host on a fresh save and drives it with host commands.</summary>
public abstract class Play : IDisposable
{
	protected readonly string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	/// <summary>Sets save values, then loads the scene as the host does.</summary>
	protected void Start(string scene, params (string key, object value)[] prefs)
	{
		Application.persistentDataPath = data;
		foreach (var p in prefs)
			if (p.value is int) PlayerPrefs.SetInt(p.key, (int)p.value);
			else if (p.value is float) PlayerPrefs.SetFloat(p.key, (float)p.value);
			else PlayerPrefs.SetString(p.key, (string)p.value);
		PlayerPrefs.Save();
		AudioController.StopAll();
		AudioController.played.Clear();
		Scenes.Boot(scene, data, 1, 1080, 1920);
	}

	protected static void Run(params string[] lines) { foreach (string l in lines) Program.Run(l); }
	/// <summary>Runs the lines and returns what they printed.</summary>
	protected static string Output(params string[] lines)
	{
		TextWriter old = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try { Run(lines); } finally { Console.SetOut(old); }
		return w.ToString();
	}
	protected static iGUIElement El(string name, int n = 1) { return Program.Element(name, n); }
	protected static string Text(string name) { return El(name).label.text; }
	protected static GameObject Obj(string name) { return Engine.Objects().First(g => g.name == name); }
	protected static int Pref(string key, int def = 0) { return PlayerPrefs.GetInt(key, def); }

	public void Dispose()
	{
		Assert.Empty(Engine.errors);
		if (Directory.Exists(data)) Directory.Delete(data, true);
	}
}
