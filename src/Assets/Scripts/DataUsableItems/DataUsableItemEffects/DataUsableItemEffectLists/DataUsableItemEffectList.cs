/*
 * Base class for an ordered list of item effects. Subclasses define how Execute combines the
 * effects. Static helpers resolve a list by id through DataLookup and derive the id of its
 * associated event. Action power and the event-id special case are taken from the first effect
 * only. Estimates can target any effect by index. The state and skill queries gather distinct ids
 * across all effects.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class DataUsableItemEffectList
{
    protected readonly List<DataUsableItemEffect> Effects;


    public DataUsableItemEffectList(List<DataUsableItemEffect> effects)
    {
        Effects = effects;
    }

    /// <summary>
    /// By default the event id is the list id plus "_EVENT", so "Rest" gives "Rest_EVENT". Lists
    /// whose first effect is flagged as a special case supply their own id.
    /// </summary>
    public static string GetAssociatedEventId(string effectListId)
    {
        DataUsableItemEffectList effectList = DataLookup.GetEffectsList(effectListId);
        if (effectList != null && effectList._IsSpecialCaseForEventId)
            return effectList.GetCustomAssociatedEventId();

        return effectListId + "_EVENT";
    }

    public static DataEvent GetAssociatedEvent(string effectListId)
    {
        return DataLookup.GetEvent(GetAssociatedEventId(effectListId));
    }


    public abstract bool Execute(List<CharacterEntity> targets);



    /// <summary>
    /// Only the first effect is consulted. An empty or null list is never a special case.
    /// </summary>
    public bool _IsSpecialCaseForEventId
    {
        get
        {
            return Effects != null && Effects.Count > 0 && Effects[0]._IsSpecialCaseForEventId;
        } 
    }
    /// <summary>
    /// Reads Effects[0] without checks, so call it only when _IsSpecialCaseForEventId is true.
    /// </summary>
    public string GetCustomAssociatedEventId()
    {
        return Effects[0].GetCustomAssociatedEventId();
    }

    // USED TO ESTIMATE THE RESULT AFTER A PLAYER EXECUTES A DataUsableItem ACTION.
    public Vector2 GetEstimatedResults(List<CharacterEntity> targets, int listElemIndex = 0)
    {
        // An index out of range or a null list returns the error vector instead of throwing.
        if (Effects == null || listElemIndex < 0 || listElemIndex >= Effects.Count)
            return TPHelpers.__VECTOR2_ERROR;
        
        return Effects[listElemIndex].GetEstimatedResults(targets);
    }

    public static Vector2 GetEstimatedResults(
        string effectsListId,
        List<CharacterEntity> targets,
        int listElemIndex = 0)
    {
        // Unknown ids give the error vector, the same one returned for a bad index.
        DataUsableItemEffectList effectsList = DataLookup.GetEffectsList(effectsListId);
        if (effectsList == null)
            return TPHelpers.__VECTOR2_ERROR;

        return effectsList.GetEstimatedResults(targets, listElemIndex);
    }

    /// <summary>
    /// An empty or null list reports int.MaxValue. Otherwise the first effect's power is used.
    /// </summary>
    public float GetActionPower(List<CharacterEntity> targets)
    {
        if (Effects == null || Effects.Count == 0)
            return int.MaxValue;
        return Effects[0].GetActionPower(targets);
    }

    public List<string> GetAssociatedModifiedStatesIds()
    {
        // Null entries and empty ids are skipped. Each id appears once, in first-seen order.
        List<string> stateIds = new List<string>();
        for (int i = 0; i < Effects.Count; i++)
        {
            if (Effects[i] != null)
            {
                string stateId = Effects[i].GetAssociatedModifiedStateId();
                if (!string.IsNullOrEmpty(stateId) && !stateIds.Contains(stateId))
                    stateIds.Add(stateId);
            }
        }
        return stateIds;
    }
    
    public List<string> GetAssociatedModifiedSkillsIds()
    {
        List<string> skillIds = new List<string>();
        for (int i = 0; i < Effects.Count; i++)
        {
            if (Effects[i] != null)
            {
                string skillId = Effects[i].GetAssociatedModifiedSkillId();
                if (!string.IsNullOrEmpty(skillId) && !skillIds.Contains(skillId))
                    skillIds.Add(skillId);
            }
        }
        return skillIds;
    }
}
