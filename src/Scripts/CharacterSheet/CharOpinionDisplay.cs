/*
 * A row in a character sheet that shows one character's opinion of another. SetValue fills in the
 * name, the portrait and a gauge from the pair's relationship score, and hides the row when both
 * characters are the same. Clicking the row opens the target's sheet, and hovering over it shows
 * the opinion tooltip text.
 */
using UnityEngine;
using System.Collections.Generic;


public class CharOpinionDisplay : TPBehavior
{
	#region Inspector
	[SerializeField]
	protected UILabel _nameLbl;
	[SerializeField]
	protected UISprite _portraitSprt;
	[SerializeField]
	protected UIProgressBar _valueGauge;
	#endregion
	
	private CharacterEntity _assignedCharacter;
	private CharacterEntity _targetCharacter;
	
	#region Monobehaviour functions
	protected override void Awake()
	{
		base.Awake();
	}
	
	protected override void Start()
	{
		base.Start();
	}
	
	protected override void Update()
	{
		base.Update();
	}
	
	protected override void FixedUpdate()
	{
		base.FixedUpdate();
	}
	
	protected override void LateUpdate()
	{
		base.LateUpdate();
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
	}
	#endregion
	
	public void SetValue(CharacterEntity character, CharacterEntity targetCharacter)
	{
		// A missing character, label or gauge leaves the row as it was, without hiding it.
		if (character==null || _nameLbl==null || _valueGauge==null)
			return;
		
		if (character==targetCharacter)
		{
			gameObject.SetActive(false);
			return;
		}
		
		gameObject.SetActive(true);
		
		_assignedCharacter = character;
		_targetCharacter = targetCharacter;
		
		_nameLbl.text = targetCharacter._Name;
		_portraitSprt.spriteName = targetCharacter._Portrait;
		
		List<CharacterEntity> chars = new List<CharacterEntity>();
		chars.Add(character);
		chars.Add(targetCharacter);
		
		// The pair's total score, from -100 to 100, is mapped onto 0 to 1; for example, -40 gives
		// 0.3.
		_valueGauge.value = (CharacterEntity.GetTotalRelationshipScore(chars) + 100f) / 200f;
	}
	
	public void OnClicked()
	{
		// Clicking does nothing until SetValue has assigned a target.
		if (_targetCharacter==null)
			return;
		
		TPSingleton<Logic>.Get(false).CharacterSheetPopup.SetContent(_targetCharacter);
	}
	
	private void OnTooltip(bool show)
	{
		// Hiding the tooltip, or hovering over a row that was never set, passes null so the
		// tooltip is cleared.
		if (show && _assignedCharacter!=null && _targetCharacter!=null)
		{
			UITooltip.ShowText(_assignedCharacter.GetOpinionTooltipText(_targetCharacter));
		}
		else
		{
			UITooltip.ShowText(null);
		}
	}
	
	public void OnTooltipShow()
	{
		OnTooltip(true);
	}
	
	public void OnTooltipHide()
	{
		OnTooltip(false);
	}

	
	#region DEBUG ########################################################################################################
	#region Debugging inspector variables
	[System.Serializable]
	public class CharOpinionDisplayDebug
	{
	}
	public CharOpinionDisplayDebug CustomDebug;
	#endregion
	
	#region Debugging
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion
	#endregion DEBUG #################################################################################################
}
