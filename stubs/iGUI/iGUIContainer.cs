// Replacement for the iGUI asset's container elements (container, panel, root, list box, scroll view):
// children are GameObjects under the container's transform; its creation runs <variableName>_Init
// and a change of setEnabled runs <variableName>_Enable / _Disable on the scene's scripts.
using UnityEngine;

namespace iGUI
{
	public class iGUIContainer : iGUIElement
	{
		// In Start, so the scene's scripts exist when the handler runs.
		protected void Start()
		{
			dispatch("_Init");
		}

		public override void setEnabled(bool value)
		{
			bool changed = enabled != value;
			base.setEnabled(value);
			if (changed)
				dispatch(value ? "_Enable" : "_Disable");
		}

		public T addElement<T>() where T : iGUIElement
		{
			return addElement<T>(new Rect());
		}

		public T addElement<T>(Rect rect) where T : iGUIElement
		{
			GameObject child = new GameObject(typeof(T).Name);
			child.transform.SetParent(transform);
			T element = child.AddComponent<T>();
			element.setPositionAndSize(rect);
			return element;
		}
	}

	public class iGUIPanel : iGUIContainer
	{
	}

	public class iGUIScrollView : iGUIContainer
	{
	}

	public class iGUIListBox : iGUIContainer
	{
		public void removeAll()
		{
			foreach (Transform child in GetComponentsInChildren<Transform>())
				if (child.parent == transform)
					Destroy(child.gameObject);
		}
	}

	public class iGUIRoot : iGUIContainer
	{
		static bool dynamicFontResizing;

		public static void setDynamicFontResizing(bool value)
		{
			dynamicFontResizing = value;
		}
	}
}
