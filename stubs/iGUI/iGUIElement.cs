// Replacement for the iGUI asset's base element: its values (text, style, image, rect, rotation,
// scale), tweens of them run in Update, and the host-facing click() that runs the scene's
// handlers named after the element.
using System;
using System.Reflection;
using UnityEngine;

namespace iGUI
{
	public class iGUIElement : MonoBehaviour
	{
		public string variableName;
		// Hides Behaviour.enabled: a disabled element takes no click but its Update keeps tweening.
		public new bool enabled = true;
		public GUIContent label = new GUIContent("");
		public GUIStyle style = new GUIStyle();
		public Texture image;
		public float rotation;
		public Rect positionAndSize;
		public float aspectRatio;
		public ScaleMode scaleMode;
		public Vector2 scale = new Vector2(1f, 1f);
		public iGUIAction[] enableAnimation;
		public string customStyle;

		class Tween
		{
			public float delay, time, elapsed;
			public iTweeniGUI.EaseType ease;
			public Tween(float delay, float time, iTweeniGUI.EaseType ease)
			{
				this.delay = delay;
				this.time = time;
				this.ease = ease;
			}
		}

		Tween moveTween, scaleTween, rotateTween;
		Rect moveFrom, moveTarget;
		Vector2 scaleFrom, scaleTarget;
		float rotateFrom, rotateTarget;

		public virtual void setEnabled(bool value)
		{
			enabled = value;
		}

		public void setPositionAndSize(Rect rect)
		{
			positionAndSize = rect;
		}

		public void setPosition(Vector2 position)
		{
			positionAndSize.x = position.x;
			positionAndSize.y = position.y;
		}

		public void setAspectRatio(float ratio)
		{
			aspectRatio = ratio;
		}

		public void setCustomStyle(string styleName)
		{
			customStyle = styleName;
		}

		public void moveTo(Rect target, float time, iTweeniGUI.EaseType easeType)
		{
			moveTo(target, 0f, time, easeType);
		}

		public void moveTo(Rect target, float delay, float time, iTweeniGUI.EaseType easeType)
		{
			moveFrom = positionAndSize;
			moveTarget = target;
			moveTween = new Tween(delay, time, easeType);
		}

		public void scaleTo(Vector2 from, Vector2 to, float time, iTweeniGUI.EaseType easeType)
		{
			scale = scaleFrom = from;
			scaleTarget = to;
			scaleTween = new Tween(0f, time, easeType);
		}

		public void rotateTo(float angle, float time, iTweeniGUI.EaseType easeType)
		{
			rotateFrom = rotation;
			rotateTarget = angle;
			rotateTween = new Tween(0f, time, easeType);
		}

		// The host calls this for a tap on the element: ignored unless it and every element above it are enabled.
		public void click()
		{
			if (!gameObject.activeInHierarchy)
				return;
			for (Transform t = transform; t != null; t = t.parent)
			{
				iGUIElement element = t.GetComponent<iGUIElement>();
				if (element != null && !element.enabled)
					return;
			}
			dispatch("_ClickDown");
			dispatch("_ClickUp");
			dispatch("_Click");
		}

		// Runs <variableName><suffix>(this) on every scene script that has such a handler.
		protected void dispatch(string suffix)
		{
			string name = variableName + suffix;
			foreach (MonoBehaviour script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
				foreach (MethodInfo method in script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					ParameterInfo[] parameters = method.GetParameters();
					if (method.Name == name && parameters.Length == 1 && parameters[0].ParameterType.IsAssignableFrom(GetType()))
						method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, new object[] { this }, null);
				}
		}

		protected void Update()
		{
			float e;
			if (step(ref moveTween, out e))
				positionAndSize = new Rect(lerp(moveFrom.x, moveTarget.x, e), lerp(moveFrom.y, moveTarget.y, e),
					lerp(moveFrom.width, moveTarget.width, e), lerp(moveFrom.height, moveTarget.height, e));
			if (step(ref scaleTween, out e))
				scale = new Vector2(lerp(scaleFrom.x, scaleTarget.x, e), lerp(scaleFrom.y, scaleTarget.y, e));
			if (step(ref rotateTween, out e))
				rotation = lerp(rotateFrom, rotateTarget, e);
		}

		// Advances a tween by a frame: true, with the eased progress, once its delay is over; clears it when done.
		static bool step(ref Tween tween, out float e)
		{
			e = 0f;
			if (tween == null)
				return false;
			tween.elapsed += Time.deltaTime;
			if (tween.elapsed < tween.delay)
				return false;
			float t = tween.time > 0f ? (tween.elapsed - tween.delay) / tween.time : 1f;
			e = iTweeniGUI.Ease(tween.ease, t);
			if (t >= 1f)
				tween = null;
			return true;
		}

		static float lerp(float a, float b, float e)
		{
			return a + (b - a) * e;
		}
	}
}
