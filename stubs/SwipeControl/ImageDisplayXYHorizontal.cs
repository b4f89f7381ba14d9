// Replacement for the SwipeControl asset's horizontal image display: holds its layout values and
// the swipe control it follows (taken from its own GameObject when not set).
using UnityEngine;

public class ImageDisplayXYHorizontal : MonoBehaviour
{
	public Rect imgRect;
	public int guiDepth;
	public float swipeModifierNew;
	public SwipeControlXY swipeCtrl;

	void Awake()
	{
		if (swipeCtrl == null)
			swipeCtrl = GetComponent<SwipeControlXY>();
	}
}
