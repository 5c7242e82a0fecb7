// Stands in for NGUI (the Tasharen UI library): UIToggle (check boxes, tabs, radio groups). Keeps only the members the game calls.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A clicked toggle flips its value; onChange runs on each change. Toggles of the same non-zero group act as radio
/// buttons: turning one on turns the others off, and a click can't turn the active one off.
/// Before Start the value only sets startsActive, which Start applies (running onChange when true), as in NGUI.
/// </summary>
public class UIToggle : MonoBehaviour
{
	public int group = 0;
	public bool startsActive = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive;
	bool mStarted;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted)
				startsActive = value;
			else if (group == 0 || value)
				Set(value);
		}
	}

	void Start()
	{
		mStarted = true;
		mIsActive = false;
		if (startsActive)
			Set(true);
	}

	void OnClick()
	{
		// Right clicks don't toggle
		if (enabled && UICamera.currentTouchID != -2)
			value = !value;
	}

	void Set(bool state)
	{
		if (mIsActive == state)
			return;
		if (group != 0 && state)
		{
			foreach (UIToggle other in FindObjectsOfType<UIToggle>())
			{
				if (other != this && other.enabled && other.group == group)
					other.Set(false);
			}
		}
		mIsActive = state;
		EventDelegate.Execute(onChange);
	}
}
