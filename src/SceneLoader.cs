using UnityEngine;
using System.Collections;

/// <summary>
/// The loader of the splash (the game's start, MenuLoader next) and of the hint screen (GridTest
/// next): loads sceneName behind the screen's bar and lets it open after a second.
/// </summary>
public class SceneLoader : MonoBehaviour
{
	public string sceneName;

	void Start ()
	{
		if (iGUICode_ADScene.getInstance () != null)
			LoadingScreen.instance.progressBar = iGUICode_ADScene.getInstance ().progressBar1;
		else
			LoadingScreen.instance.progressBar = iGUICode_PTSplash.getInstance ().progressBar1;
		LoadingScreen.instance.sceneName = sceneName;

		StartCoroutine(Gap());
	}

	public IEnumerator Gap() {

		StartCoroutine( LoadingScreen.instance.LoadLevelAsync() );

		yield return new WaitForSeconds( 1 );

		LoadingScreen.instance.progressBar.setEnabled(false);
		LoadingScreen.instance.sceneLoadingOperation.allowSceneActivation = true;
	}
}
