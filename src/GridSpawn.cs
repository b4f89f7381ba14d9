using UnityEngine;

/// <summary>
/// The level's grid of blocks; ColumnCheck gives where something falling down a column lands.
/// </summary>
public class GridSpawn : MonoBehaviour
{
	public static GridSpawn Instance;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// The floor of the column: the grid's origin moved right by the column number.
	/// </summary>
	public Vector3 ColumnCheck(int column)
	{
		return transform.position + new Vector3(column, 0, 0);
	}
}
