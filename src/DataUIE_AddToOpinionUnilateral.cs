/*
 * Changes only the first target's opinion of the second, leaving the second's opinion and any
 * further targets untouched.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// Class used to add data to the opinion effect list of a data type.
public class DataUIE_AddToOpinionUnilateral : DataUsableItemEffect
{
	// SYSTEM ==================================================================
	
	// Constructor ---------------------------------------------
	public DataUIE_AddToOpinionUnilateral(Vector2 valueRange, string skillMultiplierId, string skillCheckId, bool invertedSkillCheck=false, bool addXpToSkill=true, string targetType="Actors", bool addInjuryIfInjured=false) : base(valueRange, skillMultiplierId, skillCheckId, invertedSkillCheck, addXpToSkill, targetType, addInjuryIfInjured)
	{
		_bonusType = E_BonusType.TowardsPositive;
	}
	// -------------------------------------------------------
	public DataUIE_AddToOpinionUnilateral(Vector2 valueRange) : this(valueRange, null, null)
	{
	}
	// =========================================================================
	
	
	// INTERNAL METHODS ========================================================
	
	// OVERRIDES ---------------------------------------------------------------
	protected override bool OnExecute(List<CharacterEntity> targets)
	{
		// With fewer than two targets there is no holder and subject, so this reports failure.
		// That includes the one-character lists the base Execute passes when a skill check id is
		// set.
		if(targets == null || targets.Count < 2)
			return false;
		
		if(targets[0] == null || targets[0]._IsDead || targets[1] == null || targets[1]._IsDead)
			return false;
		
        // The roll uses a list holding only the first target, so only that character's skill
        // modifier scales it.
        CActionEffect.AddToCharacterOpinion(targets[0], targets[1].Name, GetValue(new List<CharacterEntity>() { targets[0] }));
		return true;
	}
	// =========================================================================
}
