/*
 * Step lookup table asset that maps a skill value to a number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DataSkillValueToValueTable : ScriptableObject
{
	[SerializeField]
	protected List<DataSkillValueToValue> Table;

	/// <summary>
	/// Returns the first entry whose threshold is at or above skillValue, so entries must rise by
	/// threshold: with thresholds 10 and 20, value 15 picks the second. Values above every
	/// threshold log a warning and fall back to the last entry.
	/// </summary>
	public float GetValueForSkillValue (float skillValue)
	{
		for (int i = 0; i < Table.Count; i++)
		{
			if (skillValue <= Table[i].SkillValueThreshold)
				return Table[i].Value;
		}
		
		TPDebug.LogWarning("No entry found for skill value '{0}' => using the last value of the list.".Form(skillValue), this);
		return Table[Table.Count - 1].Value;
	}
}

[Serializable]
public class DataSkillValueToValue
{
	public float Value;
	/// <summary>
	/// New entries default to a threshold of 1.
	/// </summary>
	public float SkillValueThreshold = 1f;

	public DataSkillValueToValue(){}
}
