using UnityEngine;

/// <summary>
/// Conversions between Vector3 and Vector2: XY drops z, XYZ adds the given z.
/// </summary>
public static class VectorExtensions
{
	public static Vector2 XY(this Vector3 v)
	{
		return new Vector2(v.x, v.y);
	}

	public static Vector3 XYZ(this Vector2 v, float z)
	{
		return new Vector3(v.x, v.y, z);
	}
}
