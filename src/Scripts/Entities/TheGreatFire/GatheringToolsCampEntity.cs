/*
 * Camp entity for gathering tools whose action is skipped while the "CAMP_Gather_Nothing" flag is
 * set, and which resets its focus to that flag at the start of each day if nobody is assigned to
 * it.
 */
using System;
using UnityEngine;

public class GatheringToolsCampEntity : CampEntity
{
	#region Debug variables

	public GatheringToolsCampEntityDebug CustomDebug;

	[Serializable]
	public class GatheringToolsCampEntityDebug
	{
	}

	#endregion

	#region Unity events

	#region Awake

	protected override void Awake()
	{
		base.Awake();
	}

	#endregion

	#region Start

	protected override void Start()
	{
		base.Start();
	}

	#endregion

	#region Update

	protected override void Update()
	{
		base.Update();
	}

	#endregion

	#region FixedUpdate

	protected override void FixedUpdate()
	{
		base.FixedUpdate();
	}

	#endregion

	#region LateUpdate

	protected override void LateUpdate()
	{
		base.LateUpdate();
	}

	#endregion

	#region OnEnable

	protected override void OnEnable()
	{
		base.OnEnable();

		// Subscribes to the day-start event only when a DayManager instance is found; OnDisable
		// removes the same handler, so repeated enable cycles don't stack subscriptions.
		if (TPSingleton<DayManager>.Get(true) != null)
		{
			TPSingleton<DayManager>.Get().OnDayStarted += OnDayStarted;
		}
	}

	#endregion

	#region OnDisable

	protected override void OnDisable()
	{
		base.OnDisable();

		if (TPSingleton<DayManager>.Get(true) != null)
		{
			TPSingleton<DayManager>.Get().OnDayStarted -= OnDayStarted;
		}
	}

	#endregion

	#endregion

	public void ClearFocus()
	{
		// Sets the "nothing" focus and clears every other gathering focus flag, leaving exactly
		// one of these six flags true.
		CActionEffect.SetFlag("CAMP_Gather_Nothing", true);
		CActionEffect.SetFlag("CAMP_Gather_Wood", false);
		CActionEffect.SetFlag("CAMP_Gather_Stone", false);
		CActionEffect.SetFlag("CAMP_Gather_Rope", false);
		CActionEffect.SetFlag("CAMP_Gather_MedicinalPlants", false);
		CActionEffect.SetFlag("CAMP_Gather_All", false);
	}

	public void OnDayStarted()
	{
		if (!_HasAssignedCharacters)
		{
			ClearFocus();
		}
	}

	#region Debug

	#region Debug inputs

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	#endregion

	#endregion

	#region CampEntity overrides

	public override bool _NeedsToExecuteAction
	{
		// Mirrors ClearFocus: while the "nothing" focus is set, no action is needed even if the
		// base conditions hold.
		get { return base._NeedsToExecuteAction && !TPSingleton<GameFlags>.Get().GetFlag("CAMP_Gather_Nothing").value; }
	}

	#endregion
}
