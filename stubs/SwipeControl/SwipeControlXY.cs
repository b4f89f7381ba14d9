// Replacement for the SwipeControl asset's swipe control: currentValue is the chosen index (0 to
// maxValue), smoothValue follows it over frames; taps on the edge rects step it, and the host's
// swipe command sets it through Swipe.
using UnityEngine;

public class SwipeControlXY : MonoBehaviour
{
	public Vector2 currentValue, smoothValue, maxValue;
	public bool allowInput = true, clickEdgeToSwitch;
	// In screen pixels relative to the screen centre.
	public Rect leftEdgeRectForClickSwitch, rightEdgeRectForClickSwitch;

	// The host's "swipe VALUE" command.
	public void Swipe(float value)
	{
		if (allowInput)
			currentValue.x = Mathf.Clamp(value, 0f, maxValue.x);
	}

	void Update()
	{
		if (allowInput && clickEdgeToSwitch && Input.GetMouseButtonUp(0))
		{
			Vector2 p = new Vector2(Input.mousePosition.x - Screen.width / 2, Input.mousePosition.y - Screen.height / 2);
			if (leftEdgeRectForClickSwitch.Contains(p))
				currentValue.x = Mathf.Clamp(currentValue.x - 1f, 0f, maxValue.x);
			else if (rightEdgeRectForClickSwitch.Contains(p))
				currentValue.x = Mathf.Clamp(currentValue.x + 1f, 0f, maxValue.x);
		}
		smoothValue = Vector2.Lerp(smoothValue, currentValue, Mathf.Clamp01(Time.deltaTime * 10f));
		if (Mathf.Abs(smoothValue.x - currentValue.x) < 0.001f && Mathf.Abs(smoothValue.y - currentValue.y) < 0.001f)
			smoothValue = currentValue;
	}
}
