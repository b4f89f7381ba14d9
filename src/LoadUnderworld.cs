using UnityEngine;
using System.Collections;

public class LoadUnderworld : MonoBehaviour
{



	// Use this for initialization
	void Start ()
	{
		// LoadScene is set to 2 only when meteor mode is unlocked and not yet marked as already
		// unlocked.
		if ( PlayerPrefs.GetInt("MeteorModeUnlocked") == 1 )
		{
			if ( PlayerPrefs.GetInt("MeteorModeAlreadyUnlocked") != 1 )
			{
				PlayerPrefs.SetInt("LoadScene", 2);
			}
		}

		// The bar and scene name are set before Gap starts the load, because LoadingScreen.Update
		// writes to this bar.
		LoadingScreen.instance.progressBar = iGUICode_ADScene.getInstance ().progressBar1;
		LoadingScreen.instance.sceneName = "MenuLoader";
		
		StartCoroutine(Gap());
	}


	public IEnumerator Gap() {
		
		// Begin to load scene async
		StartCoroutine( LoadingScreen.instance.LoadLevelAsync() );
		
		// show the button for an extra second why not!
		yield return new WaitForSeconds( 1 );
		
		// The one-second wait outlasts LoadLevelAsync's 0.4 s delay, so the operation exists
		// before activation is allowed here.
		LoadingScreen.instance.progressBar.setEnabled(false);
		LoadingScreen.instance.sceneLoadingOperation.allowSceneActivation = true;
	}
}
