/*
 * Holds one skill of a character: a base Value from 0 to 100, XP toward the next level, and the
 * shared DataSkill definition. GetModifiedValue adds state penalties scaled by the base value, and
 * GetFinalValue adds the DataSkill hidden bonus. AddToXp reports how many levels were gained and
 * leaves Value unchanged.
 */
using UnityEngine;
using System.Collections.Generic;



public class DataCharacterSkills : ScriptableObject
{ 
	public List<DataCharacterSkill> Skills;
}


[System.Serializable]
public class DataCharacterSkill
{
	public const float __MAX_VALUE = 100;

	[SerializeField] protected float Value;
	/// <summary>
	/// Without SerializeField a protected field is not saved by Unity, so only the constructors and
	/// AddToXp set Xp.
	/// </summary>
	protected float Xp;
	public DataSkill Skill;

	
	public DataCharacterSkill(DataCharacterSkill original)
	{
		Skill = original.Skill;
		Value = original.Value;
		Xp = original.Xp;
	}
	
	public DataCharacterSkill(DataSkill dataSkill, float val, float xp)
	{
		Skill = dataSkill;
		Value = val;
		Xp = xp;
	}

	// Used for display only, otherwise use GetModifiedValue
	public float GetOriginalValue(bool roundValue = false) { return roundValue ? Mathf.Round(Value) : Value; }

	public float GetModifier(CharacterEntity character, bool roundValue = false)
	{
		float modifier = 0;
		
		// Skill specific changes
		modifier += GetStateModifier(character);
		
		return roundValue ? Mathf.Round(modifier) : modifier;
	}

	/// <summary>
	/// Each term is the state modifier times the base value divided by 100; for example, a Fatigue
	/// modifier of -20 on a value of 50 gives -10. Categories not listed in the switch take only
	/// the Fatigue term.
	/// </summary>
	public float GetStateModifier(CharacterEntity character)
	{
		float modifier = 0;

		// Add Fatigue
		modifier += character.GetStateModifier("Fatigue") * GetOriginalValue() * 0.01f;

		// Add category specific
		switch(Skill._Category)
		{
		case E_SkillCategory.Physical:
			modifier += character.GetStateModifier("Injury") * GetOriginalValue() * 0.01f;
			break;
		case E_SkillCategory.Food:
			modifier += character.GetStateModifier("Sickness") * GetOriginalValue() * 0.01f;
			break;
		case E_SkillCategory.Intelligence:
			modifier += character.GetStateModifier("Depression") * GetOriginalValue() * 0.01f;
			break;
		case E_SkillCategory.Utility:
			modifier += character.GetStateModifier("Hunger") * GetOriginalValue() * 0.01f;
			break;
		}

		return modifier;
	}

	public float GetModifiedValue(CharacterEntity character, bool roundValue = false)
	{
		float value = Value + GetModifier(character);

		return roundValue ? Mathf.Round(value) : value;
	}

	// To use in order to show the player the REEAAAALLLLY final value of the skill (no roundings)
	public float GetFinalValue(CharacterEntity character)
	{
		float value = GetModifiedValue(character);
		
		return value + Skill.GetHiddenBonusValueForSkillValue(value);
	}

	public float GetActionModifier(CharacterEntity character)
	{
		// The result is centred on a final value of 50, so a final value of 70 gives 0.2 times the
		// factor and a final value of 50 gives 0.
		return (GetFinalValue(character) - 50f) * 0.01f * DataLookup.__ACTIONBONUS_SKILLS_FACTOR;
	}
	
	public float GetDisplayActionModifier(CharacterEntity character)
	{
		return (Mathf.Round(GetActionModifier(character) * __MAX_VALUE));
	}


	public void AddToValue(float offset)
	{
		SetValue(Value + offset);
	}

	public void SetValue(float val)
	{
		// On reaching 100, Xp is filled to that level's threshold. The achievement hook fires only
		// when its singleton exists and time is not advancing.
		Value = Mathf.Clamp(val, 0, __MAX_VALUE);

		if(Value == __MAX_VALUE)
		{
			Xp = GetXpThresholdForLevel(__MAX_VALUE);

			if(TPSingleton<SteamStatsAndAchievements>.Get(true) != null && !TPSingleton<DayManager>.Get()._AdvancingTime)
			{
				TPSingleton<SteamStatsAndAchievements>.Get().OnCharacterSkillMaxed();
			}
		}
	}
	
	public float GetXp()
	{
		return Xp;
	}

	public float GetXpThresholdForNextLevel()
	{
		return Skill.GetXpThresholdPerLevelForSkillValue(Value);
	}

	public float GetXpAsPercentage01()
	{
		return Xp / GetXpThresholdForNextLevel();
	}

	public float GetXpThresholdForLevel(float skillValue)
	{
		return Skill.GetXpThresholdPerLevelForSkillValue(skillValue);
	}

	/// <summary>
	/// Levels are found recursively, and Value is left for the caller to update. For example, with
	/// Value 10, Xp 8 and every threshold at 10, an offset of 15 gives Xp 23, which carries 13 into
	/// a second pass with Xp reset. The second pass carries 3 into a third, which ends below
	/// threshold and returns 2. The trait multiplier applies only on the first call because carried
	/// XP is already scaled, and Xp never drops below 0.
	/// </summary>
	public int AddToXp(CharacterEntity character, float offset, int levelOffset = 0)
	{
		if(Value == __MAX_VALUE) return 0;
		// When pending levels reach the maximum, the method returns without keeping the leftover
		// XP.
		if(Value + levelOffset == __MAX_VALUE) return levelOffset;

		if(levelOffset == 0)
		{
			offset *= GetXpTraitMultiplier(character);
		}

		Xp = Mathf.Max(0, Xp + offset);
		float thresholdForNextLevel = GetXpThresholdForLevel(Value + levelOffset);

		if(Xp >= thresholdForNextLevel)
		{
			offset = Xp - thresholdForNextLevel;
			Xp = 0;

			levelOffset = AddToXp(character, offset, levelOffset + 1);
		}

		return levelOffset;
	}

	public int GainStandardXp(CharacterEntity character)
	{
		return AddToXp(character, DataLookup.__SKILL_XP_STANDARD, 0);
	}

	protected float GetXpTraitMultiplier(CharacterEntity character)
	{
		float multiplier = 1f;

		// Skill-specific and category-specific traits stack multiplicatively, so having both Up
		// traits applies the positive multiplier twice.
		if(character.HasTrait(Skill.name + "_Xp_Up"))
			multiplier *= DataLookup.__TRAITS_SKILLS_XP_POSITIVE_MULTIPLIER;

		if(character.HasTrait(Skill.name + "_Xp_Down"))
			multiplier *= DataLookup.__TRAITS_SKILLS_XP_NEGATIVE_MULTIPLIER;

		if(character.HasTrait(Skill._Category.ToString() + "_Xp_Up"))
			multiplier *= DataLookup.__TRAITS_SKILLS_XP_POSITIVE_MULTIPLIER;

		if(character.HasTrait(Skill._Category.ToString() + "_Xp_Down"))
			multiplier *= DataLookup.__TRAITS_SKILLS_XP_NEGATIVE_MULTIPLIER;

		return multiplier;
	}
}
