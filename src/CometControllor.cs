using UnityEngine;

/// <summary>
/// Moves the comet along x on the world map: xCount grows by speed each second and wraps from
/// maxX back to minX. y and z stay as they are. OverworldManager restores xCount from
/// "CometXPos" and saves it when a planet is chosen.
/// </summary>
public class CometControllor : MonoBehaviour
{
	public float xCount;
	public float speed = 0.5f;
	public float minX = -6f;
	public float maxX = 6f;

	void Update()
	{
		xCount += speed * Time.deltaTime;

		// Wraps round, keeping any overshoot so the motion stays even.
		float width = maxX - minX;
		if (width > 0)
		{
			while (xCount > maxX)
				xCount -= width;
			while (xCount < minX)
				xCount += width;
		}

		Vector3 pos = transform.position;
		pos.x = xCount;
		transform.position = pos;
	}
}
