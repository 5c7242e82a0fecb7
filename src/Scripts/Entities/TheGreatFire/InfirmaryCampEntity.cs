/*
 * Camp infirmary that pairs a medic slot with an injury slot and a sickness slot; each treatment
 * runs only when both of its slots hold a character and its required item is in the inventory.
 * ExecuteAction runs the sickness treatment and then the injury treatment, one after the other,
 * and both may run in the same call. The entity needs to act if either treatment can run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InfirmaryCampEntity : CampEntity
{
	#region Debug variables

	[Serializable]
	public class InfirmaryCampEntityDebug
	{
	}

	#endregion

	#region Public properties

	[SerializeField]
	protected CampEntitySlot _medicSlot;
	public CampEntitySlot _MedicSlot
	{
		get { return _medicSlot; }
	}

	[SerializeField]
	protected CampEntitySlot _injurySlot;
	public CampEntitySlot _InjurySlot
	{
		get { return _injurySlot; }
	}

	[SerializeField]
	protected CampEntitySlot _sicknessSlot;
	public CampEntitySlot _SicknessSlot
	{
		get { return _sicknessSlot; }
	}

	[SerializeField]
	protected string _injuryNeededItem;
	[SerializeField]
	protected string _sicknessNeededItem;

	[SerializeField]
	protected CampEntityAction _injuryAction;
	[SerializeField]
	protected CampEntityAction _sicknessAction;

	#endregion

	#region Unity events

	#region Awake

	protected override void Awake()
	{
		base.Awake();

		// The base _Action is pointed at the injury action; the sickness action is reached only
		// through the overrides below.
		_Action = _injuryAction;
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
	}

	#endregion

	#region OnDisable

	protected override void OnDisable()
	{
		base.OnDisable();
	}

	#endregion

	#endregion

	#region Debug

	#region Debug inputs

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	#endregion

	#endregion

	#region CampEntity overrides

	public override IEnumerator ExecuteAction()
	{
		if (_NeedsToExecuteSicknessAction && _sicknessAction != null)
		{
			// Waiting on the nested coroutine makes the injury treatment start only after the
			// sickness one finishes; the medic is always the first character in the list.
			yield return StartCoroutine(_sicknessAction.Execute(new List<CharacterEntity> { _medicSlot.AssignedCharacter, _sicknessSlot.AssignedCharacter }));
		}

		if (_NeedsToExecuteInjuryAction && _injuryAction != null)
		{
			yield return StartCoroutine(_injuryAction.Execute(new List<CharacterEntity> { _medicSlot.AssignedCharacter, _injurySlot.AssignedCharacter }));
		}
	}

	public override float GetActionPower()
	{
		if (_sicknessAction == null)
		{
			// Without a sickness action the power is reported as int.MaxValue, converted to float.
			return int.MaxValue;
		}

		// Power is computed from the medic alone and only through the sickness action, even when
		// only the injury treatment would run.
		return _sicknessAction.GetActionPower(new List<CharacterEntity>() { _medicSlot.AssignedCharacter });
	}

	public override bool _NeedsToExecuteAction
	{
		get { return _NeedsToExecuteInjuryAction || _NeedsToExecuteSicknessAction; }
	}

	public bool _NeedsToExecuteInjuryAction
	{
		get
		{
			return _medicSlot != null && _medicSlot.AssignedCharacter != null &&
				_injurySlot != null && _injurySlot.AssignedCharacter != null &&
				TPSingleton<Inventory>.Get().IsItemInInventory(_injuryNeededItem);
		}
	}

	public bool _NeedsToExecuteSicknessAction
	{
		get
		{
			return _medicSlot != null && _medicSlot.AssignedCharacter != null &&
				_sicknessSlot != null && _sicknessSlot.AssignedCharacter != null &&
				TPSingleton<Inventory>.Get().IsItemInInventory(_sicknessNeededItem);
		}
	}

	#endregion
}
