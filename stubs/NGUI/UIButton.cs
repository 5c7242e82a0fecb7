// Stands in for NGUI (the Tasharen UI library): UIButton. Keeps only the members the game calls.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs onClick on the OnClick message that UICamera sends. As in NGUI, a button with a collider is enabled
/// through that collider (a disabled collider takes no clicks); without one, through the component itself.
/// </summary>
public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public bool isEnabled
	{
		get
		{
			if (!enabled)
				return false;
			Collider col = collider;
			return col == null || col.enabled;
		}
		set
		{
			Collider col = collider;
			if (col != null)
				col.enabled = value;
			else
				enabled = value;
		}
	}

	void OnClick()
	{
		if (isEnabled)
			EventDelegate.Execute(onClick);
	}
}
