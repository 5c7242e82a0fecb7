/*
 * Gives trait XP to one character picked at random from the targets that can still unlock a trait.
 * The constructors mirror the other additive effects: every setting is forwarded to the base, and
 * the bonus type is forced to TowardsPositive. Execution fails when targets is null or when no
 * target qualifies.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_AddToTraitXp : DataUsableItemEffect
{
    public DataUIE_AddToTraitXp(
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
    public DataUIE_AddToTraitXp(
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
        if (targets == null)
            return false;

        // Only characters that can unlock a new trait
        List<CharacterEntity> charactersThatCanUnlockTraits = CharacterEntity.GetCharactersFromListThatCanUnlockTraits(targets);
        // An empty or null filtered list fails the effect, so nobody gets XP.
        if (charactersThatCanUnlockTraits == null || charactersThatCanUnlockTraits.Count == 0)
            return false;
        
        // The integer Random.Range excludes its upper bound, so each qualifying character is
        // equally likely; with 3 candidates the index is 0, 1 or 2. GetValue then runs on a
        // one-element list, so only the chosen character affects the amount.
        CharacterEntity randChar = charactersThatCanUnlockTraits[Random.Range(0, charactersThatCanUnlockTraits.Count)];
        CActionEffect.AddToCharacterTraitXp(randChar, GetValue(new List<CharacterEntity>{randChar}));
        return true;
    }
}
