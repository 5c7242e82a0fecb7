/*
 * Applies one shared opinion change to both directions of every pair of living targets. Its sign
 * flips when a depression check on the group fails. Afterwards it logs, per character, how much
 * that character's opinions actually shifted.
 */
using UnityEngine;
using System.Collections.Generic;

// Class used to add data to the opinion effect list of a data type.
public class DataUIE_AddToOpinionWithPossibleFail : DataUsableItemEffect
{
	// SYSTEM ==================================================================
	
	// Constructor ---------------------------------------------
	public DataUIE_AddToOpinionWithPossibleFail(Vector2 valueRange, string skillMultiplierId, string skillCheckId, bool invertedSkillCheck=false, bool addXpToSkill=true, string targetType="Actors", bool addInjuryIfInjured=false) : base(valueRange, skillMultiplierId, skillCheckId, invertedSkillCheck, addXpToSkill, targetType, addInjuryIfInjured)
	{
		_bonusType = E_BonusType.TowardsPositive;
	}
	// -------------------------------------------------------
	public DataUIE_AddToOpinionWithPossibleFail(Vector2 valueRange) : this(valueRange, null, null)
	{
	}
	// =========================================================================
	
	
	// INTERNAL METHODS ========================================================
	
	// OVERRIDES ---------------------------------------------------------------
	protected override bool OnExecute(List<CharacterEntity> targets)
	{
		if(targets == null)
			return false;
		
		// Tries to figure out whether the opinion should "succeed".
		int baseOpinionOffset = Mathf.RoundToInt(GetValue(new List<CharacterEntity>() { targets[0] }));
		// The value is rolled once, from the first target only, and rounded. A failed check makes
		// it negative for everyone: a roll of 5.4 rounds to 5 and becomes -5 on failure.
		if(!CharacterEntity.OpinionFailAgainstDepressionCheck(targets))
			baseOpinionOffset *= -1;
		
		for(int c1=0; c1<targets.Count-1; c1++)
		{
			if(targets[c1]==null || targets[c1]._IsDead)
				continue;
			
			int displayOffset = -1;
			
			for(int c2=c1+1; c2<targets.Count; c2++)
			{
				if(targets[c2]==null || targets[c2]._IsDead)
					continue;
                // Unlike the plain pairwise effect, both directions receive the same offset rather
                // than separate rolls.
                CActionEffect.AddToCharacterOpinion(targets[c1], targets[c2].Name, baseOpinionOffset);
                CActionEffect.AddToCharacterOpinion(targets[c2], targets[c1].Name, baseOpinionOffset);
			}
			
			// The log shows the real offset that the character computes for the base value, which
			// may differ from the raw number applied.
			displayOffset = Mathf.RoundToInt(targets[c1].GetOpinionRealOffset(baseOpinionOffset));
			TPSingleton<EffectsLog>.Get(false).AddDynamicLogEntry(new DLE_OpinionsShifting(targets[c1], displayOffset));
		}
		
		// The outer loop never reaches the last index, so the last target's log entry is written
		// here, but only when that target is alive.
		if(targets[targets.Count-1]!=null && !targets[targets.Count-1]._IsDead)
		{
			int displayOffset = Mathf.RoundToInt(targets[targets.Count-1].GetOpinionRealOffset(baseOpinionOffset));
			TPSingleton<EffectsLog>.Get(false).AddDynamicLogEntry(new DLE_OpinionsShifting(targets[targets.Count-1], displayOffset));
		}
		
		return true;
	}
	// =========================================================================
}
