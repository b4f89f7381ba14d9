// Replacement for the PlayerPrefsX asset: bools kept in PlayerPrefs as the ints 1 and 0.
using UnityEngine;

public class PlayerPrefsX
{
	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static bool GetBool(string key)
	{
		return PlayerPrefs.GetInt(key) == 1;
	}
}
