/*
 * Kills the entity with the given id in the current room. No XP is granted and the value range is
 * zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_KillEntityInCurrentRoom : DataUsableItemEffect
{
    protected readonly string _entityId;

    public DataUIE_KillEntityInCurrentRoom(
        string entityId)
        : base(
            Vector2.zero,
            null,
            null,
            false,
            false, // IMPORTANT: NO XP
            "Actors",
            false)
    {
        _entityId = entityId;
    }

    protected override bool OnExecute(List<CharacterEntity> targets)
    {
        // A null target list fails the effect. Otherwise the targets are not read.
        if (targets == null)
            return false;

        CActionEffect.KillEntityInCurrentRoom(_entityId);
        return true;
    }
}
