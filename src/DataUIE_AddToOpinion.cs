/*
 * Changes opinions both ways between every pair of living targets, rolling a separate bonus-scaled
 * value for each direction.
 */
using UnityEngine;
using System.Collections.Generic;

// Class used to add data to the opinion effect list of a data type.
public class DataUIE_AddToOpinion : DataUsableItemEffect
{
	// SYSTEM ==================================================================
	
	// Constructor ---------------------------------------------
	public DataUIE_AddToOpinion(Vector2 valueRange, string skillMultiplierId, string skillCheckId, bool invertedSkillCheck=false, bool addXpToSkill=true, string targetType="Actors", bool addInjuryIfInjured=false) : base(valueRange, skillMultiplierId, skillCheckId, invertedSkillCheck, addXpToSkill, targetType, addInjuryIfInjured)
	{
		// Runs after the base constructor and replaces its Standard default, so skill bonuses
		// enlarge positive rolls and shrink negative ones.
		_bonusType = E_BonusType.TowardsPositive;
	}
	// -------------------------------------------------------
	public DataUIE_AddToOpinion(Vector2 valueRange) : this(valueRange, null, null)
	{
	}
	// =========================================================================
	
	
	// INTERNAL METHODS ========================================================
	
	// OVERRIDES ---------------------------------------------------------------
	protected override bool OnExecute(List<CharacterEntity> targets)
	{
		if(targets == null)
			return false;
		// The outer index stops before the last target because the inner loop pairs each target
		// only with later ones. Three targets give pairs (0,1), (0,2) and (1,2), which means six
		// opinion changes.
		for(int c1=0; c1<targets.Count-1; c1++)
		{
			if(targets[c1]==null || targets[c1]._IsDead)
				continue;
			for(int c2=c1+1; c2<targets.Count; c2++)
			{
				if(targets[c2]==null || targets[c2]._IsDead)
					continue;
                // Each value is rolled for a one-character list, so the actor-count and opinion
                // terms stay neutral and only the holder's skill modifier counts. If XP is
                // enabled, that character gains it once per partner.
                CActionEffect.AddToCharacterOpinion(targets[c1], targets[c2].Name, GetValue(new List<CharacterEntity>() { targets[c1] }));
                CActionEffect.AddToCharacterOpinion(targets[c2], targets[c1].Name, GetValue(new List<CharacterEntity>() { targets[c2] }));
			}
		}
		// Returns true even when no living pair exists, as with an empty or single-target list.
		return true;
	}
	// =========================================================================
}
