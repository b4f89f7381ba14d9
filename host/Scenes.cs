// The host's scenes: each builds the objects its Unity scene would hold, with the project's
// components; one generic pass then fills every inspector reference (shared iGUI elements, blank
// placeholders), and the values each script needs are set before it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using iGUI;
using UnityEngine;

public static class Scenes
{
	static List<GameObject> built, prefabs;
	static Dictionary<string, iGUIElement> elements;
	static iGUIRoot root;

	// Arrays the scripts index into, by field name.
	static readonly Dictionary<string, int> arraySizes = new Dictionary<string, int> {
		{ "loadouts", 6 }, { "loadoutImages", 6 }, { "StarReference", 3 }, { "StarReferenceNoStroke", 3 },
		{ "equipTexture", 2 }, { "shipIndex", 3 }, { "cogs", 1 }, { "latchs", 1 }, { "gears", 1 } };

	/// <summary>Resets the engine and loads a scene, as the program's start does.</summary>
	public static void Boot(string scene, string dataDir, int seed, int width, int height)
	{
		Engine.scenes = new Dictionary<string, Action> {
			{ "PTSplash", () => Loading("MenuLoader", typeof(iGUICode_PTSplash), typeof(SceneLoader)) },
			{ "LoadSceneUW", () => Loading(null, typeof(iGUICode_ADScene), typeof(ProffyHints), typeof(LoadUnderworld)) },
			{ "ADScene", () => Loading("GridTest", typeof(iGUICode_ADScene), typeof(ProffyHints), typeof(SceneLoader)) },
			{ "MenuLoader", () => Build(MenuLoader) },
			{ "GridTest", () => Build(GridTest) },
			{ "Comic", () => Build(() => Obj("Comic", typeof(ComicManager))) },
			{ "QublerCnr", () => Build(QublerCnr) } };
		Application.persistentDataPath = dataDir;
		Engine.Reset();
		Time.captureFramerate = 60;
		Screen.SetResolution(width, height, true);
		UnityEngine.Random.InitState(seed);
		Engine.LoadScene(scene);
	}

	static void Loading(string next, params Type[] scripts)
	{
		Build(() => {
			Obj("LoadingScreen", typeof(LoadingScreen));
			SceneLoader loader = Obj("Loading", scripts).GetComponent<SceneLoader>();
			if (loader != null) loader.sceneName = next;
		});
	}

	static void Build(Action scene)
	{
		built = new List<GameObject>();
		prefabs = new List<GameObject>();
		elements = new Dictionary<string, iGUIElement>();
		root = Obj("iGUI", typeof(iGUIRoot)).GetComponent<iGUIRoot>();
		root.variableName = "root1";
		Obj("Main Camera", typeof(Camera)).tag = "MainCamera";
		Camera.main.transform.position = new Vector3(0, 0, -10);
		scene();
		foreach (GameObject go in built.ToArray()) Fill(go);
		foreach (GameObject go in prefabs) Engine.MarkAsset(go);
	}

	/// <summary>A scene object with the given components.</summary>
	public static GameObject Obj(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		foreach (Type t in components) go.AddComponent(t);
		built.Add(go);
		return go;
	}

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = Obj(name, components);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	/// <summary>A prefab asset: built like a scene object, taken out of the scene once filled.</summary>
	static GameObject Prefab(string name, params Type[] components)
	{
		GameObject go = Obj(name, components);
		prefabs.Add(go);
		return go;
	}

	static T Get<T>(GameObject go) where T : Component { return go.GetComponent<T>(); }

