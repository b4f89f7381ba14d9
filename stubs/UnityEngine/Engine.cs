// Stand-in for the Unity engine's player loop, driven by the host: builds scenes through the host's
// builders, runs frames (Start, Update, coroutines, Invoke, OnGUI, end-of-frame Destroy and scene
// loads) and copies objects for Instantiate. Not a Unity type: the host's handle on the stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object waitFor;
			public float resumeAt;
			public int lastFrame;
			public Coroutine handle = new Coroutine();
		}
		internal class Pending { public MonoBehaviour owner; public string name; public float time; }

		/// <summary>The host's scene builders, by scene name.</summary>
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		/// <summary>Exceptions thrown by the game's code; the frame goes on, as in Unity.</summary>
		public static List<Exception> errors = new List<Exception>();
		public static string loadedScene;

		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<Pending> invokes = new List<Pending>();
		internal static List<AsyncOperation> operations = new List<AsyncOperation>();
		internal static bool loading;
		internal static string pendingScene;
		public static bool quitRequested;

		/// <summary>Clears everything but the registered scenes, for a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in scene) Kill(go);
			scene.Clear(); destroyQueue.Clear(); routines.Clear(); invokes.Clear(); operations.Clear(); errors.Clear();
			pendingScene = null; loadedScene = null; quitRequested = false;
			Time.Reset();
			Input.EndFrame();
			Resources.cache.Clear();
			PlayerPrefs.Reload();
		}

		/// <summary>Builds the named scene now: its objects are made, then the active ones are awoken.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in scene.ToArray()) Kill(go);
			scene.Clear(); routines.Clear(); invokes.Clear(); operations.Clear();
			loading = true;
			try { scenes[name](); }
			finally { loading = false; }
			loadedScene = name;
			Console.WriteLine("[scene] " + name);
			foreach (GameObject go in scene.ToArray())
				if (go.activeInHierarchy) foreach (Component c in go.components.ToArray()) Awake(c);
		}

		/// <summary>Takes a host-built object (and its children) out of the scene: a prefab asset.</summary>
		public static void MarkAsset(GameObject go)
		{
			go.isAsset = true;
			scene.Remove(go);
			foreach (Transform child in go.transform.children) MarkAsset(child.gameObject);
		}

		/// <summary>The scene's objects, inactive ones too.</summary>
		public static GameObject[] Objects() { return scene.Where(g => g).ToArray(); }

		internal static void RequestLoad(string name)
		{
			if (!scenes.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingScene = name;
		}

		public static void RunSeconds(float seconds)
		{
			int frames = (int)Math.Round(seconds / Time.step);
			for (int i = 0; i < frames && !quitRequested; i++) Frame();
		}

		/// <summary>
		/// Awake is sent from scene loads, Instantiate, AddComponent and activation, and this loop
		/// sends Start, Update and OnGUI; Unity also sends LateUpdate, FixedUpdate, OnEnable and
		/// OnDisable, which this loop does not send.
		/// </summary>
		public static void Frame()
		{
			Time.Advance();
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour b in live)
				if (!b.started && Runs(b)) { b.started = true; Call(b, "Start", null); }
			foreach (MonoBehaviour b in live)
				if (b.started && Runs(b)) Call(b, "Update", null);
			StepRoutines();
			foreach (Pending p in invokes.Where(i => i.time <= Time.time + 1e-4f).ToList())
			{
				invokes.Remove(p);
				if (p.owner && p.owner.gameObject.activeInHierarchy) Call(p.owner, p.name, null);
			}
			foreach (AsyncOperation op in operations.ToArray()) op.Step();
			// OnGUI is sent once a frame here, whereas Unity sends it at least twice a frame, once
			// for the layout event and once for the repaint.
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && Runs(b)) Call(b, "OnGUI", null);
			EndFrame();
		}

		static void EndFrame()
		{
			Input.EndFrame();
			foreach (Object o in destroyQueue.ToArray())
			{
				if (o is GameObject) { Kill((GameObject)o); scene.Remove((GameObject)o); }
				else if (o is Component && o) { Component c = (Component)o; c.gameObject.components.Remove(c); c.destroyed = true; routines.RemoveAll(r => r.owner == c); }
				else o.destroyed = true;
			}
			destroyQueue.Clear();
			scene.RemoveAll(g => g.destroyed);
			if (pendingScene != null) { string name = pendingScene; pendingScene = null; LoadScene(name); }
		}

		/// <summary>
		/// No OnDestroy is sent to the destroyed components, unlike Unity; the children are
		/// destroyed along with their parent.
		/// </summary>
		static void Kill(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			routines.RemoveAll(r => r.owner != null && r.owner.gameObject == go);
			foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
			if (go.transform.parent != null && !go.transform.parent.destroyed) go.transform.parent.children.Remove(go.transform);
		}

		static bool Runs(MonoBehaviour b) { return b && b.enabled && b.awoken && b.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in scene.ToArray())
				if (go && go.activeInHierarchy) list.AddRange(go.components.OfType<MonoBehaviour>());
			return list;
		}

		internal static void Awake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.awoken || !c) return;
			b.awoken = true;
			Call(b, "Awake", null);
		}

		internal static void AwakeTree(GameObject go)
		{
			if (loading || go.isAsset) return;
			foreach (Component c in go.GetComponentsInChildren<Component>()) Awake(c);
		}

		internal static MethodInfo FindMethod(Type t, string name, int maxArgs)
		{
			for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= maxArgs);
				if (m != null) return m;
			}
			return null;
		}

		/// <summary>Calls a method by name (private too), as Unity's messages do; exceptions are logged and the frame goes on.</summary>
		internal static bool Call(Component target, string name, object value)
		{
			MethodInfo m = FindMethod(target.GetType(), name, 1);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { Convert(value, ps[0].ParameterType) };
			try
			{
				object result = m.Invoke(target, args);
				if (result is IEnumerator && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, (IEnumerator)result);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			return true;
		}

		static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return System.Convert.ChangeType(value, type);
			return value;
		}

		internal static void Report(Exception e)
		{
			errors.Add(e);
			Console.WriteLine("[exception] " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return new Coroutine { done = true };
			}
			Routine r = new Routine { owner = owner };
			r.stack.Push(routine);
			routines.Add(r);
			Step(r);
			return r.handle;
		}

		static void StepRoutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r) || r.lastFrame == Time.frameCount) continue;
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
				if (r.waitFor is WaitForSeconds && Time.time + 1e-4f < r.resumeAt) continue;
				if (r.waitFor is Coroutine && !((Coroutine)r.waitFor).done) continue;
				if (r.waitFor is AsyncOperation && !((AsyncOperation)r.waitFor).isDone) continue;
				Step(r);
			}
		}

		static void Step(Routine r)
		{
			r.lastFrame = Time.frameCount;
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); more = false; r.stack.Clear(); }
				if (!more) { if (r.stack.Count > 0) r.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { r.stack.Push((IEnumerator)y); continue; }
				r.waitFor = y;
				if (y is WaitForSeconds) r.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
			r.handle.done = true;
			routines.Remove(r);
		}

		/// <summary>Instantiate: copies the object with its children and components; references inside the copied tree point into the copy.</summary>
		internal static Object Clone(Object original, Action<GameObject> place)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			if (place != null) place(copy);
			if (copy.activeInHierarchy && !loading) AwakeTree(copy);
			return original is Component ? map[original] : copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
			copy.tag = source.tag;
			copy.SetActiveSilently(source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null) copy.transform.SetParent(parent, false);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform))
				{
					Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.Attach(cc);
					map[c] = cc;
				}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>Copies what Unity serializes: public fields and [SerializeField] ones, below the engine's base classes.</summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			// Public fields marked [NonSerialized] are copied too here, while Unity's Instantiate
			// leaves such fields at the values the new component starts with.
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly)
						f.SetValue(to, CopyValue(f.GetValue(from), map));
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
			to.CopyFrom(from);
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			// Delegates are shared with the original by reference here; Unity does not serialize
			// delegate fields, so it does not carry them over to the copy.
			if (v == null || v is string || v.GetType().IsValueType || v is Delegate) return v;
			if (v is Object) { Object mapped; return map.TryGetValue((Object)v, out mapped) ? mapped : v; }
			if (v is Array)
			{
				Array a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(a.GetValue(i), map), i);
				return a;
			}
			Type type = v.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)v) list.Add(CopyValue(item, map));
				return list;
			}
			if (type.Namespace == "UnityEngine" || (type.IsSerializable && !type.FullName.StartsWith("System")))
			{
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(copy, CopyValue(f.GetValue(v), map));
				return copy;
			}
			// Any other object, such as a Dictionary, is shared with the original by reference;
			// Unity does not serialize dictionaries and does not copy them on Instantiate.
			return v;
		}
	}
}
