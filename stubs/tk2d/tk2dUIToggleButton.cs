// Stand-in for 2D Toolkit (tk2d): tk2dUIToggleButton, an on/off button that a tap on its tk2dUIItem flips.
using UnityEngine;

public class tk2dUIToggleButton : MonoBehaviour
{
	public GameObject onStateGO;
	public GameObject offStateGO;

	public event System.Action<tk2dUIToggleButton> OnToggle;

	bool isOn = true;
	tk2dUIItem uiItem;

	public bool IsOn
	{
		get { return isOn; }
		set
		{
			if (value == isOn) return;
			isOn = value;
			ShowState();
			if (OnToggle != null) OnToggle(this);
		}
	}

	// Turns the tk2dUIItem on this object on or off.
	public bool UIitemEnable
	{
		get { return Item != null && Item.enabled; }
		set { if (Item != null) Item.enabled = value; }
	}

	tk2dUIItem Item
	{
		get
		{
			if (uiItem == null) uiItem = GetComponent<tk2dUIItem>();
			return uiItem;
		}
	}

	void Awake ()
	{
		ShowState();
	}

	void OnEnable ()
	{
		if (Item == null) return;
		Item.OnClick -= Flip;
		Item.OnClick += Flip;
	}

	void OnDisable ()
	{
		if (Item != null) Item.OnClick -= Flip;
	}

	void Flip ()
	{
		IsOn = !IsOn;
	}

	void ShowState ()
	{
		if (onStateGO != null) onStateGO.SetActive(isOn);
		if (offStateGO != null) offStateGO.SetActive(!isOn);
	}
}
