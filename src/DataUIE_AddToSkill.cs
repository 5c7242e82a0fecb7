/*
 * Adds a rolled, bonus-scaled amount to one named skill of each target and exposes that skill id
 * through the effect.
 */
using UnityEngine;
using System.Collections.Generic;

// Class used to add data to the skill effect list of a data type.
public class DataUIE_AddToSkill : DataUsableItemEffect
{
	// SYSTEM ==================================================================
	
	// Variables -----------------------------------------------
	private readonly string _skillId;
	
	
	// Constructor ---------------------------------------------
	public DataUIE_AddToSkill(string skillId, Vector2 valueRange, string skillMultiplierId, string skillCheckId, bool invertedSkillCheck=false, bool addXpToSkill=true, string targetType="Actors", bool addInjuryIfInjured=false) : base(valueRange, skillMultiplierId, skillCheckId, invertedSkillCheck, addXpToSkill, targetType, addInjuryIfInjured)
	{
		_skillId = skillId;
		// Set after the base constructor so that bonuses enlarge positive rolls and shrink
		// negative ones.
		_bonusType = E_BonusType.TowardsPositive;
	}
	// -------------------------------------------------------
	public DataUIE_AddToSkill(string skillId, Vector2 valueRange) : this(skillId, valueRange, null, null)
	{
	}
	// =========================================================================
	
	
	// INTERNAL METHODS ========================================================
	
	// OVERRIDES ---------------------------------------------------------------
	protected override bool OnExecute(List<CharacterEntity> targets)
	{
		if(targets == null)
			return false;
		for(int c=0; c<targets.Count; c++)
		{
			// Null entries are skipped, but dead characters are not filtered here. Each target
			// gets its own roll from a one-character list, so only its own skill modifier scales
			// its gain.
			if(targets[c]!=null)
                CActionEffect.AddToCharacterSkill(targets[c], _skillId, GetValue(new List<CharacterEntity>() { targets[c] }));
		}
		// Returns true for any non-null list, even if every entry was null.
		return true;
	}
	// -------------------------------------------------------
	public override string GetAssociatedModifiedSkillId()
	{
		// Replaces the base null so the skill this effect touches can be read from the effect.
		return _skillId;
	}
	// =========================================================================
}
