using System.Collections.Generic;
using UnityEngine;

public class DataUIE_AddToRadio : DataUsableItemEffect
{
    public DataUIE_AddToRadio()
        : base(
            UnityEngine.Vector2.zero,
            null,
            null,
            false,
            true,
            "Actors",
            false)
    {
        // IMPORTANT: Special case: no multiplier for this type of effect (override industry multiplier);
        _bonusType = E_BonusType.None;
    }

    protected override bool OnExecute(List<CharacterEntity> targets)
    {
        // A null target list aborts with false; otherwise targets are not used, since the radio
        // action takes none of them.
        if (targets == null)
            return false;

        CActionEffect.AddToRadio();
        return true;
    }
}
