using UnityEngine;

/// <summary>
/// Input on the level map; allowInput is turned off while a level summary is open and back on
/// when it closes.
/// </summary>
public class UnderworldInput : MonoBehaviour
{
	public static UnderworldInput instance;

	public bool allowInput = true;

	void Awake()
	{
		instance = this;
	}
}