	static void MenuLoader()
	{
		GameObject manager = Obj("SceneManager", typeof(SceneManager), typeof(DataMaster));
		SceneManager sm = Get<SceneManager>(manager);
		sm.levelCounts = new int[] { 10, 6, 6 };

		GameObject menu = sm.MainMenu = Obj("MainMenu", typeof(MainMenuManager), typeof(iGUICode_MainMenu));
		MainMenuManager mm = Get<MainMenuManager>(menu);
		mm.qubRunStart = Child(menu, "qubRunStart").transform;
		mm.qubRunStart.position = new Vector3(-3, -5, 0);
		mm.qubRunEnd = Child(menu, "qubRunEnd").transform;
		mm.qubRunEnd.position = new Vector3(3, -5, 0);
		GameObject runner = Child(menu, "qubRunObj", typeof(SpriteRenderer), typeof(BoxCollider2D));
		runner.tag = "Facebook";
		Get<BoxCollider2D>(runner).size = new Vector2(2, 2);
		mm.qubRunObj = runner.transform;
		mm.qubFaceBookObj = Child(runner, "qubFaceBookObj", typeof(SpriteRenderer)).transform;
		mm.qubRunJTime = 3;
		// The sidebar's toggles are the menu's own buttons, that iGUICode_MainMenu's handlers answer to.
		mm.musicMuteButton = Element<iGUIButton>("musicONButton"); mm.musicMuteButtonOFF = Element<iGUIButton>("musicOFFButton");
		mm.soundMuteButton = Element<iGUIButton>("soundONButton"); mm.soundMuteButtonOFF = Element<iGUIButton>("soundOFFButton");
		// The quit and credits windows are hidden in the scene until the game opens them.
		Element<iGUIContainer>("quitWindow").enabled = Element<iGUIContainer>("creditsWindow").enabled = false;

		GameObject over = sm.OverWorld = Obj("OverWorld", typeof(OverworldManager), typeof(iGUICode_Overworld));
		OverworldManager om = Get<OverworldManager>(over);
		GameObject planets = Child(over, "Planets", typeof(ImageDisplayXYHorizontal), typeof(SwipeControlXY), typeof(OverworldAdjuster));
		Get<SwipeControlXY>(planets).maxValue = new Vector2(2, 0);
		om.menu_Planets_imgDisplay = Get<ImageDisplayXYHorizontal>(planets);
		GameObject comet = sm.meteorObject = om.meteorObj = Child(over, "Comet", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(CometControllor));
		comet.tag = "Meteor";
		comet.transform.position = new Vector3(-3, 5, 0);
		Get<BoxCollider2D>(comet).size = new Vector2(2, 2);
		GameObject cometText = sm.meteorText = om.meteorTextObj = Child(over, "CometText");
		// The comet's two texts: its level number (found by the scripts under CometText) and its countdown.
		om.meteorLevelText = Get<TextMesh>(Child(cometText, "CometLevel", typeof(MeshRenderer), typeof(TextMesh)));
		om.meteortimerText = Get<TextMesh>(Child(comet, "CometTimer", typeof(MeshRenderer), typeof(TextMesh)));
		// The comet's windows are hidden in the scene until the game opens them.
		Element<iGUIContainer>("cometLevelSummary").enabled = Element<iGUIContainer>("areyousureContainer").enabled = Element<iGUIPanel>("meteorUnlockedPanel").enabled = false;

		sm.UnderWorldPrefab = Prefab("UnderWorldPrefab", typeof(UnderworldManager), typeof(iGUICode_UnderworldTest), typeof(SlideManager), typeof(UnderworldInput));
		// The level map's iGUI comes with that prefab, so its levelSummary_Init has closed the summary.
		Element<iGUIContainer>("levelSummary").enabled = false;
	}

