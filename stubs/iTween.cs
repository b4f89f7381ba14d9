// Replacement for the iTween asset: a component added to the tweened GameObject that moves, rotates,
// scales, shakes or interpolates a value over frames, sends "onupdate" each frame and "oncomplete"
// at the end by SendMessage (a missing receiver is ignored), then removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring, easeOutBack }
	public enum LoopType { none, loop, pingPong }

	string kind;
	Hashtable args;
	float delay, time, elapsed;
	iTweeniGUI.EaseType ease;
	LoopType loopType;
	GameObject target;
	Vector3 from, to;
	bool started, stopped;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "move", args);
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Launch(target, "move", Hash("position", position, "time", time));
	}

	public static void RotateTo(GameObject target, Vector3 rotation, float time)
	{
		Launch(target, "rotate", Hash("rotation", rotation, "time", time));
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, "scale", args);
	}

	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Launch(target, "shake", args);
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, "value", args);
	}

	// Adds the tween component; a new move, rotate, scale or shake replaces one of its kind on that object.
	static void Launch(GameObject target, string kind, Hashtable args)
	{
		Hashtable lower = new Hashtable();
		foreach (DictionaryEntry entry in args)
			lower[entry.Key.ToString().ToLower()] = entry.Value;
		if (kind != "value")
			foreach (iTween other in target.GetComponentsInChildren<iTween>())
				if (other.gameObject == target && other.kind == kind)
				{
					other.stopped = true;
					Destroy(other);
				}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = lower;
		tween.time = lower.Contains("time") ? Convert.ToSingle(lower["time"]) : 1f;
		tween.delay = lower.Contains("delay") ? Convert.ToSingle(lower["delay"]) : 0f;
		tween.ease = (iTweeniGUI.EaseType)Enum.Parse(typeof(iTweeniGUI.EaseType), lower.Contains("easetype") ? lower["easetype"].ToString() : "easeOutExpo");
		tween.loopType = lower.Contains("looptype") ? (LoopType)Enum.Parse(typeof(LoopType), lower["looptype"].ToString()) : LoopType.none;
		// This target also gets oncomplete, since send uses it for both messages; iTween's
		// oncompletetarget key is never read here.
		tween.target = lower.Contains("onupdatetarget") ? (GameObject)lower["onupdatetarget"] : target;
	}

	void Update()
	{
		if (stopped)
			return;
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		if (!started)
			begin();
		float run = time > 0f ? (elapsed - delay) / time : 1f;
		bool done = loopType == LoopType.none && run >= 1f;
		float t = Mathf.Clamp01(run);
		if (loopType == LoopType.loop)
			t = run % 1f;
		else if (loopType == LoopType.pingPong)
			t = run % 2f > 1f ? 2f - run % 2f : run % 2f;
		Vector3 v = from + (to - from) * iTweeniGUI.Ease(ease, t);
		object value = null;
		// Shake offsets follow a fixed sine and cosine wobble that shrinks as t rises, where
		// iTween shakes by random offsets.
		if (kind == "move")
			transform.position = v;
		else if (kind == "scale")
			transform.localScale = v;
		else if (kind == "rotate")
			transform.eulerAngles = done ? (Vector3)args["rotation"] : v;
		else if (kind == "shake")
			transform.position = from + new Vector3(to.x * Mathf.Sin(elapsed * 47f), to.y * Mathf.Cos(elapsed * 53f), 0f) * (done ? 0f : 1f - t);
		else
			value = args["from"] is int ? (object)(int)v.x : v.x;
		send("onupdate", value);
		if (done)
		{
			stopped = true;
			send("oncomplete", null);
			Destroy(this);
		}
	}

	// Takes the start values once the delay is over.
	void begin()
	{
		started = true;
		if (kind == "move")
		{
			from = transform.position;
			to = args.Contains("position") ? (Vector3)args["position"] : from;
			if (args.Contains("x"))
				to.x = Convert.ToSingle(args["x"]);
			if (args.Contains("y"))
				to.y = Convert.ToSingle(args["y"]);
		}
		else if (kind == "scale")
		{
			from = transform.localScale;
			to = (Vector3)args["scale"];
		}
		else if (kind == "rotate")
		{
			from = transform.eulerAngles;
			Vector3 angles = (Vector3)args["rotation"];
			to = new Vector3(from.x + turn(from.x, angles.x), from.y + turn(from.y, angles.y), from.z + turn(from.z, angles.z));
		}
		else if (kind == "shake")
		{
			from = transform.position;
			to = new Vector3(args.Contains("x") ? Convert.ToSingle(args["x"]) : 0f, args.Contains("y") ? Convert.ToSingle(args["y"]) : 0f, 0f);
		}
		else
		{
			from = new Vector3(Convert.ToSingle(args["from"]), 0f, 0f);
			to = new Vector3(Convert.ToSingle(args["to"]), 0f, 0f);
		}
	}

	// The shortest turn from one angle to another, in -180..180 degrees.
	static float turn(float from, float to)
	{
		return ((to - from) % 360f + 540f) % 360f - 180f;
	}

	void send(string key, object value)
	{
		if (args.Contains(key) && target != null)
			target.SendMessage((string)args[key], value, SendMessageOptions.DontRequireReceiver);
	}
}
