// Stand-in for the Unity engine's rendering, animation, particle and 2D physics components: they
// hold the state the scripts set and read; the orthographic Camera converts between screen,
// viewport and world points; Physics2D.Raycast finds the box collider under a point.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingLayerID;
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Animator : Behaviour
	{
		Dictionary<string, int> ints = new Dictionary<string, int>();
		public float speed = 1;
		public void SetInteger(string name, int value) { ints[name] = value; }
		public int GetInteger(string name) { int v; return ints.TryGetValue(name, out v) ? v : 0; }
	}

	/// <summary>Emits for duration seconds from the time it enters the scene.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 1;
		float startTime = Time.time;
		public bool IsAlive(bool withChildren)
		{
			if (Time.time - startTime < duration) return true;
			return withChildren && gameObject.GetComponentsInChildren<ParticleSystem>().Any(p => p != this && p.IsAlive(false));
		}
	}

	/// <summary>An orthographic camera: aspect is the screen's width over height.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
				c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}

	public class Collider2D : Behaviour { }
	/// <summary>An axis-aligned box of size (times the object's scale) round its position plus offset.</summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 offset;
		internal bool Contains(Vector2 p)
		{
			Vector3 s = transform.localScale;
			Vector2 c = (Vector2)transform.position + offset;
			return Mathf.Abs(p.x - c.x) <= size.x * Mathf.Abs(s.x) / 2 && Mathf.Abs(p.y - c.y) <= size.y * Mathf.Abs(s.y) / 2;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics2D
	{
		/// <summary>Only the point form is used: the topmost (lowest z, then newest) enabled collider under origin.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			BoxCollider2D hit = Object.FindObjectsOfType<BoxCollider2D>().Where(c => c.enabled && c.Contains(origin))
				.OrderBy(c => c.transform.position.z).ThenByDescending(c => Engine.scene.IndexOf(c.gameObject)).FirstOrDefault();
			return new RaycastHit2D { collider = hit };
		}
	}
}
