/*
 * Builds, once, a fixed table from string ids to ready-made trait objects and hands them out by
 * id. The static constructor fills the dictionary before first use. GetTrait is the only way into
 * it and returns null instead of throwing for empty or unknown ids. GetTraitName never touches the
 * table and only forms a localization key from the id, so it also works for ids that have no trait
 * object. Each object is created a single time, so every caller asking for the same id shares one
 * instance.
 */
using UnityEngine;
using System.Collections.Generic;

// This script defines a lookup dictionary that stores a "trait" object
// associated to a specific name (generally matching a specific data file name).
// Includes traits A-Z.
public static class DataTraits
{
	// SYSTEM ==================================================================
	
	// Variables -----------------------------------------------
	private static readonly Dictionary<string, DataTrait> _traits;
	
	
	// Constructor ---------------------------------------------
	static DataTraits()
	{
		// Each key names a target (a state, a skill category, a single skill, character XP, trait
		// XP or opinions on the character) and a direction, and each value is built with the
		// constructor for that target. The boolean arguments do not share one polarity across
		// constructors. The overnight entries pass true for a "Down" key. The state multiplier
		// entries pass false for "Mult_Up" and true for "Mult_Down". The XP entries pass true for
		// "Xp_Up". When adding an entry, copy the pattern of the matching type. The collection
		// initializer calls Add, so a repeated key throws during type initialization and makes the
		// whole class unusable.
		_traits = new Dictionary<string, DataTrait>()
		{
			{ "Depression_State_Down_Overnight",	new DataTrait_StateNightOffset(true, "Depression") },
			{ "Depression_State_Up_Overnight",		new DataTrait_StateNightOffset(false, "Depression") },
			{ "Fatigue_State_Down_Overnight",		new DataTrait_StateNightOffset(true, "Fatigue") },
			{ "Fatigue_State_Up_Overnight",			new DataTrait_StateNightOffset(false, "Fatigue") },
			{ "Sickness_State_Down_Overnight",		new DataTrait_StateNightOffset(true, "Sickness") },
			{ "Sickness_State_Up_Overnight",		new DataTrait_StateNightOffset(false, "Sickness") },
			{ "Injury_State_Down_Overnight",		new DataTrait_StateNightOffset(true, "Injury") },
			{ "Injury_State_Up_Overnight",			new DataTrait_StateNightOffset(false, "Injury") },
			{ "Hunger_State_Up_Mult_Up",			new DataTrait_StateMult(false, "Hunger", true) },
			{ "Hunger_State_Up_Mult_Down",			new DataTrait_StateMult(true, "Hunger", true) },
			{ "Hunger_State_Down_Mult_Up",			new DataTrait_StateMult(false, "Hunger", false) },
			{ "Hunger_State_Down_Mult_Down",		new DataTrait_StateMult(true, "Hunger", false) },
			{ "Depression_State_Up_Mult_Up",		new DataTrait_StateMult(false, "Depression", true) },
			{ "Depression_State_Up_Mult_Down",		new DataTrait_StateMult(true, "Depression", true) },
			{ "Depression_State_Down_Mult_Up",		new DataTrait_StateMult(false, "Depression", false) },
			{ "Depression_State_Down_Mult_Down",	new DataTrait_StateMult(true, "Depression", false) },
			{ "Fatigue_State_Up_Mult_Up",			new DataTrait_StateMult(false, "Fatigue", true) },
			{ "Fatigue_State_Up_Mult_Down",			new DataTrait_StateMult(true, "Fatigue", true) },
			{ "Fatigue_State_Down_Mult_Up",			new DataTrait_StateMult(false, "Fatigue", false) },
			{ "Fatigue_State_Down_Mult_Down",		new DataTrait_StateMult(true, "Fatigue", false) },
			{ "Sickness_State_Up_Mult_Up",			new DataTrait_StateMult(false, "Sickness", true) },
			{ "Sickness_State_Up_Mult_Down",		new DataTrait_StateMult(true, "Sickness", true) },
			{ "Sickness_State_Down_Mult_Up",		new DataTrait_StateMult(false, "Sickness", false) },
			{ "Sickness_State_Down_Mult_Down",		new DataTrait_StateMult(true, "Sickness", false) },
			{ "Injury_State_Up_Mult_Up",			new DataTrait_StateMult(false, "Injury", true) },
			{ "Injury_State_Up_Mult_Down",			new DataTrait_StateMult(true, "Injury", true) },
			{ "Injury_State_Down_Mult_Up",			new DataTrait_StateMult(false, "Injury", false) },
			{ "Injury_State_Down_Mult_Down",		new DataTrait_StateMult(true, "Injury", false) },
			{ "Physical_Xp_Up",						new DataTrait_SkillCategoryXpMult(true, "Physical") },
			{ "Physical_Xp_Down",					new DataTrait_SkillCategoryXpMult(false, "Physical") },
			{ "Utility_Xp_Up",						new DataTrait_SkillCategoryXpMult(true, "Utility") },
			{ "Utility_Xp_Down",					new DataTrait_SkillCategoryXpMult(false, "Utility") },
			{ "Food_Xp_Up",							new DataTrait_SkillCategoryXpMult(true, "Food") },
			{ "Food_Xp_Down",						new DataTrait_SkillCategoryXpMult(false, "Food") },
			{ "Mental_Xp_Up",						new DataTrait_SkillCategoryXpMult(true, "Mental") },
			{ "Mental_Xp_Down",						new DataTrait_SkillCategoryXpMult(false, "Mental") },
			{ "Combat_Xp_Up",						new DataTrait_SkillCategoryXpMult(true, "Combat") },
			{ "Combat_Xp_Down",						new DataTrait_SkillCategoryXpMult(false, "Combat") },
			{ "Intelligence_Xp_Up",					new DataTrait_SkillXpMult(true, "Intelligence") },
			{ "Intelligence_Xp_Down",				new DataTrait_SkillXpMult(false, "Intelligence") },
			{ "Medecine_Xp_Up",						new DataTrait_SkillXpMult(true, "Medecine") },
			{ "Medecine_Xp_Down",					new DataTrait_SkillXpMult(false, "Medecine") },
			{ "Discussion_Xp_Up",					new DataTrait_SkillXpMult(true, "Discussion") },
			{ "Discussion_Xp_Down",					new DataTrait_SkillXpMult(false, "Discussion") },
			{ "Knowledge_Xp_Up",					new DataTrait_SkillXpMult(true, "Knowledge") },
			{ "Knowledge_Xp_Down",					new DataTrait_SkillXpMult(false, "Knowledge") },
			{ "Constitution_Xp_Up",					new DataTrait_SkillXpMult(true, "Constitution") },
			{ "Constitution_Xp_Down",				new DataTrait_SkillXpMult(false, "Constitution") },
			{ "Stealth_Xp_Up",						new DataTrait_SkillXpMult(true, "Stealth") },
			{ "Stealth_Xp_Down",					new DataTrait_SkillXpMult(false, "Stealth") },
			{ "Strength_Xp_Up",						new DataTrait_SkillXpMult(true, "Strength") },
			{ "Strength_Xp_Down",					new DataTrait_SkillXpMult(false, "Strength") },
			{ "Agility_Xp_Up",						new DataTrait_SkillXpMult(true, "Agility") },
			{ "Agility_Xp_Down",					new DataTrait_SkillXpMult(false, "Agility") },
			{ "Fishing_Xp_Up",						new DataTrait_SkillXpMult(true, "Fishing") },
			{ "Fishing_Xp_Down",					new DataTrait_SkillXpMult(false, "Fishing") },
			{ "Harvesting_Xp_Up",					new DataTrait_SkillXpMult(true, "Harvesting") },
			{ "Harvesting_Xp_Down",					new DataTrait_SkillXpMult(false, "Harvesting") },
			{ "Hunting_Xp_Up",						new DataTrait_SkillXpMult(true, "Hunting") },
			{ "Hunting_Xp_Down",					new DataTrait_SkillXpMult(false, "Hunting") },
			{ "Cooking_Xp_Up",						new DataTrait_SkillXpMult(true, "Cooking") },
			{ "Cooking_Xp_Down",					new DataTrait_SkillXpMult(false, "Cooking") },
			{ "Crafting_Xp_Up",						new DataTrait_SkillXpMult(true, "Crafting") },
			{ "Crafting_Xp_Down",					new DataTrait_SkillXpMult(false, "Crafting") },
			{ "Scavenging_Xp_Up",					new DataTrait_SkillXpMult(true, "Scavenging") },
			{ "Scavenging_Xp_Down",					new DataTrait_SkillXpMult(false, "Scavenging") },
			{ "Exploration_Xp_Up",					new DataTrait_SkillXpMult(true, "Exploration") },
			{ "Exploration_Xp_Down",				new DataTrait_SkillXpMult(false, "Exploration") },
			{ "Fighting_Xp_Up",						new DataTrait_SkillXpMult(true, "Fighting") },
			{ "Fighting_Xp_Down",					new DataTrait_SkillXpMult(false, "Fighting") },
			{ "Character_Xp_Up",					new DataTrait_CharacterXpMult(true) },
			{ "Character_Xp_Down",					new DataTrait_CharacterXpMult(false) },
			{ "Traits_Xp_Up",						new DataTrait_TraitXpMult(true) },
			{ "Traits_Xp_Down",						new DataTrait_TraitXpMult(false) },
			{ "Opinions_On_Me_Up_Mult_Up",			new DataTrait_OpinionOnMeMult(true, true) },
			{ "Opinions_On_Me_Up_Mult_Down",		new DataTrait_OpinionOnMeMult(false, true) },
			{ "Opinions_On_Me_Down_Mult_Up",		new DataTrait_OpinionOnMeMult(true, false) },
			{ "Opinions_On_Me_Down_Mult_Down",		new DataTrait_OpinionOnMeMult(false, false) }
		};
	}
	// =========================================================================
	
	
	// INTERNAL METHODS ========================================================
	
	// Returns a matching trait object according to the provided ID.
	public static DataTrait GetTrait(string traitId)
	{
		// TryGetValue throws on a null key, so null is turned into a null result here; an empty
		// string is not a key and would simply miss.
		if(string.IsNullOrEmpty(traitId))
			return null;
		DataTrait trait;
		// The dictionary uses the default string comparer, so matching is exact and
		// case-sensitive. "Hunger_State_Up_Mult_Up" finds its trait, while
		// "hunger_state_up_mult_up" returns null.
		if(!_traits.TryGetValue(traitId, out trait))
			return null;
		// The stored object itself is returned, not a new one, so any state it holds is shared by
		// every caller of the same id.
		return trait;
	}
	// Returns the name of a trait depending on its ID.
	public static string GetTraitName(string traitId)
	{
		// There is no check against the table. Any id, known or not, becomes a key such as
		// "Trait_Name_Physical_Xp_Up", and what comes back for a missing key depends on
		// Localization.Get.
		return Localization.Get("Trait_Name_"+traitId);
	}
	// =========================================================================
}
