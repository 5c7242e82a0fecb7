/*
 * Serializable snapshot of one room's exploration progress, contents and per-action use counts,
 * stored by SaveManager as one cell of the saved room grid.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class SavedData_Room
{
	public float 				ExplorationNeededValue;
	public float 				ExploredValue;
	public int 					RoomContentTemplateIndex;
	public List<string>			EntitiesNames;
	public Dictionary<string, int>	EntitiesCActionsNbUses;
	public bool					HasBeenVisitedOnce;

	public SavedData_Room()
	{
		ExplorationNeededValue = -1f;
		ExploredValue = -1f;
		RoomContentTemplateIndex = -1;
		EntitiesNames = new List<string>();
		EntitiesCActionsNbUses = new Dictionary<string, int>();
		HasBeenVisitedOnce = false;
	}

	/// <summary>
	/// Inserts or overwrites a use count; the CAction overload builds its key through
	/// GetEntityCActionId, so both overloads share one key space.
	/// </summary>
	public void UpdateEntityCActionNbUses(string key, int val)
	{
		if (EntitiesCActionsNbUses.ContainsKey(key)) EntitiesCActionsNbUses[key] = val;
		else EntitiesCActionsNbUses.Add(key,val);
	}

	public void UpdateEntityCActionNbUses(CAction action, int val)
	{
		string key = GetEntityCActionId(action);
		UpdateEntityCActionNbUses(key,val);
	}

	/// <summary>
	/// Joins, with '|', the owner entity's name, its parent's name after
	/// RemoveFirstOccurrence("Slot"), and the action name.
	/// </summary>
	public static string GetEntityCActionId(CAction action)
	{
		return string.Format(				"{0}|{1}|{2}",
											action._OwnerEntity.name,
											action._OwnerEntity._transform.parent.name.RemoveFirstOccurrence("Slot"),
											action.Name);
	}
}
