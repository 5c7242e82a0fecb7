/*
 * Chooses effect lists through game flags. Each FlaggedDataUIEList pairs a flag id and a required
 * flag value with an effects list id. An entry only yields its list while the flag exists and
 * matches. OnExecute applies every matching list in array order. The event id and the action power
 * come only from the first matching entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_ExecuteListsOnFlagsValues : DataUsableItemEffect
{
    /// <summary>
    /// Entries can be null; every loop skips them.
    /// </summary>
    protected readonly FlaggedDataUIEList[] _flaggedLists;


    public DataUIE_ExecuteListsOnFlagsValues(FlaggedDataUIEList[] flaggedLists)
        : base(
            Vector2.zero,
            null,
            null,
            false,
            true,
            "Actors",
            false)
    {
        _flaggedLists = flaggedLists;
    }

    /// <summary>
    /// Always true, which makes the owning effect list use GetCustomAssociatedEventId instead of
    /// its own id.
    /// </summary>
    public override bool _IsSpecialCaseForEventId { get { return true; } }
    public override string GetCustomAssociatedEventId()
    {
        if (_flaggedLists == null)
            return null;

        // The first non-null entry whose flag matches decides the event, for example "Found" gives
        // "Found_EVENT". If no entry matches, the result is null.
        for (int i = 0; i < _flaggedLists.Length; i++)
        {
            if (_flaggedLists[i] != null)
            {
                string id = _flaggedLists[i].GetDataUIEListId();

                if (!string.IsNullOrEmpty(id))
                    return id + "_EVENT";
            }
        }
        return null;
    }

    protected override bool OnExecute(List<CharacterEntity> targets)
    {
        if (_flaggedLists == null)
            return false;

        for (int i = 0; i < _flaggedLists.Length; i++)
        {
            if (_flaggedLists[i] != null)
            {
                string effectsListId = _flaggedLists[i].GetDataUIEListId();
                if (!string.IsNullOrEmpty(effectsListId))
                {
                    // Stops at the first list that fails, so matching lists earlier in the array
                    // stay applied and later ones are never run.
                    if (!CActionEffect.ApplyEffectsList(targets, effectsListId))
                        return false;

                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns -1 when there are no entries or none match. Otherwise it returns the first matching
    /// list's power, rounded to an int.
    /// </summary>
    public override int GetActionPower(List<CharacterEntity> targets)
    {
        if (_flaggedLists == null)
            return -1;

        for (int i = 0; i < _flaggedLists.Length; i++)
        {
            if (_flaggedLists[i] != null)
            {
                DataUsableItemEffectList effectsList = _flaggedLists[i].GetDataUIEList();
                if (effectsList != null)
                    return Mathf.RoundToInt(effectsList.GetActionPower(targets));
            }
        }
        return -1;
    }




    // ===============================================================================================
    // INTERNAL CLASS:
    // Special flagged event list to execute, depending on a GameFlag pointer and its associated value
    public class FlaggedDataUIEList
    {
        protected readonly bool _flagNeedsToBeTrue;
        protected readonly string _flagId;
        protected readonly string _effectsListId;

        // CTOR
        public FlaggedDataUIEList(
            string flagId,
            bool flagNeedsToBeTrue,
            string effectsListId)
        {
            _flagNeedsToBeTrue = flagNeedsToBeTrue;
            _flagId = flagId;
            _effectsListId = effectsListId;
        }

        /// <summary>
        /// A missing flag returns null just as a mismatched value does. The list lookup happens
        /// only after the flag matches.
        /// </summary>
        public DataUsableItemEffectList GetDataUIEList()
        {
            GameFlag flag = TPSingleton<GameFlags>.Get(false).GetFlag(_flagId);
            if (flag != null && flag.value == _flagNeedsToBeTrue)
            {
                return DataLookup.GetEffectsList(_effectsListId);
            }
            return null;
        }

        /// <summary>
        /// Follows the same flag rule as GetDataUIEList but returns the id without looking the list
        /// up.
        /// </summary>
        public string GetDataUIEListId()
        {
            GameFlag flag = TPSingleton<GameFlags>.Get(false).GetFlag(_flagId);
            if (flag != null && flag.value == _flagNeedsToBeTrue)
            {
                return _effectsListId;
            }
            return null;
        }
    }
}
