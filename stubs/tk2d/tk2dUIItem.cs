// Stand-in for 2D Toolkit (tk2d): tk2dUIItem, a touchable UI item; the host presses and releases it.
using UnityEngine;

// The touch that is pressing an item.
public struct tk2dUITouch
{
	public Vector2 position;

	public tk2dUITouch (Vector2 position)
	{
		this.position = position;
	}
}

public class tk2dUIItem : MonoBehaviour
{
	public event System.Action OnDown;
	public event System.Action OnUp;
	public event System.Action OnClick;
	public event System.Action<tk2dUIItem> OnClickUIItem;

	bool isPressed;

	// Where the finger (or mouse) is now.
	public tk2dUITouch Touch
	{
		get { return new tk2dUITouch(new Vector2(Input.mousePosition.x, Input.mousePosition.y)); }
	}

	bool TakesInput { get { return enabled && gameObject.activeInHierarchy; } }

	// Host hook: a finger goes down on the item.
	public void Press ()
	{
		if (!TakesInput || isPressed) return;
		isPressed = true;
		if (OnDown != null) OnDown();
	}

	// Host hook: the finger comes up; a release after a press is a click.
	public void Release ()
	{
		if (!isPressed) return;
		isPressed = false;
		if (!TakesInput) return;
		if (OnUp != null) OnUp();
		if (OnClick != null) OnClick();
		if (OnClickUIItem != null) OnClickUIItem(this);
	}

	void OnDisable ()
	{
		isPressed = false;
	}
}
