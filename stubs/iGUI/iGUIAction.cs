// Replacement for the iGUI asset's element animation (the entries of enableAnimation): act(element)
// plays a scale pulse on the element, from `from` to `to` over `time` seconds.
using UnityEngine;

namespace iGUI
{
	public class iGUIAction
	{
		public Vector2 from = new Vector2(1.2f, 1.2f), to = new Vector2(1f, 1f);
		public float time = 0.3f;

		public void act(iGUIElement element)
		{
			element.scaleTo(from, to, time, iTweeniGUI.EaseType.easeOutElastic);
		}
	}
}