	static void GridTest()
	{
		GameObject manager = Obj("GridManager", typeof(GridManager), typeof(iGUICode_GridTest), typeof(Metrics), typeof(DataMaster));
		GridManager gm = Get<GridManager>(manager);
		// The sidebar's buttons are the level's own, that iGUICode_GridTest's handlers answer to.
		gm.settingsButton = Element<iGUIButton>("button1"); gm.settingsButtonDOWN = Element<iGUIButton>("button9");
		gm.musicMuteButton = Element<iGUIButton>("button4"); gm.musicMuteButtonOFF = Element<iGUIButton>("button6");
		gm.soundMuteButton = Element<iGUIButton>("button2"); gm.soundMuteButtonOFF = Element<iGUIButton>("button3");
		gm.infoButton = Element<iGUIButton>("helpButton"); gm.infoButtonOFF = Element<iGUIButton>("helpButtonOFF");
		Get<GridSpawn>(Obj("Grid", typeof(GridSpawn), typeof(GridMouseInput))).contentSprites = new Sprite[6];
		Camera.main.transform.position = new Vector3(3.5f, 3.5f, -10);

		gm.qublerSkills = new GameObject[3];
		for (int i = 0; i < 3; i++)
			gm.qublerSkills[i] = Child(Obj("QublerSkillParent" + (i + 1)), "QublerSkill" + (i + 1), typeof(SpriteRenderer), typeof(Animator));
		gm.guiFlag = Obj("guiFlag", typeof(SpriteRenderer), typeof(Animator));
		gm.teleportEffect = Obj("teleportEffect", typeof(SpriteRenderer));
		Child(gm.teleportEffect, "teleportGlow", typeof(SpriteRenderer));
		gm.fbPrefab = Prefab("fb", typeof(SpriteRenderer), typeof(DestroyMe));
		Get<DestroyMe>(gm.fbPrefab).timerLength = 5;
		gm.scoreEffect = new GameObject[4];
		for (int i = 0; i < 4; i++) gm.scoreEffect[i] = Prefab("scoreEffect" + (i + 2), typeof(SpriteRenderer), typeof(ParticleSystem), typeof(AutoDestruct));

		IceControllor ice = Get<IceControllor>(Obj("Ice", typeof(IceControllor)));
		ice.Icicles = Icicles("Icicle", 8.5f);
		ice.IciclesTops = Icicles("IcicleTop", 8.5f);
		ice.IciclesBottoms = Icicles("IcicleBottom", 8f);
		ice.IcicleWarning = Icicles("IcicleWarning", 7.5f);
		ice.iceEffect = Prefab("iceEffect", typeof(SpriteRenderer), typeof(ParticleSystem), typeof(AutoDestruct));

		BlockParticleGenorate particles = Get<BlockParticleGenorate>(Obj("Particles", typeof(BlockParticleGenorate)));
		particles.qbuxParticles = Prefab("qbuxParticles", typeof(SpriteRenderer), typeof(ParticleSystem), typeof(ParticleLayerSort), typeof(AutoDestruct));
		particles.blockParticles = Prefab("blockParticles", typeof(SpriteRenderer), typeof(ParticleSystem), typeof(ParticleLayerSort), typeof(AutoDestruct));

		iGUILabel qbux = Element<iGUILabel>("qbuxLabel");
		qbux.enableAnimation = new iGUIAction[] { new iGUIAction(), new iGUIAction(), new iGUIAction(), new iGUIAction() };
		qbux.style.fontSize = 40;
		Element<iGUILabel>("levelProgressionLabel").style.fontSize = 100;
		// The help, fail, comet cost, ship and Qubler picker windows are hidden in the scene until the game opens them.
		foreach (string w in new[] { "helpWindow", "levelSummaryFail", "areyousureContainer", "shipSummaryWindow", "qublerContainer" }) Element<iGUIContainer>(w).enabled = false;
	}

