/*
 * Base for usable-item effects. Execute resolves the targets (possibly replacing them according to
 * _targetType) and optionally adds pending injury. It then optionally filters targets through a
 * per-character skill check before calling the subclass's OnExecute. Subclasses get their amounts
 * from GetValue. GetValue rolls inside _valueRange and scales the roll by a clamped multiplier
 * built from actor count, skill modifiers and mutual opinions. The bonus type a subclass sets in
 * its constructor decides how the roll's sign affects the scaling. Virtual members give defaults
 * for estimates, action power, event ids and the modified state or skill.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// Base class that will be used to add all sorts of effects to usable item
// data types.
public abstract class DataUsableItemEffect
{
	// SYSTEM ==================================================================
	
	// Variables -----------------------------------------------
	protected readonly Vector2 _valueRange;
	
	/// <summary>
	/// When null or empty, the skill term of the multiplier is zero and no XP is granted.
	/// </summary>
	protected readonly string _skillMultiplierId;
	/// <summary>
	/// When true, XP is granted every time GetValue computes a multiplier; estimates and action
	/// power always pass false.
	/// </summary>
	protected readonly bool _addXpToSkill;
	/// <summary>
	/// When set, Execute first adds each living target's own pending injury increase to its Injury
	/// state, before any skill check.
	/// </summary>
	protected readonly bool _addInjuryIfInjured;
	
	protected readonly string _skillCheckId;
	/// <summary>
	/// When true, the effect runs for targets that fail the check instead of those that pass it.
	/// </summary>
	protected readonly bool _invertedSkillCheck;
	
	/// <summary>
	/// "Actors" or empty keeps the caller's targets. "All" as the first entry takes every living
	/// character. Anything else is read as a comma-separated list of character names.
	/// </summary>
	protected readonly string _targetType;
	
	/// <summary>
	/// Subclass constructors overwrite this after the base constructor runs; it selects the branch
	/// GetValue takes.
	/// </summary>
	protected E_BonusType _bonusType = E_BonusType.Standard;
	
	
	// Special types -------------------------------------------
	protected enum E_BonusType
	{
		/// <summary>
		/// Raw roll, with no multiplier.
		/// </summary>
		None			= 0,
		/// <summary>
		/// The bonus multiplier is always added, whatever the sign of the roll.
		/// </summary>
		Standard		= 1,
		TowardsPositive	= 2,
		TowardsNegative	= 3,
		/// <summary>
		/// Delegates to the virtual GetValueWithBonusCustom.
		/// </summary>
		Custom			= 4
	}
	
	
	// Constructor ---------------------------------------------
	public DataUsableItemEffect(Vector2 valueRange, string skillMultiplierId, string skillCheckId, bool invertedSkillCheck=false, bool addXpToSkill=true, string targetType="Actors", bool addInjuryIfInjured=false)
	{
        // Stores the range with x no greater than y, so (5, 2) becomes (2, 5) and x is always the
        // lower bound.
        if (valueRange.x<=valueRange.y)
			_valueRange = valueRange;
		else
			_valueRange = new Vector2(valueRange.y, valueRange.x);
		
		_skillMultiplierId = skillMultiplierId;
		_skillCheckId = skillCheckId;
		_invertedSkillCheck = invertedSkillCheck;
		_addXpToSkill = addXpToSkill;
		_addInjuryIfInjured = addInjuryIfInjured;
		_targetType = targetType;
	}
	// -------------------------------------------------------
	public DataUsableItemEffect(Vector2 valueRange) : this(valueRange, null, null)
	{
	}
	// =========================================================================
	
	
	// INTERNAL METHODS ========================================================
	
	// SYSTEM ------------------------------------------------------------------
	// Allows to execute the effect. If the effect can't be executed (targetted skill
	// check failure, full target list, etc.), returns false.
	public virtual bool Execute(List<CharacterEntity> targets)
	{
		// A non-null override replaces the caller's list entirely, possibly with an empty one.
		List<CharacterEntity> overridedTargets = GetOverridingTargets();
		if(overridedTargets != null)
			targets = overridedTargets;
		
		// Injury is applied to the whole resolved list, including targets that later fail the
		// skill check.
		if(_addInjuryIfInjured)
		{
			for(int c = 0; c < targets.Count; c++)
			{
				if(!targets[c]._IsDead && targets[c]._InjuryIncreaseDueToPhysicalSkillUse>0f)
					CActionEffect.AddToCharacterState(targets[c], "Injury", targets[c]._InjuryIncreaseDueToPhysicalSkillUse);
			}
		}
		
		// Without a check id, the subclass sees the whole list in one call, so pairwise effects
		// work on the group.
		if(string.IsNullOrEmpty(_skillCheckId))
			return OnExecute(targets);
		
		// With a check, each qualifying character is handled alone in a one-element list. The
		// first false result stops the loop and leaves earlier targets already affected. If nobody
		// qualifies, the result is still true.
		for(int c=0; c<targets.Count; c++)
		{
			// Runs when the check result differs from the inversion flag: passed and not inverted,
			// or failed and inverted.
			if(targets[c]!=null && targets[c].SkillCheck(_skillCheckId)!=_invertedSkillCheck)
			{
                if(!OnExecute(new List<CharacterEntity>() { targets[c] }))
					return false;
			}
		}
					
		return true;
	}
	
	protected abstract bool OnExecute(List<CharacterEntity> targets);
	
	// Return the effect value, depending on the type of modification (none, standard,
	// improvement...).
	protected float GetValue(List<CharacterEntity> targets)
	{
		// Unknown enum values fall through to the unscaled roll.
		switch(_bonusType)
		{
			case E_BonusType.None:
			default:
				return GetValueWithNoBonus(targets);
			
			case E_BonusType.Standard:
				return GetValueWithBonusStandard(targets, _addXpToSkill);
			
			case E_BonusType.TowardsPositive:
				return GetValueWithBonusTowardsPositive(targets, _addXpToSkill);
			
			case E_BonusType.TowardsNegative:
				return GetValueWithBonusTowardsNegative(targets, _addXpToSkill);
			
			case E_BonusType.Custom :
				return GetValueWithBonusCustom(targets, _addXpToSkill);
		}
	}
	// -------------------------------------------------------
	protected float GetValueWithNoBonus(List<CharacterEntity> targets)
	{
		// Unity's float Random.Range can return either end of the range.
		return(UnityEngine.Random.Range(_valueRange.x, _valueRange.y));
	}
	// -------------------------------------------------------
	protected float GetValueWithBonusStandard(List<CharacterEntity> targets, bool addXpToSkill=true)
	{
		return(UnityEngine.Random.Range(_valueRange.x, _valueRange.y)*GetTotalBonusMultiplier(targets, addXpToSkill, false));
	}
	// -------------------------------------------------------
	protected float GetValueWithBonusTowardsPositive(List<CharacterEntity> targets, bool addXpToSkill=true)
	{
		// The multiplier is inverted only for negative rolls. If one character's bonus terms total
		// 0.5, a roll of -2 becomes -2×0.5 = -1 and a roll of 3 becomes 3×1.5 = 4.5, as long as
		// the clamp allows.
		float value = UnityEngine.Random.Range(_valueRange.x, _valueRange.y);
		value *= GetTotalBonusMultiplier(targets, addXpToSkill, value<0f);
		
		return(value);
	}
	// -------------------------------------------------------
	protected float GetValueWithBonusTowardsNegative(List<CharacterEntity> targets, bool addXpToSkill=true)
	{
		// Mirror of the positive case: the multiplier is inverted only for positive rolls, so
		// bonuses shrink gains and deepen losses.
		float value = UnityEngine.Random.Range(_valueRange.x, _valueRange.y);
		value *= GetTotalBonusMultiplier(targets, addXpToSkill, value>0f);
		
		return(value);
	}
	// -------------------------------------------------------
	protected virtual float GetValueWithBonusCustom(List<CharacterEntity> targets, bool addXpToSkill=true)
	{
		// Returns -1 unless a subclass overrides it.
		return(-1f);
	}
	// -------------------------------------------------------
	protected float GetSkillBonusMultiplier(List<CharacterEntity> characters, bool addXpToSkill=true)
	{
		// Returns 0 because the result is added to or subtracted from the multiplier, so 0 leaves
		// it unchanged.
		if(string.IsNullOrEmpty(_skillMultiplierId) || characters == null || characters.Count == 0)
			return 0f;
			
		float multiplier = 0f;
		for(int c = 0; c < characters.Count; c++)
		{
			if(characters[c] == null)
				continue;
			
			// The modifiers of all characters add up rather than average.
			multiplier += characters[c].GetSkillActionModifier(_skillMultiplierId);
				
			// XP is granted during the computation itself, so every call with the flag set awards
			// it again.
			if(addXpToSkill)
				characters[c].SkillGainStandardXp(_skillMultiplierId);
		}
		
		return multiplier;
	}
	// -------------------------------------------------------
	protected float GetOpinionBonusMultiplier(List<CharacterEntity> characters)
	{
		// Opinions need at least two characters.
		if(characters == null || characters.Count <= 1)
			return 0f;
		
		float multiplier = 0f;
		int nb = 0;

		for(int c1 = 0; c1 < characters.Count - 1; c1++)
		{
			if(characters[c1] == null)
				continue;
			
			for(int c2 = c1 + 1; c2 < characters.Count; c2++)
			{
				if(characters[c2] == null)
					continue;
				
				// Both directions count, and nb tracks how many opinion values were summed.
				multiplier += characters[c1].GetOpinionValue(characters[c2].Name);
				multiplier += characters[c2].GetOpinionValue(characters[c1].Name);
				nb += 2;
			}
		}
		
		// The average opinion is scaled to hundredths and then by the lookup factor. Opinions of
		// 40 and 60 average 50, giving 0.5 times the factor.
		multiplier = nb == 0 ? 0f : multiplier / nb * 0.01f * DataLookup.__ACTIONBONUS_OPINIONS_FACTOR;
		
		return multiplier;
	}
	// -------------------------------------------------------
	protected float GetNbActorsBonusMultiplier(List<CharacterEntity> characters)
	{
		if(characters == null)
			return 0f;
		
		// One actor gives exactly 1, and each extra actor adds 1 minus the factor, so three actors
		// give 3 - 2×factor.
		return characters.Count - DataLookup.__ACTIONBONUS_NB_ACTORS_FACTOR * (characters.Count - 1);
	}
	// -------------------------------------------------------
	protected float GetTotalBonusMultiplier(List<CharacterEntity> characters, bool addXpToSkill, bool invertComputation)
	{
		// Returns a neutral 1 when there is nobody to draw bonuses from.
		if(characters == null || characters.Count == 0)
			return 1f;
		
		float computation = GetNbActorsBonusMultiplier(characters);
		// Inverting subtracts the skill and opinion terms from the actor-count base instead of
		// adding them.
		if(invertComputation)
			computation -= GetSkillBonusMultiplier(characters, addXpToSkill) + GetOpinionBonusMultiplier(characters);
		else
			computation += GetSkillBonusMultiplier(characters, addXpToSkill) + GetOpinionBonusMultiplier(characters);
		
		// Keeps the final multiplier inside the lookup clamp range.
		computation = Mathf.Clamp(computation, DataLookup.__ACTIONBONUS_CLAMP.x, DataLookup.__ACTIONBONUS_CLAMP.y);
		
		return computation;
	}
	// -------------------------------------------------------
	public virtual Vector2 GetEstimatedResults(List<CharacterEntity> targets)
	{
		return(Vector2.zero);
	}
	// -------------------------------------------------------
	public virtual int GetActionPower(List<CharacterEntity> targets)
	{
		// Gives the multiplier as a percentage rounded up, so 1.234 becomes 124; no XP is granted.
		return Mathf.CeilToInt(GetTotalBonusMultiplier(targets, false, false) * 100f);
	}
	// -------------------------------------------------------
	// If necessary, overrides this property to provide a specific event id upon
	// which the use result will depend
	public virtual bool _IsSpecialCaseForEventId
	{
		get
		{
			// Default: the use result does not depend on a special event id.
			return false;
		}
	}

	// If necessary, overrides this method to provide a specific event id upon
	// which the use result will depend
	public virtual string GetCustomAssociatedEventId()
	{
		// Default: no custom event id.
		return null;
	}

	// Allows to retrieve overriding targets (for the effect).
	private List<CharacterEntity> GetOverridingTargets()
	{
		// Null or empty means the caller's targets are kept.
		if(string.IsNullOrEmpty(_targetType))
			return null;
		
		List<CharacterEntity> targets = new List<CharacterEntity>();
		// Trim removes spaces only at the ends of the whole string, so each name is trimmed again
		// below.
		string[] affectedCharacterNames = _targetType.Trim(new char[]{' '}).Split(new char[]{','});
		if(affectedCharacterNames == null || affectedCharacterNames.Length == 0)
			return null;
		
		// Only the first entry is checked for the keywords, so "All" or "Actors" must come first.
		if(affectedCharacterNames[0]=="All")
		{
			foreach(CharacterEntity ce in CharacterEntity.__Characters)
			{
				if(ce!=null && !ce._IsDead)
					targets.Add(ce);
			}
		}
		else if(affectedCharacterNames[0]=="Actors")
			return null;
		else
		{
			CharacterEntity ce;
			for(int a=0; a<affectedCharacterNames.Length; a++)
			{
				// Names that resolve to no character are skipped, which can leave an empty list.
				if((ce=CharacterEntity.GetCharacter(affectedCharacterNames[a].Trim(new char[]{' '}),true))!=null)
					targets.Add(ce);
			}
		}
		
		return targets;
	}
	// -------------------------------------------------------
	public virtual string GetAssociatedModifiedStateId()
	{
		// Default null; effects that change a state, such as DataUIE_AddToState, return their
		// state id.
		return null;
	}
	// -------------------------------------------------------
	public virtual string GetAssociatedModifiedSkillId()
	{
		// Default null; effects that change a skill, such as DataUIE_AddToSkill, return their
		// skill id.
		return null;
	}
	// =========================================================================
}
