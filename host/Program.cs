// The host: builds a scene, then runs frames and feeds input from the commands on standard input
// (wait, click, key, tap, swipe, show, prefs, send, quit).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using iGUI;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// Without --seed the random seed comes from the tick count, so runs differ unless a seed
		// is given.
		string scene = "PTSplash", data = Path.Combine(Directory.GetCurrentDirectory(), "data");
		int seed = Environment.TickCount, width = 1080, height = 1920;
		// A flag takes the argument after it; any other argument becomes the scene name, so the
		// last such one wins.
		for (int i = 0; i < args.Length; i++)
		{
			// The screen size comes as WxH: "720x1280" gives width 720 and height 1280.
			if (args[i] == "--screen") { string[] wh = args[++i].Split('x'); width = int.Parse(wh[0]); height = int.Parse(wh[1]); }
			else if (args[i] == "--data") data = args[++i];
			else if (args[i] == "--seed") seed = int.Parse(args[++i]);
			else scene = args[i];
		}
		Scenes.Boot(scene, data, seed, width, height);
		string line;
		// Reads commands until input ends or the engine reports a quit request.
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
			Run(line);
		// With the input over, the game runs on for three seconds (the splash reaches the menu).
		if (!Engine.quitRequested) Engine.RunSeconds(3);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Uses the invariant culture so "0.5" parses the same under any locale.
	/// </summary>
	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Runs one command line.</summary>
	public static void Run(string line)
	{
		// Null separators split on whitespace, and empty entries are dropped, so runs of spaces
		// give no blank words.
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # are skipped as comments.
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		try
		{
			switch (w[0])
			{
				case "wait": Engine.RunSeconds(Num(w[1])); break;
				// The index is 1-based: "click okButton 2" clicks the second element of that name.
				case "click": Element(w[1], w.Length > 2 ? int.Parse(w[2]) : 1).click(); break;
				// One frame runs after a simulated key or tap so that scripts' Update sees it.
				case "key": Input.SimulateKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); Engine.Frame(); break;
				case "tap":
					// Tap coordinates are world units, turned into a screen point through the main
					// camera.
					Input.SimulateTap(Camera.main.WorldToScreenPoint(new Vector3(Num(w[1]), Num(w[2]), 0)));
					Engine.Frame();
					break;
				case "swipe": UnityEngine.Object.FindObjectOfType<SwipeControlXY>().Swipe(Num(w[1])); break;
				case "show": Show(w[1]); break;
				case "prefs":
					foreach (var p in PlayerPrefs.All()) Console.WriteLine(p.Key + " = " + p.Value);
					break;
				case "send":
					// The argument type follows its text: "1.5" is a float, "3" an int, anything
					// else a string, and none gives null.
					object arg = w.Length < 4 ? null : w[3].Contains('.') ? (object)Num(w[3]) : int.TryParse(w[3], out int n) ? n : w[3];
					GameObject.Find(w[1]).SendMessage(w[2], arg);
					break;
				case "quit": Application.Quit(); break;
				default: Console.WriteLine("unknown command: " + w[0]); break;
			}
		}
		catch (Exception e) when (!(e is OutOfMemoryException))
		{
			Engine.errors.Add(e);
			Console.WriteLine("[exception] " + e.GetType().Name + ": " + e.Message);
		}
	}

	/// <summary>The Nth (from 1) iGUI element of the scene with that name.</summary>
	public static iGUIElement Element(string name, int n = 1)
	{
		iGUIElement[] found = UnityEngine.Object.FindObjectsOfType<iGUIElement>().Where(e => e.variableName == name).ToArray();
		// An n of 0 or less still fails, with an IndexOutOfRangeException on found[n - 1].
		if (found.Length < n) throw new ArgumentException("no iGUI element " + name);
		return found[n - 1];
	}

	static void Show(string name)
	{
		iGUIElement[] els = UnityEngine.Object.FindObjectsOfType<iGUIElement>().Where(e => e.variableName == name).ToArray();
		foreach (iGUIElement e in els)
			Console.WriteLine(name + ": text=\"" + e.label.text + "\" enabled=" + e.enabled + " image=" + (e.image == null ? "none" : e.image.name));
		// iGUI elements win, and plain objects of that name are shown only when none matches.
		if (els.Length > 0) return;
		GameObject go = Engine.Objects().FirstOrDefault(g => g.name == name);
		if (go == null) { Console.WriteLine(name + ": not found"); return; }
		SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
		TextMesh tm = go.GetComponentInChildren<TextMesh>();
		Console.WriteLine(name + ": active=" + go.activeInHierarchy + " position=" + go.transform.position
			+ (sr != null ? " sprite=" + (sr.sprite == null ? "none" : sr.sprite.name) + " color=" + sr.color : "")
			+ (tm != null ? " text=\"" + tm.text + "\"" : ""));
	}
}
