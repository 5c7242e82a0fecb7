/*
 * Adds a rolled amount to one named state of each target. It can estimate the possible range
 * before running and exposes the state id through the effect.
 */
using UnityEngine;
using System.Collections.Generic;

// Class used to add data to the state effect list of a data type.
public class DataUIE_AddToState : DataUsableItemEffect
{
	// SYSTEM ==================================================================
	
	// Variables -----------------------------------------------
	private readonly string _stateId;
	
	
	// Constructor ---------------------------------------------
	public DataUIE_AddToState(string stateId, Vector2 valueRange, string skillMultiplierId, string skillCheckId, bool invertedSkillCheck=false, bool addXpToSkill=true, string targetType="Actors", bool addInjuryIfInjured=false) : base(valueRange, skillMultiplierId, skillCheckId, invertedSkillCheck, addXpToSkill, targetType, addInjuryIfInjured)
	{
		_stateId = stateId;
		// Bonuses push toward lower values: the inverted multiplier applies when a roll is above
		// zero, so positive rolls shrink and negative ones grow.
		_bonusType = E_BonusType.TowardsNegative;
	}
	// -------------------------------------------------------
	public DataUIE_AddToState(string stateId, Vector2 valueRange) : this(stateId, valueRange, null, null)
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
			// Each non-null target gets a separate roll, scaled by its own one-character
			// multiplier.
			if(targets[c]!=null)
                CActionEffect.AddToCharacterState(targets[c], _stateId, GetValue(new List<CharacterEntity>() { targets[c] }));
		}
		return true;
	}
	// -------------------------------------------------------
	public override Vector2 GetEstimatedResults(List<CharacterEntity> targets)
	{
		// Scales each end of the stored range by the multiplier, inverted for a positive end,
		// without granting XP. With one target, no opinions and a skill modifier of 0.3, a range
		// of (-10, 20) gives (-10×1.3, 20×0.7) = (-13, 14), if the clamp allows. The estimate uses
		// the whole list passed in, so its actor-count and opinion terms can differ from the
		// per-target rolls in OnExecute.
		return new Vector2(_valueRange.x*GetTotalBonusMultiplier(targets, false, _valueRange.x>0f),
						   _valueRange.y*GetTotalBonusMultiplier(targets, false, _valueRange.y>0));
	}
	// -------------------------------------------------------
	public override string GetAssociatedModifiedStateId	()
	{
		return _stateId;
	}
	// =========================================================================
}
