/*
 * Holds a test screen's iGUI button and root, exposing the component through a static instance set
 * in Awake.
 */
using UnityEngine;


public class iGUICode_OverworldTest : MonoBehaviour
{
	[HideInInspector]
	public iGUI.iGUIButton button1;
	[HideInInspector]
	public iGUI.iGUIRoot root1;

	static iGUICode_OverworldTest instance;
	
	void Awake()
	{
		instance = this;
	}
	public static iGUICode_OverworldTest getInstance()
	{
		return instance;
	}
}
