using UnityEngine;

/// <summary>
/// One cell of the level grid and what it holds.
/// </summary>
public class Block : MonoBehaviour
{
	public BLockTypes type;
}
