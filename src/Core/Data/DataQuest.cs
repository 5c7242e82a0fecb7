/*
 * Static table of quests keyed by id. Each quest names the flag that validates it and whether it
 * belongs to the tutorial; the TUTO_ entries and Q001 are flagged as tutorial and the later Q
 * entries aren't. Lookups return null or a placeholder key for unknown ids. GetLastTutoQuestIndex
 * finds where the tutorial run ends by walking the table's values.
 */
using System.Collections.Generic;
using UnityEngine;

public static class DataQuests
{
	// STATICS //
	private static readonly Dictionary<string, DataQuest> _quests = new Dictionary<string, DataQuest>
	{
		{"TUTO_PLANE", new DataQuest("TUTO_PLANE_Valid", true)},
		{"TUTO_LIBRARY", new DataQuest("TUTO_LIBRARY_Valid", true)},
		{"TUTO_EXPLORATION", new DataQuest("TUTO_EXPLORATION_Valid", true)},
		{"TUTO_NEXT", new DataQuest("TUTO_NEXT_Valid", true)},
		
		{"TUTO_CRAFT", new DataQuest("TUTO_CRAFT_Valid", true)},
		{"TUTO_WORKSHOP", new DataQuest("TUTO_WORKSHOP_Valid", true)},
		{"TUTO_NEW_CRAFT", new DataQuest("TUTO_NEW_CRAFT_Valid", true)},
		
		{"TUTO_WATER", new DataQuest("TUTO_WATER_Valid", true)},
		{"TUTO_FIRECAMP", new DataQuest("TUTO_FIRECAMP_Valid", true)},
		{"TUTO_ITEMS", new DataQuest("TUTO_ITEMS_Valid", true)},
		
		{"TUTO_MAP", new DataQuest("TUTO_MAP_Valid", true)},
		
		{"TUTO_NIGHT", new DataQuest("TUTO_NIGHT_Valid", true)},
		
		{"TUTO_FOOD", new DataQuest("TUTO_FOOD_Valid", true)},
		{"TUTO_FIRE_INTENSITY", new DataQuest("TUTO_FIRE_INTENSITY_Valid", true)},

		{"Q001", new DataQuest("Q001_Valid", true)},
		{"Q001_b", new DataQuest("Q001_b_Valid")},
		{"Q002", new DataQuest("Q002_Valid")},
		{"Q003", new DataQuest("Q003_Valid")},
		{"Q004", new DataQuest("Q004_Valid")},
		{"Q005", new DataQuest("Q005_Valid")},
		{"Q006", new DataQuest("Q006_Valid")},
		{"Q007", new DataQuest("Q007_Valid")},
		{"Q008", new DataQuest("Q008_Valid")},
		{"Q009", new DataQuest("Q009_Valid")},
		{"Q010", new DataQuest("Q010_Valid")},
		{"Q011", new DataQuest("Q011_Valid")},
		{"Q012", new DataQuest("Q012_Valid")},
		{"Q013", new DataQuest("Q013_Valid")},
		{"Q014", new DataQuest("Q014_Valid")},
		{"Q015", new DataQuest("Q015_Valid")},
		{"Q016", new DataQuest("Q016_Valid")},
		{"Q017", new DataQuest("Q017_Valid")},
		{"Q018", new DataQuest("Q018_Valid")},
		{"Q019", new DataQuest("Q019_Valid")},
		{"Q020", new DataQuest("Q020_Valid")},
		{"Q021", new DataQuest("Q021_Valid")},
		{"Q022", new DataQuest("Q022_Valid")},
		{"Q023", new DataQuest("Q023_Valid")},
		{"Q024", new DataQuest("Q024_Valid")},
		{"Q025", new DataQuest("Q025_Valid")},
		{"Q026", new DataQuest("Q026_Valid")},
		{"Q027", new DataQuest("Q027_Valid")},
		{"Q028", new DataQuest("Q028_Valid")},
		{"Q029", new DataQuest("Q029_Valid")},
		{"Q030", new DataQuest("Q030_Valid")},
		{"Q031", new DataQuest("Q031_Valid")},
		{"Q032", new DataQuest("Q032_Valid")},
		{"Q033", new DataQuest("Q033_Valid")},
		{"Q034", new DataQuest("Q034_Valid")},
		{"Q035", new DataQuest("Q035_Valid")},
		{"Q036", new DataQuest("Q036_Valid")},
		{"Q037", new DataQuest("Q037_Valid")},
		{"Q038", new DataQuest("Q038_Valid")},
		{"Q039", new DataQuest("Q039_Valid")},
		{"Q040", new DataQuest("Q040_Valid")},
		{"Q041", new DataQuest("Q041_Valid")},
		{"Q042", new DataQuest("Q042_Valid")},
		{"Q043", new DataQuest("Q043_Valid")},
		{"Q044", new DataQuest("Q044_Valid")},
		{"Q045", new DataQuest("Q045_Valid")},
		{"Q046", new DataQuest("Q046_Valid")},
		{"Q047", new DataQuest("Q047_Valid")},
		{"Q048", new DataQuest("Q048_Valid")},
		{"Q049", new DataQuest("Q049_Valid")}
	};

	// METHODS //
	public static DataQuest GetQuest (string questId)
	{
		// Null or empty ids are rejected up front, since a Dictionary lookup throws on a null key.
		if (string.IsNullOrEmpty(questId))
			return null;
		
		DataQuest quest;
		if (!_quests.TryGetValue (questId, out quest))
			return null;
		return quest;
	}

	public static string GetQuestDescId (string questId)
	{
		// Unknown ids give a fixed not-found key rather than null, so callers always get a string
		// to localize.
		if (string.IsNullOrEmpty(questId) || !_quests.ContainsKey(questId))
			return "404_QUEST_NOT_FOUND";
		
		// Known ids map to Quest_ plus the id, e.g. Q005 gives Quest_Q005.
		return "Quest_" + questId;
	}

	/// <summary>
	/// Counts the entries enumerated before the first non-tutorial quest and returns that count
	/// minus one, at least 0. Enumerated in the listed order, the 14 TUTO_ entries plus Q001 give
	/// 15, so it returns 14.
	/// </summary>
	public static int GetLastTutoQuestIndex ()
	{
		var index = 0;

		foreach (var quest in _quests.Values)
		{
			// A null entry does not stop the walk and is counted like a tutorial quest.
			if (quest != null && !quest._IsTuto)
				break;

			++index;
		}

		// An empty table or a non-tutorial first entry both give 0; if every entry is tutorial,
		// the result is the last position.
		return Mathf.Max(index - 1, 0);
	}
}

/// <summary>
/// Immutable quest data, the validation flag id and a tutorial marker, which defaults to
/// non-tutorial.
/// </summary>
public class DataQuest
{
	public readonly string _ValidationFlagId;
	public readonly bool _IsTuto;
	
	public DataQuest (string validationFlagId, bool isTuto = false)
	{
		_ValidationFlagId = validationFlagId;
		_IsTuto = isTuto;
	}
}
