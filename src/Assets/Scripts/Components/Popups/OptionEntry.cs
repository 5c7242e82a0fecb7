using UnityEngine;

/// <summary>
/// Option row whose tooltip text is chosen by its Id.
/// </summary>
public class OptionEntry : TPBehavior
{
	[System.Serializable]
	public class OptionEntryDebug
	{
	}


	public string Id;

	public OptionEntryDebug CustomDebug;



	/*******************
	 * TP METHODS
	*********************/
#region Core methods

	/// <summary> Called before Start(), never called again </summary>
	protected override void Awake()
	{
		base.Awake();
	}

	/// <summary> Called upon scene start, just once </summary>
	protected override void Start()
	{
		base.Start();
	}

	/// <summary> Called every frame </summary>
	protected override void Update()
	{
		base.Update();
	}

	/// <summary> Called every fixed update </summary>
	protected override void FixedUpdate()
	{
		base.FixedUpdate();
	}

	/// <summary> Called every frame, after Update </summary>
	protected override void LateUpdate()
	{
		base.LateUpdate();
	}

	/// <summary> Called every time the component becomes Enabled </summary>
	protected override void OnEnable()
	{
		base.OnEnable();
	}

	/// <summary> Called every time the component becomes Disabled </summary>
	protected override void OnDisable()
	{
		base.OnDisable();
	}

#endregion


	public void ShowTooltip()
	{
		// Only "SkipTuto" has a tooltip. Any other Id shows nothing, so a new option needs its own
		// case and localization key.
		switch (Id)
		{
			case "SkipTuto":
				UITooltip.ShowText(Localization.Get("TOOLTIP_Option_Skip_Tuto"));
				break;
		}
	}

	public void HideTooltip()
	{
		// Passing null hides the tooltip.
		UITooltip.ShowText(null);
	}



	/*******************
	 * DEBUG METHODS
	*********************/
#region Debug methods

	/// <summary> Called every frame ONLY IF DEBUG </summary>
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

#endregion
}
