// Stand-in for the Unity engine's runtime services: Time (a fixed step), Input (events fed by the
// host), Screen, Application (scene loads handed to the host), AsyncOperation, Debug, PlayerPrefs
// (kept in a file under persistentDataPath), Resources (from the Resources folder beside the
// program) and the immediate-mode GUI's Button.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		internal static float step = 1f / 60f;
		/// <summary>
		/// deltaTime is always the fixed step, so game time follows the frame count and not the
		/// clock; Unity does this only while captureFramerate is set above zero.
		/// </summary>
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		/// <summary>Fixes the step to 1 / captureFramerate seconds a frame.</summary>
		public static int captureFramerate { get { return (int)Math.Round(1 / step); } set { step = 1f / value; } }
		internal static void Advance() { deltaTime = step; time += step; frameCount++; }
		internal static void Reset() { deltaTime = 0; time = 0; frameCount = 0; }
	}

	public enum KeyCode
	{
		None, Escape, Menu, Return, Space, F8,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class Input
	{
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static bool tapped;
		public static Vector3 mousePosition { get; private set; }

		/// <summary>Host: a key pressed and released in the next frame.</summary>
		public static void SimulateKey(KeyCode key) { keys.Add(key); }
		/// <summary>Host: a finger tap at a screen point (y from the bottom) in the next frame.</summary>
		public static void SimulateTap(Vector3 screenPoint) { mousePosition = screenPoint; tapped = true; }

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// Both report a pressed key in the same frame, whereas Unity gives key up on a later frame
		/// than key down.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// Only button 0 is ever reported as released; Unity reports the other mouse buttons too.
		/// </summary>
		public static bool GetMouseButtonUp(int button) { return button == 0 && tapped; }
		internal static void EndFrame() { keys.Clear(); tapped = false; }
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
		public static float dpi;
		/// <summary>
		/// The fullscreen argument is ignored.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public static class Application
	{
		static string dataPath;
		public static string persistentDataPath
		{
			get { return dataPath ?? Path.Combine(AppContext.BaseDirectory, "data"); }
			set { dataPath = value; Directory.CreateDirectory(value); PlayerPrefs.Reload(); }
		}
		public static string loadedLevelName { get { return Engine.loadedScene; } }

		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { sceneName = name };
			Engine.operations.Add(op);
			return op;
		}
		/// <summary>
		/// Only prints the address, where Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[app] open URL " + url); }
		public static void Quit()
		{
			Console.WriteLine("[app] quit");
			foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>()) Engine.Call(b, "OnApplicationQuit", null);
			PlayerPrefs.Save();
			Engine.quitRequested = true;
		}
	}

	/// <summary>Progress rises to 0.9 over frames; the scene loads once allowSceneActivation is true.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		public float progress { get; private set; }
		public bool isDone { get; private set; }
		public bool allowSceneActivation = true;

		internal void Step()
		{
			// Progress climbs by a fixed 0.05 each step whatever the scene holds, where Unity's
			// reflects the actual loading work.
			progress = Mathf.Min(0.9f, progress + 0.05f);
			if (progress >= 0.9f && allowSceneActivation && !isDone)
			{
				isDone = true;
				progress = 1;
				Engine.operations.Remove(this);
				Engine.RequestLoad(sceneName);
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Console.WriteLine("[error] " + message); }
		// The host runs the game as a release player, not a development build.
		public static bool isDebugBuild { get { return false; } }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Reload() { values = null; }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string key = Uri.UnescapeDataString(p[1]), text = Uri.UnescapeDataString(p[2]);
						if (p[0] == "int") values[key] = int.Parse(text, CultureInfo.InvariantCulture);
						else if (p[0] == "float") values[key] = float.Parse(text, CultureInfo.InvariantCulture);
						else values[key] = text;
					}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); }
		/// <summary>Not a Unity member: every key and value, for the host's prefs command.</summary>
		public static IEnumerable<KeyValuePair<string, object>> All() { return Values.OrderBy(p => p.Key, StringComparer.Ordinal); }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(p => (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t"
				+ Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(System.Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
		}
	}

	/// <summary>
	/// Loads from the Resources folder beside the program: PATH.prefab is a JSON layout of a prefab
	/// (name, active, tag, position, components as type names or {"type": .., field: value}, children);
	/// any other file at PATH is blank art, a Sprite or Texture2D named after it.
	/// </summary>
	public static class Resources
	{
		internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			string key = path + "|" + type.Name;
			Object found;
			if (cache.TryGetValue(key, out found)) return found;
			string prefab = Path.Combine(Root, path + ".prefab");
			string dir = Path.GetDirectoryName(Path.Combine(Root, path));
			if (File.Exists(prefab) && type.IsAssignableFrom(typeof(GameObject)))
			{
				GameObject go = Build(JsonDocument.Parse(File.ReadAllText(prefab)).RootElement, null);
				Engine.MarkAsset(go);
				found = go;
			}
			else if (Directory.Exists(dir) && Directory.GetFiles(dir, Path.GetFileName(path) + ".*").Any(f => !f.EndsWith(".prefab")))
				found = type == typeof(Sprite) || type == typeof(Object) ? (Object)new Sprite() : new Texture2D();
			if (found != null) found.name = Path.GetFileName(path);
			cache[key] = found;
			return found;
		}

		static GameObject Build(JsonElement e, Transform parent)
		{
			JsonElement v;
			GameObject go = new GameObject(e.TryGetProperty("name", out v) ? v.GetString() : "GameObject");
			go.isAsset = true;
			if (parent != null) go.transform.SetParent(parent, false);
			if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
			if (e.TryGetProperty("active", out v)) go.SetActiveSilently(v.GetBoolean());
			if (e.TryGetProperty("position", out v))
				go.transform.localPosition = new Vector3(v[0].GetSingle(), v[1].GetSingle(), v[2].GetSingle());
			if (e.TryGetProperty("components", out v))
				foreach (JsonElement c in v.EnumerateArray())
				{
					string typeName = c.ValueKind == JsonValueKind.String ? c.GetString() : c.GetProperty("type").GetString();
					Component comp = go.AddComponent(FindType(typeName));
					if (c.ValueKind == JsonValueKind.Object)
						foreach (JsonProperty p in c.EnumerateObject())
						{
							FieldInfo f = comp.GetType().GetField(p.Name);
							if (f == null) continue;
							object value = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString()
								: p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetDouble() : p.Value.GetBoolean();
							f.SetValue(comp, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, (string)value) : System.Convert.ChangeType(value, f.FieldType, CultureInfo.InvariantCulture));
						}
				}
			if (e.TryGetProperty("children", out v))
				foreach (JsonElement child in v.EnumerateArray()) Build(child, go.transform);
			return go;
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in a.GetTypes())
					if ((t.FullName == name || t.Name == name) && typeof(Component).IsAssignableFrom(t)) return t;
			throw new TypeLoadException("No component type " + name);
		}
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIContent
	{
		public string text = "";
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	/// <summary>Immediate-mode GUI: a Button is pressed in OnGUI when the frame's tap falls in its rect (y from the top).</summary>
	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;
		public static bool Button(Rect position, string text)
		{
			// The text is ignored and nothing is drawn; Unity draws the button with its label.
			return Input.GetMouseButtonUp(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}
	}
}
