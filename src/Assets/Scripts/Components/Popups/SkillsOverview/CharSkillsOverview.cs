using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// One character's row in the skills overview: name, slot, portrait, skill displays and shortcut
/// buttons.
/// </summary>
public class CharSkillsOverview : TPBehavior
{
	[Serializable]
	public class CharSkillsOverviewDebug
	{
	}



	public UILabel NameLbl;
	public UILabel SlotLbl;
	public UISprite PortraitSprite;

	[SerializeField]
	protected UnityEngine.GameObject _lvlUpNotifGO;

	[SerializeField]
	protected UIButton
		_charSheetBtn,
		_scrollToBtn;

	protected CharacterSkillDisplay[] SkillDisplays;

	public CharSkillsOverviewDebug CustomDebug;



	#region TP Methods

	/// <summary> Called before Start(), never called again </summary>
	protected override void Awake()
	{
		base.Awake();

		// Collected once at Awake, so skill displays added to the hierarchy later are not picked
		// up.
		SkillDisplays = GetComponentsInChildren<CharacterSkillDisplay>();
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


	public CharacterEntity _AssignedChar { get; protected set; }

	public void SetValue(CharacterEntity character)
	{
		// A null character leaves the previous assignment and display untouched.
		if (character == null)
			return;

		_AssignedChar = character;

		NameLbl.text = character._Name;
		// Dead characters show no slot name, and both shortcut buttons below are disabled for
		// them.
		SlotLbl.text = _AssignedChar._IsDead ? string.Empty : _AssignedChar.CurrentSlot._Name;
		PortraitSprite.spriteName = character._Portrait;

		// The labels are already set before this check, so aborting here leaves the row partly
		// refreshed.
		if (SkillDisplays == null)
		{
			TPDebug.LogError("SkillDisplays is null! Aborting...", this);
			return;
		}
		for (int i = 0; i < SkillDisplays.Length; i++)
		{
			if (SkillDisplays[i] != null)
				SkillDisplays[i].SetValue(_AssignedChar);
		}

		// Update the LvlUp notification
		_lvlUpNotifGO.SetActive(_AssignedChar._SkillPointsToDistribute > 0);
		_charSheetBtn.isEnabled = !_AssignedChar._IsDead;
		_scrollToBtn.isEnabled = !_AssignedChar._IsDead;
	}


	public void OnClickAutoScrollBtn()
	{
		Logic.Get().OverviewPopup.HideAndAutoScrollToCharacter(_AssignedChar);
	}

	public void OnClickCharSheetBtn()
	{
		Logic.Get().OverviewPopup.HideAndOpenCharSheetToCharacter(_AssignedChar, true);
	}



	#region Debug methods

	/// <summary> Called every frame ONLY IF DEBUG </summary>
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	#endregion
}
