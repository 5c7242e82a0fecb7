/*
 * Skill asset holding a category, a type and two skill-value-to-number tables, one for a hidden
 * bonus and one for the XP threshold per level. Both getters log an error and return -1 when their
 * table isn't assigned.
 */
using UnityEngine;

public class DataSkill : ScriptableObject
{
	public E_SkillCategory _Category;
	public E_SkillType _Type;
	
	[SerializeField]
	protected DataSkillValueToValueTable _hiddenBonusTable;
	[SerializeField]
	protected DataSkillValueToValueTable _xpThresholdPerLevelTable;

	public float GetHiddenBonusValueForSkillValue (float skillValue)
	{
		if (_hiddenBonusTable == null)
		{
			TPDebug.LogError("_hiddenBonusTable is null! Aborting...", this);
			return -1f;
		}
		return _hiddenBonusTable.GetValueForSkillValue(skillValue);
	}

	public float GetXpThresholdPerLevelForSkillValue (float skillValue)
	{
		if (_xpThresholdPerLevelTable == null)
		{
			TPDebug.LogError("_xpThresholdPerLevelTable is null! Aborting...", this);
			return -1f;
		}
		return _xpThresholdPerLevelTable.GetValueForSkillValue(skillValue);
	}
	
	/// <summary>
	/// The localized name is keyed on the asset's own name, not on _Type.
	/// </summary>
	public string _Name {
		get {
			return Localization.Get("Skill_Name_" + name);
		}
	}
}
