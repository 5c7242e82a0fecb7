/*
 * Read-only lookups over DataLookup's loaded tables. Keyed queries return null (or -1) instead of
 * throwing when an entry is missing. The dialogue helpers pick what can play next, and they save
 * and restore which dialogues were already used: the keys written by GetAlreadyPlayedDialoguesIds
 * are exactly what ResetDialogues checks. The remaining getters forward to per-category tables or
 * build localization keys from a prefix and an id.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public static partial class DataLookup
{
	public static DataRoomSeverityEffect GetRoomSeverityEffect (int severity)
	{
		// Severity is 1-based: severity 1 reads slot 0, while 0 or anything past the array yields
		// null.
		severity --;
		if (severity < 0 || severity >= _roomSeverityInfluence.Length) return null;
		return _roomSeverityInfluence [severity];
	}
	
	public static DataEntityDistribution GetEntityDistribution (string entityName)
	{
		DataEntityDistribution ret;
		if (!_entitiesDistribution.TryGetValue (entityName, out ret)) return null;
		return ret;
	}

	public static DataItem GetItem (string itemName)
	{
		DataItem ret;
		if (!_items.TryGetValue (itemName, out ret)) return null;
		return ret;
	}

	/// <summary>
	/// Linear scan by _LocId where the first match wins; the result is an index into
	/// _craftableItems, the same order GetCraftableElem walks, or -1 when nothing matches.
	/// </summary>
	public static int GetCraftableElemIndexFromString (string id)
	{
		for (int i = 0; i < _craftableItems.Length; ++i)
		{
			if (_craftableItems [i]._LocId == id) return i;
		}
		return -1;
	}
	
	public static DataCraftableElem GetCraftableElem (string id)
	{
		for (int i = 0; i < _craftableItems.Length; ++i)
		{
			if (_craftableItems [i]._LocId == id)
				return _craftableItems [i];
		}
		return null;
	}

	public static DataUsableItemEffectList GetEffectsList (string listId)
	{
		DataUsableItemEffectList ret;
		if (!_effectsLists.TryGetValue (listId, out ret)) return null;
		return ret;
	}

	/// <summary>
	/// Returns the first dialogue with the given id, or null when none matches or the list isn't
	/// loaded.
	/// </summary>
	public static DataDialogue GetDialogue (DialoguerDialogues dialogueId)
	{
		if (_dialogues == null)
			return null;
		return _dialogues.Find(delegate(DataDialogue dial)
		{
			return dial._Id == dialogueId;
		});
	}

	/// <summary>
	/// Null when dialogues aren't loaded. Otherwise playable important dialogues take precedence:
	/// if any exist only they are returned, else the playable ordinary ones, which may be an empty
	/// list.
	/// </summary>
	public static List<DataDialogue> GetAvailableDialogues ()
	{
		if (_dialogues == null)
			return null;
		List<DataDialogue> priorityDial = new List<DataDialogue>();
		List<DataDialogue> availableDial = new List<DataDialogue>();

		for (int i = 0; i < _dialogues.Count; i++)
		{
			if (_dialogues[i] == null)
				continue;
			if (_dialogues[i].CanBePlayed ())
			{
				if (_dialogues[i]._IsImportant)
					priorityDial.Add(_dialogues[i]);
				else
					availableDial.Add(_dialogues[i]);
			}
		}
		return priorityDial.Count > 0 ? priorityDial : availableDial;
	}

	public static DataDialogue GetRandomAvailableDialogue ()
	{
		List<DataDialogue> availableDialogues = GetAvailableDialogues();
		if (availableDialogues == null || availableDialogues.Count == 0)
			return null;
		// The int overload of Random.Range excludes the max, so every index from 0 to Count-1 is
		// equally likely.
		return availableDialogues[Random.Range(0, availableDialogues.Count)];
	}

	/// <summary>
	/// Keys are the ids of dialogues that can no longer be triggered; the value is always false,
	/// because ResetDialogues only reads key presence.
	/// </summary>
	public static Dictionary<int, bool> GetAlreadyPlayedDialoguesIds ()
	{
		Dictionary<int, bool> alreadyPlayedIds = new Dictionary<int, bool>();
		for(int i = 0; i < _dialogues.Count; i++)
		{
			if (!_dialogues[i].CanBeTriggered)
				alreadyPlayedIds.Add((int)(_dialogues[i]._Id), false);
		}
		return alreadyPlayedIds;
	}

	public static void ResetDialogues (Dictionary<int, bool> loadedData)
	{
		for (int i = 0; i < _dialogues.Count; i++)
		{
			if (_dialogues[i] != null)
			{
				// Dialogues absent from the saved keys, or every dialogue when loadedData is null,
				// become triggerable again.
				if (loadedData == null || !loadedData.ContainsKey((int)(_dialogues[i]._Id)))
					_dialogues[i].CanBeTriggered = true;
				else
					_dialogues[i].CanBeTriggered = false;
			}
		}
	}
	
	public static DataMonster GetDataMonster (string monsterName)
	{
		DataMonster ret;
		if (!_monstersData.TryGetValue (monsterName, out ret)) return null;
		return ret;
	}
	
	/// <summary>
	/// Forwarders to the per-category data classes, so callers only go through DataLookup.
	/// </summary>
	public static DataEvent GetEvent (string eventId) { return DataEvents.GetEvent (eventId); }
	public static DataTrait GetTrait (string traitId) { return DataTraits.GetTrait (traitId); }
	public static string GetTraitName (string traitId) { return DataTraits.GetTraitName (traitId); }
	public static DataQuest GetQuest (string questId) { return DataQuests.GetQuest (questId); }
	public static string GetQuestDescId (string questId) { return DataQuests.GetQuestDescId (questId); }
	public static bool TutoExist (string tutoId) { return DataTutos.TutoExist (tutoId); }
	public static string GetTutoTitle (string id) { return DataTutos.GetTutoTitle (id); }
	public static string GetTutoDesc (string id) { return DataTutos.GetTutoDesc (id); }
	public static string GetTutoImportant (string id) { return DataTutos.GetTutoImportant (id); }
	
	/// <summary>
	/// Names are localization keys built from a prefix plus the id, e.g. id X resolves
	/// Skill_Name_X.
	/// </summary>
	public static string GetStateName (string id) { return Localization.Get ("State_Name_" + id); }
	public static string GetSkillName (string id) { return Localization.Get ("Skill_Name_" + id); }

}
