/*
 * Adds water supplies equal to the rounded computed value. The bonus type is left as the base
 * class sets it. The short constructor uses no multiplier or skill check.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_GiveWater : DataUsableItemEffect
{
    #region CONSTRUCTORS

    public DataUIE_GiveWater(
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
    { }

    // No multiplier or skillcheck.
    public DataUIE_GiveWater(
        Vector2 valueRange)
        : this(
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
        // Mathf.RoundToInt rounds halves to the even integer, so 2.5 gives 2 and 3.5 gives 4.
        // Targets are read only through GetValue.
        CActionEffect.GiveWaterSupplies(Mathf.RoundToInt(GetValue(targets)));
        return true;
    }

    #endregion // OVERRIDES
}
