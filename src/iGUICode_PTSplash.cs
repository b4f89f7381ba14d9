/*
 * Holds the splash screen's loading label, progress bar and root, reachable through getInstance
 * once Awake has run.
 */
using UnityEngine;


public class iGUICode_PTSplash : MonoBehaviour
{
	[HideInInspector]
	public iGUI.iGUILabel loadingLabel;
	[HideInInspector]
	public iGUI.iGUIProgressBar progressBar1;
	[HideInInspector]
	public iGUI.iGUIRoot root1;

	static iGUICode_PTSplash instance;
	
	void Awake()
	{
		instance = this;
	}
	public static iGUICode_PTSplash getInstance()
	{
		return instance;
	}
}
