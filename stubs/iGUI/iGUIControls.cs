// Replacement for the iGUI asset's simple elements: button, label, image, progress bar (value 0 to
// 100) and vertical slider; they carry the base element's values, click and tweens.
namespace iGUI
{
	public class iGUIButton : iGUIElement
	{
	}

	public class iGUILabel : iGUIElement
	{
	}

	public class iGUIImage : iGUIElement
	{
	}

	public class iGUIProgressBar : iGUIElement
	{
		public float value;
	}

	public class iGUIFloatVerticalSlider : iGUIElement
	{
	}
}
