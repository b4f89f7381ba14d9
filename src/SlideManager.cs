using UnityEngine;

/// <summary>
/// Slides the level map sideways: each frame its object's x is set to xPos, which the map's
/// arrow buttons tween in steps of 5.
/// </summary>
public class SlideManager : MonoBehaviour
{
	public static SlideManager instance;

	public float xPos;

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		Vector3 pos = transform.position;
		pos.x = xPos;
		transform.position = pos;
	}
}
