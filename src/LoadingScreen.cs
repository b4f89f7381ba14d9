using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour {



	public static LoadingScreen instance;
	
	// other script will reference this to know which scene to load
	public string sceneName;
	public iGUI.iGUIProgressBar progressBar;

	// async load operation instance
	public AsyncOperation sceneLoadingOperation;

	/// <summary>
	/// A later copy destroys itself, so the first instance and its load state stay in use.
	/// </summary>
	void Awake() {
		
		// force a singleton pattern
		if ( instance ) {
			
			Destroy( gameObject );
			return;
		}
		
		// the singleton instance
		instance = this;
	}
    
	/// <summary>
	/// Activation stays off until the caller allows it, and while it is off progress stops at 0.9.
	/// </summary>
	public IEnumerator LoadLevelAsync() {
		
		// wait a second to give the game a chance to catch-up. not perfect by any means
		yield return new WaitForSeconds( .4f );
		
		// start loading the level asynchronously
		sceneLoadingOperation = Application.LoadLevelAsync( sceneName );
		// don't allow the scene to load until we are ready
		sceneLoadingOperation.allowSceneActivation = false;

    }

	void Update()
	{
		// update the onGUI loading progress bar
		if (iGUICode_PTSplash.getInstance () != null) 
		{
			// Values of exactly 0 and 25, and from 50 to 70, leave the label unchanged.
			if (progressBar.value > 0 && progressBar.value < 25)
			{
				iGUICode_PTSplash.getInstance().loadingLabel.label.text = "Loading Qublers...";
			}

			if (progressBar.value > 25 && progressBar.value < 50)
			{
				iGUICode_PTSplash.getInstance().loadingLabel.label.text = "Loading Quizo's millions...";
			}

			if (progressBar.value > 70 )
			{
				iGUICode_PTSplash.getInstance().loadingLabel.label.text = "Qublifying worlds...";
			}
		}
		if(sceneLoadingOperation == null) { return; }

		// Progress halts at 0.9 while activation is held, so that point is shown as a full bar.
		if( sceneLoadingOperation.progress >= .9f ) {

			progressBar.value = 100f;
		}
		else {
			
			progressBar.value = sceneLoadingOperation.progress * 100;
		}
		
    }
}
