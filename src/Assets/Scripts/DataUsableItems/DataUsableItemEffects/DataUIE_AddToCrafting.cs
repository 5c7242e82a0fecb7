/*
 * Adds a computed amount to whichever craftable element is currently selected on the crafting
 * screen. The full constructor passes every setting to the base effect, then forces the bonus type
 * to TowardsPositive. The short constructor takes only a value range and runs with no multiplier
 * or skill check. OnExecute reads the selection index from the Crafting singleton and passes it to
 * CActionEffect.AddToCraft along with GetValue(targets).
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_AddToCrafting : DataUsableItemEffect
{
    public DataUIE_AddToCrafting(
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
        // IMPORTANT: Special case: only towards positive industry multipliers (override industry multiplier);
        _bonusType = E_BonusType.TowardsPositive;
    }

    // No multiplier or skillcheck.
    public DataUIE_AddToCrafting(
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

    protected override bool OnExecute(List<CharacterEntity> targets)
    {
        // A null target list fails the effect before the crafting screen is read.
        if (targets == null)
            return false;

        Crafting craftScreen = TPSingleton<Crafting>.Get(false);
        CActionEffect.AddToCraft(craftScreen.CurrentlySelectedCraftableElementIndex, GetValue(targets));
        return true;
    }
}
