/*
 * Consumes one unit of an item and changes a character's state by a computed amount. The bonus
 * type is forced to TowardsNegative. OnExecute needs exactly two targets: the first drives the
 * value, the second receives the state change. The estimate supports only a single target.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_Heal : DataUsableItemEffect
{
    /// <summary>
    /// State id passed to AddToCharacterState and item id consumed on use.
    /// </summary>
    protected readonly string _stateToHealId;
    protected readonly string _itemId;

    #region CONSTRUCTORS

    public DataUIE_Heal(
        string stateToHealId,
        string itemId,      
        Vector2 valueRange,
        string skillMultiplierId,
        string skillCheckId,     
        bool invertedSkillCheck = false,
        bool addXpToSkill = true,
        string targetType = "Actors",
        bool addInjuryIfInjured = false)
        : base(
            valueRange,
            skillMultiplierId,
            skillCheckId,
            invertedSkillCheck,
            addXpToSkill,
            targetType,
            addInjuryIfInjured)
    {
        // IMPORTANT: These kind of effect can't benefit from positive multipliers: (override industry multiplier);
        _bonusType = E_BonusType.TowardsNegative;

        _stateToHealId = stateToHealId;
        _itemId = itemId;
    }

    // No multiplier or skillcheck.
    public DataUIE_Heal(
        string stateToHealId,
        string itemId,      
        Vector2 valueRange)
        : this(
            stateToHealId,
            itemId,     
            valueRange,
            null,
            null,
            false,
            true,
            "Actors",
            false)
    { }

    #endregion // CONSTRUCTORS


    protected override bool OnExecute(List<CharacterEntity> targets)
    {
        // Any other target count, or a null entry, fails before the item is consumed.
        if (targets == null || targets.Count != 2 || targets[0] == null || targets[1] == null)
        {
            return false;
        }

        // A quantity of -1 removes one unit of the item. This happens before the state change.
        CActionEffect.GiveItem(_itemId, -1);
        // GetValue sees only the first target, so its bonuses decide the amount applied to the
        // second.
        CActionEffect.AddToCharacterState(
            targets[1],
            _stateToHealId,
            GetValue(new List<CharacterEntity>{targets[0]}),
            false);
        return true;
    }

    public override Vector2 GetEstimatedResults(List<CharacterEntity> targets)
    {
        // Stays at the error vector unless exactly one target is given.
        Vector2 estimatedResult = TPHelpers.__VECTOR2_ERROR;
        // ONLY RELEVANT IF ONE TARGET
        if (targets.Count == 1)
        {
            // Each end of the range gets its own multiplier call, told whether that end is
            // positive. This lets a mixed-sign range such as (-5, 5) scale each side separately.
            estimatedResult = new Vector2(
                _valueRange.x * GetTotalBonusMultiplier(targets, false, _valueRange.x > 0),
                _valueRange.y * GetTotalBonusMultiplier(targets, false, _valueRange.y > 0));
        }
        return estimatedResult;
    }
}
