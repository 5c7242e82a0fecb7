/*
 * Sets a game flag to a fixed boolean. The value range is zero and no multiplier is used; a skill
 * check can optionally gate it. The short constructor drops the skill check.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_SetFlag : DataUsableItemEffect
{
    protected readonly string _flagId;
    protected readonly bool _newVal;

    public DataUIE_SetFlag(
        string flagId,
        bool newVal,
        string skillCheckId,
        bool invertedSkillCheck = false,
        bool addXpToSkill = true,
        string targetType = "Actors",
        bool addInjuryIfInjured = false)
        : base(
            Vector2.zero,
            null,
            skillCheckId,
            invertedSkillCheck,
            addXpToSkill,
            targetType,
            addInjuryIfInjured)
    {
        _flagId = flagId;
        _newVal = newVal;
    }

    // No skillcheck.
    public DataUIE_SetFlag(
        string flagId,
        bool newVal)
        : this(
            flagId,
            newVal,
            null,
            false,
            true,
            "Actors",
            false)
    { }


    protected override bool OnExecute(List<CharacterEntity> targets)
    {
        // Targets are ignored, so the effect always succeeds once it executes.
        CActionEffect.SetFlag(_flagId, _newVal);
        return true;
    }
}
