/*
 * Applies drunkenness with a random strength taken straight from the value range, granting no
 * skill XP.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_BeDrunk : DataUsableItemEffect
{
    public DataUIE_BeDrunk(
        Vector2 valueRange)
        : base(
            valueRange,
            null,
            null,
            false,
            false, // IMPORTANT: NO XP
            "Actors",
            false)
    {}

    protected override bool OnExecute(List<CharacterEntity> targets)
    {
        // Targets are never read, so a null list still succeeds, and no bonus multiplier is
        // applied to the drawn value.
        CActionEffect.BeDrunk(Random.Range(_valueRange.x, _valueRange.y), false);
        return true;
    }
}
