/*
 * Sends Unity Analytics custom events for the game's milestones: a new game, a loaded checkpoint,
 * the end of the tutorial, game over, a character's death and important events. Each method sends
 * one named event at once, with an empty dictionary when it has no values and otherwise with its
 * arguments stored under fixed keys. Events are sent under those name and key strings, so changing
 * one sends a differently named event or value. The class keeps no state between calls, so callers
 * may send events in any order through the singleton.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

/// <summary>
/// Sends the game's custom events to Unity Analytics.
/// </summary>
public class UnityAnalyticsIntegration : TPSingleton<UnityAnalyticsIntegration>
{
	[System.Serializable]
	public class UnityAnalyticsIntegrationDebug
	{
	}
	public UnityAnalyticsIntegrationDebug CustomDebug;
	

	public void SendNewGameEvent()
	{
		Analytics.CustomEvent("NewGame", new Dictionary<string, object>());
	}
	
	public void SendCheckpointLoadedEvent()
	{
		Analytics.CustomEvent("CheckpointLoaded", new Dictionary<string, object>());
	}
	
	public void SendTutorialCompletedEvent()
	{
		Analytics.CustomEvent("TutorialCompleted", new Dictionary<string, object>());
	}
	
	/// <summary>
	/// All seven values are ints stored under keys of their own names, so a call site that swaps
	/// two arguments still compiles but sends each value under the wrong key.
	/// </summary>
	public void SendGameOverEvent(int day, int waterSupplies, int fruits, int fireIntensity, int wood, int survivors, int questIndex)
	{
		Analytics.CustomEvent("GameOver", new Dictionary<string, object>
		{
			{ "Day", day }, { "WaterSupplies", waterSupplies }, { "Fruits", fruits }, { "FireIntensity", fireIntensity },
			{ "Wood", wood }, { "Survivors", survivors }, { "QuestIndex", questIndex }
		});
	}
	
	public void SendCharacterDeadEvent(string character, int day, int hunger, int fatigue, int sickness, int injury, int depression)
	{
		Analytics.CustomEvent("CharacterDead", new Dictionary<string, object>
		{
			{ "Character", character }, { "Day", day }, { "Hunger", hunger }, { "Fatigue", fatigue },
			{ "Sickness", sickness }, { "Injury", injury }, { "Depression", depression }
		});
	}
	
	/// <summary>
	/// The last five arguments go under keys prefixed Average, unlike the same-named values of the
	/// CharacterDead event.
	/// </summary>
	public void SendImportantEventOccuredEvent(string importantEvent, int day, int survivors, int campElementsUnlocked,
	                                           int hunger, int fatigue, int sickness, int injury, int depression)
	{
		Analytics.CustomEvent("ImportantEventOccured", new Dictionary<string, object>
		{
			{ "Event", importantEvent }, { "Day", day }, { "Survivors", survivors }, { "CampElementsUnlocked", campElementsUnlocked },
			{ "AverageHunger", hunger }, { "AverageFatigue", fatigue }, { "AverageSickness", sickness },
			{ "AverageInjury", injury }, { "AverageDepression", depression }
		});
	}
}
