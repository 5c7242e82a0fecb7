using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Adds the effect value to a room's exploration progress.
/// </summary>
public class DataUIE_AddToExploration : DataUsableItemEffect
{
    /// <summary>
    /// Runs after the base constructor, so TowardsPositive always replaces whatever bonus type the
    /// base set.
    /// </summary>
    public DataUIE_AddToExploration(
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
    public DataUIE_AddToExploration(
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
        // All we need to pass to "CActionEffect.AddToRoomExploration()" are the explored room and the value to pass.
        if (targets == null)
            return false;

        // FIRSTLY => we need to identify the currently explored room.
        Room roomToExplore = TPSingleton<Logic>.Get(false).CurrentlyExploredRoom;
        // With no explored room, a random explorable room is picked and stored as the current one,
        // so later executions keep adding to that same room.
        if (roomToExplore == null)
        {
            // FALLBACK if no room is currently explored => Get a random explorable room
            List<Room> allExplorableRooms = TPSingleton<LevelData>.Get(false).GetAllExplorableRooms(true);
            if (allExplorableRooms == null || allExplorableRooms.Count == 0)
            {
                // No explorable room at all makes the effect fail with nothing applied.
                return false;
            }
            roomToExplore = allExplorableRooms[Random.Range(0, allExplorableRooms.Count)];
            TPSingleton<Logic>.Get(false).CurrentlyExploredRoom = roomToExplore;
        }
        CActionEffect.AddToRoomExploration(roomToExplore, GetValue(targets));
        return true;
    }
}
