using UnityEngine;


/// <summary>
/// Hint and loading screen: holds the progress bar, the hint label and root, reachable through
/// getInstance once Awake has run.
/// </summary>
public class iGUICode_ADScene : MonoBehaviour
{
	[HideInInspector]
	public iGUI.iGUIProgressBar progressBar1;
	[HideInInspector]
	public iGUI.iGUILabel label1;
	[HideInInspector]
	public iGUI.iGUIRoot root1;

	static iGUICode_ADScene instance;
	
	void Awake()
	{
		instance = this;
	}
	public static iGUICode_ADScene getInstance()
	{
		return instance;
	}
}