	static GameObject[] Icicles(string name, float y)
	{
		GameObject[] row = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			row[i] = Obj(name + i, typeof(SpriteRenderer));
			row[i].transform.position = new Vector3(i, y, 0);
		}
		return row;
	}

	static void QublerCnr()
	{
		GameObject shop = Obj("Shop", typeof(ImageDisplayXYHorizontal), typeof(SwipeControlXY), typeof(ShopInterface), typeof(iGUICode_QublerCnr));
		Get<SwipeControlXY>(shop).maxValue = new Vector2(3, 0);
		Get<ShopInterface>(shop).qublerSelectionImgDisplay = Get<ImageDisplayXYHorizontal>(shop);
		// The rows live in the list box, so its removeAll clears them when a list is rebuilt.
		Get<ShopInterface>(shop).shopItemContainer = Element<iGUIListBox>("listBox1").gameObject;
	}

	/// <summary>The scene's iGUI element of that name and type, made on first use. Names ignore case, unless
	/// the asking script declares both spellings (iGUICode_GridTest's loadout1Button and Loadout1Button).</summary>
	static T Element<T>(string name) where T : iGUIElement { return (T)Element(name, typeof(T), null); }
	static iGUIElement Element(string name, Type type, Type script)
	{
		if (type == typeof(iGUIRoot)) return root;
		string key = name + "|" + type.Name;
		iGUIElement e;
		if (!elements.TryGetValue(key, out e))
		{
			if (script == null || !script.GetFields(BindingFlags.Instance | BindingFlags.Public).Any(f => f.Name != name && string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase)))
				e = elements.FirstOrDefault(p => string.Equals(p.Key, key, StringComparison.OrdinalIgnoreCase)).Value;
			if (e == null)
			{
				GameObject go = Child(root.gameObject, name, type);
				e = (iGUIElement)go.GetComponent(type);
				e.variableName = name;
			}
			elements[key] = e;
		}
		return e;
	}

	static readonly Regex handler = new Regex("^(\\w+)_(ClickDown|ClickUp|Click|Init|Enable|Disable)$");

	/// <summary>Fills what the inspector would: unset references of the object's scripts and their iGUI handlers' elements.</summary>
	static void Fill(GameObject go)
	{
		foreach (MonoBehaviour c in go.GetComponentsInChildren<MonoBehaviour>(true))
		{
			if (c is iGUIElement || c.GetType().Namespace == "UnityEngine") continue;
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.DeclaringType.Namespace == "UnityEngine") continue;
				object value = f.GetValue(c);
				if (f.FieldType.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType.GetElementType()))
				{
					int size;
					Array a = (Array)value;
					if (a == null && arraySizes.TryGetValue(f.Name, out size)) f.SetValue(c, a = Array.CreateInstance(f.FieldType.GetElementType(), size));
					if (a != null)
						for (int i = 0; i < a.Length; i++)
							if (a.GetValue(i) == null) a.SetValue(Placeholder(f.Name + i, f.FieldType.GetElementType(), go, c.GetType()), i);
				}
				else if (value == null || (value is UnityEngine.Object && !(UnityEngine.Object)value))
					f.SetValue(c, Placeholder(f.Name, f.FieldType, go, c.GetType()));
			}
			foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				Match match = handler.Match(m.Name);
				ParameterInfo[] ps = m.GetParameters();
				// Clicks dispatch by the handler's spelling (settingsButtonDown_ClickUp for MainMenuManager.settingsButtonDOWN).
				if (match.Success && ps.Length == 1 && typeof(iGUIElement).IsAssignableFrom(ps[0].ParameterType))
					Element(match.Groups[1].Value, ps[0].ParameterType, c.GetType()).variableName = match.Groups[1].Value;
			}
		}
	}

	static object Placeholder(string name, Type type, GameObject owner, Type script)
	{
		if (typeof(iGUIElement).IsAssignableFrom(type)) return Element(name, type, script);
		if (type == typeof(GameObject)) return Obj(name, typeof(SpriteRenderer));
		if (type == typeof(Transform)) return Obj(name, typeof(SpriteRenderer)).transform;
		if (typeof(Texture).IsAssignableFrom(type) || type == typeof(Sprite) || type == typeof(Texture))
		{
			UnityEngine.Object art = (UnityEngine.Object)Activator.CreateInstance(type == typeof(Texture) ? typeof(Texture2D) : type);
			art.name = name;
			return art;
		}
		if (!typeof(Component).IsAssignableFrom(type)) return null;
		Component existing = owner.GetComponent(type) ?? built.Select(g => g.GetComponent(type)).FirstOrDefault(x => x != null);
		if (existing != null) return existing;
		GameObject holder = Obj(name, typeof(SpriteRenderer));
		return holder.GetComponent(type) ?? holder.AddComponent(type);
	}
}
