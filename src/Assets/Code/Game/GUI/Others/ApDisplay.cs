using UnityEngine;

/// <summary>
/// Displays the action points of a character, given by its Agility skill value
/// </summary>
public class ApDisplay : TPBehavior
{
	#region Data
	public UILabel ApLbl;
	[SerializeField] protected DataSkillValueToValueTable _dataAPsForAgilitySkillValue;
	#endregion Data

	#region Util Functions
	public void SetValue(CharacterEntity character)
	{
		ApLbl.text = Mathf.RoundToInt(_dataAPsForAgilitySkillValue.GetValueForSkillValue(character.GetSkillModifiedValue("Agility"))).ToString();
	}
	#endregion Util Functions
}
