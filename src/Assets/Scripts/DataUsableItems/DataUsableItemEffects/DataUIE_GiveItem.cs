/*
 * Adds a quantity of one item to the inventory through CActionEffect.GiveItem. Four constructors
 * chain into the one that takes multiplyByTargetsCount. The two without that flag default it to
 * false, and the short forms drop the multiplier and skill check. Execution rounds the computed
 * value. Estimation scales the raw range the same way, so the preview follows the execution rule.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_GiveItem : DataUsableItemEffect
{
    protected readonly string _itemId;
    /// <summary>
    /// When true, the amount is multiplied by the number of targets.
    /// </summary>
    protected readonly bool _multiplyByTargetsCount;

    #region CONSTRUCTORS

    public DataUIE_GiveItem(
        string itemId,
        Vector2 valueRange,
        string skillMultiplierId,
        string skillCheckId,
        bool invertedSkillCheck = false,
        bool addXpToSkill = true,
        string targetType = "Actors",
        bool addInjuryIfInjured = false)
        : this(
            itemId,
            false,
            valueRange,
            skillMultiplierId,
            skillCheckId,
            invertedSkillCheck,
            addXpToSkill,
            targetType,
            addInjuryIfInjured)
    { }

    // Simple constructor for when no multiplier or skillcheck are to be used.
    public DataUIE_GiveItem(
        string itemId,
        Vector2 valueRange)
        : this(
            itemId,
            false,
            valueRange,
            null,
            null,
            false,
            true,
            "Actors",
            false)
    { }

    /// <summary>
    /// Full constructor that the other three all chain into. It keeps the base class's bonus type.
    /// </summary>
    public DataUIE_GiveItem(
        string itemId,
        bool multiplyByTargetsCount,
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
        _itemId = itemId;
        _multiplyByTargetsCount = multiplyByTargetsCount;
    }

    // Simple constructor for when no multiplier or skillcheck are to be used.
    public DataUIE_GiveItem(
        string itemId,
        bool multiplyByTargetsCount,
        Vector2 valueRange)
        : this(
            itemId,
            multiplyByTargetsCount,
            valueRange,
            null,
            null,
            false,
            true,
            "Actors",
            false)
    { }

    #endregion // CONSTRUCTORS


    #region OVERRIDES

    protected override bool OnExecute(List<CharacterEntity> targets)
    {
        // With GetValue 2.4, the flag set and 3 targets, 2.4 × 3 = 7.2, which rounds to 7 items.
        // Rounding happens after the multiplication, so a fractional value is not lost per target.
        CActionEffect.GiveItem(_itemId, Mathf.RoundToInt(GetValue(targets) * (_multiplyByTargetsCount ? targets.Count : 1)));
        return true;
    }

    public override Vector2 GetEstimatedResults(List<CharacterEntity> targets)
    {
        // The multiplier scales both ends of the range: range (1, 3) with multiplier 1.5 and 2
        // targets gives (3, 9). The result is not rounded, unlike OnExecute.
        return _valueRange * GetTotalBonusMultiplier(targets, false, false) * (_multiplyByTargetsCount ? targets.Count : 1);
    }

    #endregion // OVERRIDES
}
