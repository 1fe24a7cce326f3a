// Stand-in for 2D Toolkit (tk2d): tk2dButton, the older button with down, up and pressed events; the host presses and releases it.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate (tk2dButton source);

	public event ButtonHandlerDelegate ButtonDownEvent;
	public event ButtonHandlerDelegate ButtonUpEvent;
	public event ButtonHandlerDelegate ButtonPressedEvent;

	bool TakesInput { get { return enabled && gameObject.activeInHierarchy; } }

	// Host hook: a finger goes down on the button.
	public void Press ()
	{
		if (!TakesInput) return;
		if (ButtonDownEvent != null) ButtonDownEvent(this);
	}

	// Host hook: the finger comes up on the button.
	public void Release ()
	{
		if (!TakesInput) return;
		if (ButtonUpEvent != null) ButtonUpEvent(this);
		if (ButtonPressedEvent != null) ButtonPressedEvent(this);
	}
}
