using UnityEngine;

/// <summary>
/// The comic: a tap or Escape ends it. Read from the menu (StandaloneComic 1) it goes back to the
/// menu; before the first game it leads on to the world map; at the end of a world it is marked
/// as seen ("Comic&lt;World&gt;"). Then the menu scene loads.
/// </summary>
public class ComicManager : MonoBehaviour
{
	void Update ()
	{
		if (!(Input.GetMouseButtonUp(0) || Input.GetKeyDown(KeyCode.Escape)))
			return;

		if (PlayerPrefs.GetInt("StandaloneComic", 0).Equals(1))
		{
			PlayerPrefs.SetInt("LoadScene", 1);
		}
		else if (PlayerPrefs.GetInt("FirstGame", 1).Equals(1))
		{
			PlayerPrefs.SetInt("FirstGame", 0);
			PlayerPrefs.SetInt("LoadScene", 2);
		}
		else
		{
			PlayerPrefs.SetInt("Comic" + PlayerPrefs.GetInt("World"), 1);
		}
		Application.LoadLevel("LoadSceneUW");
	}
}
