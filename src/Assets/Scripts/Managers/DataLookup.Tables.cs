using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The content of DataLookup's tables (see DataLookup.cs).
/// Items are named "Item_Name_{id}" and drawn with the sprite {id}; an item's effects list (used or eaten) has its id.
/// Camp entities' actions use the effects lists "CAMP_*"; the gathering tools' modes are the flags and lists "CAMP_Gather_*",
/// chosen by the lists "CAMP_Focus_*"; a dialogue's results list has the dialogue's id; an event's results list is "{eventId}_EFFECTS".
/// </summary>
public static partial class DataLookup
{
	/// <summary>
	/// Runs once, before DataLookup is first used. The tables refer to each other by id, and ids
	/// must match exactly, spaces included, as in "Coffee Cup". Each distribution array holds one
	/// amount per severity from 1 to 9, so it needs 9 entries. With these values Boulder appears
	/// only at severities 1 and 2, and WildBoar appears from severity 2 on.
	/// </summary>
	static DataLookup()
	{
		// Exploration needed by severity [1, 9]
		_roomSeverityInfluence = new DataRoomSeverityEffect[__MAX_SEVERITY];
		for (int i = 0; i < __MAX_SEVERITY; i++)
		{
			// Exploration needed grows by 10 per severity. Index i is severity i + 1, so severity
			// 1 gives (20, 30) and severity 9 gives (100, 110).
			_roomSeverityInfluence[i] = new DataRoomSeverityEffect(20f + 10f * i, 30f + 10f * i);
		}

		// Room entities ("Prefabs/RoomEntities/{id}"), amount per severity
		_entitiesDistribution = new Dictionary<string, DataEntityDistribution>()
		{
			{ "WoodPile",	new DataEntityDistribution(new List<E_RoomType> { E_RoomType.Jungle }, new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1 }) },
			{ "FruitBush",	new DataEntityDistribution(new List<E_RoomType> { E_RoomType.Jungle }, new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1 }) },
			{ "Boulder",	new DataEntityDistribution(new List<E_RoomType> { E_RoomType.Jungle }, new int[] { 1, 1, 0, 0, 0, 0, 0, 0, 0 }) },
			{ "WildBoar",	new DataEntityDistribution(new List<E_RoomType> { E_RoomType.Jungle }, new int[] { 0, 1, 1, 1, 1, 1, 1, 1, 1 }) }
		};

		// Every item named by the other tables has to be listed here. That covers crafting
		// ingredients and results, gathered and cooked items, and RottenFood, which food turns
		// into overnight. Only usable and food items have an effects list, so the materials and
		// the Spear have none. The craftable list below is ordered by research, and FireCamp,
		// first in it, is known from the start.
		_items = new Dictionary<string, DataItem>()
		{
			{ "Wood",				new DataItem("Wood", E_ItemType.Material, "Wood") },
			{ "Stone",				new DataItem("Stone", E_ItemType.Material, "Stone") },
			{ "Rope",				new DataItem("Rope", E_ItemType.Material, "Rope") },
			{ "MedicinalPlants",	new DataItem("MedicinalPlants", E_ItemType.Usable, "MedicinalPlants") },
			{ "Coffee Cup",			new DataItem("Coffee Cup", E_ItemType.Usable, "Coffee Cup") },
			{ "Spear",				new DataItem("Spear", E_ItemType.Weapon, "Spear") },
			{ "Fruit",				new DataItem("Fruit", E_ItemType.Food, "Fruit") },
			{ "Fish",				new DataItem("Fish", E_ItemType.Food, "Fish") },
			{ "Meat",				new DataItem("Meat", E_ItemType.Food, "Meat") },
			{ "DriedMeat",			new DataItem("DriedMeat", E_ItemType.Food, "DriedMeat") },
			{ "Stew",				new DataItem("Stew", E_ItemType.Food, "Stew") },
			{ "RottenFood",			new DataItem("RottenFood", E_ItemType.Food, "RottenFood") }
		};

		// In research order: the first one is known from the start (__CRAFTING_RESEARCH_START_INDEX)
		_craftableItems = new DataCraftableElem[]
		{
			new DataCraftableElem("FireCamp", "FireCamp", 10, 20, E_CraftTargetType.Flag, "FireCamp", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 3) }),
			new DataCraftableElem("SleepingArea", "SleepingArea", 20, 20, E_CraftTargetType.Flag, "SleepingArea", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 3), new DataInventoryEntry("Rope", 1) }),
			new DataCraftableElem("Spear", "Spear", 20, 20, E_CraftTargetType.Item, "Spear", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 1), new DataInventoryEntry("Stone", 1) }),
			new DataCraftableElem("GatheringTools", "GatheringTools", 25, 25, E_CraftTargetType.Flag, "GatheringTools", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 2), new DataInventoryEntry("Stone", 2), new DataInventoryEntry("Rope", 1) }),
			new DataCraftableElem("FruitBasket", "FruitBasket", 25, 25, E_CraftTargetType.Flag, "FruitBasket", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 1), new DataInventoryEntry("Rope", 2) }),
			new DataCraftableElem("FishingRod", "FishingRod", 30, 25, E_CraftTargetType.Flag, "FishingRod", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 2), new DataInventoryEntry("Rope", 2) }),
			new DataCraftableElem("CookingPot", "CookingPot", 30, 30, E_CraftTargetType.Flag, "CookingPot", new DataInventoryEntry[] { new DataInventoryEntry("Stone", 4), new DataInventoryEntry("Wood", 1) }),
			new DataCraftableElem("HuntingBow", "HuntingBow", 35, 30, E_CraftTargetType.Flag, "HuntingBow", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 3), new DataInventoryEntry("Rope", 2) }),
			new DataCraftableElem("MeatDryer", "MeatDryer", 35, 35, E_CraftTargetType.Flag, "MeatDryer", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 4), new DataInventoryEntry("Rope", 2), new DataInventoryEntry("Stone", 1) }),
			new DataCraftableElem("Infirmary", "Infirmary", 40, 35, E_CraftTargetType.Flag, "Infirmary", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 4), new DataInventoryEntry("MedicinalPlants", 2) }),
			new DataCraftableElem("Radio", "Radio", 40, 40, E_CraftTargetType.Flag, "Radio", new DataInventoryEntry[] { new DataInventoryEntry("Stone", 3), new DataInventoryEntry("Rope", 3), new DataInventoryEntry("Wood", 3) })
		};

		// Overnight, a share of these items turns into the other one
		_DailyTransformedItems = new DataDailyItemTransformation[]
		{
			new DataDailyItemTransformation("Fruit", "RottenFood", new Vector2(0.2f, 0.4f)),
			new DataDailyItemTransformation("Fish", "RottenFood", new Vector2(0.3f, 0.5f)),
			new DataDailyItemTransformation("Meat", "RottenFood", new Vector2(0.3f, 0.5f)),
			new DataDailyItemTransformation("Stew", "RottenFood", new Vector2(0.1f, 0.3f))
		};

		// Negative amounts lower a state and positive ones raise it, as RottenFood does for
		// Sickness. CAMP_FireCamp always lowers Depression and runs CAMP_FireCamp_Lit only while
		// the FireCamp flag is true. CAMP_GatheringTools works the same way: each mode's flag id
		// is also the key of that mode's list, so flag constants and list keys must stay equal.
		// GATHER_NOTHING matches no entry there. Event results are keyed "{eventId}_EFFECTS", and
		// the Night_Island key is the enum's name, so renaming either breaks its lookup.
		// RE_WildBoar_Hunt gives meat and removes the boar from the current room.
		_effectsLists = new Dictionary<string, DataUsableItemEffectList>()
		{
			// Usable and food items
			{ "Coffee Cup",			new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_AddToState("Fatigue", new Vector2(-40f, -20f)) }) },
			{ "MedicinalPlants",	new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_AddToState("Sickness", new Vector2(-30f, -10f)) }) },
			{ "Fruit",				new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_AddToState("Hunger", new Vector2(-30f, -20f)) }) },
			{ "Fish",				new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_AddToState("Hunger", new Vector2(-40f, -20f)) }) },
			{ "Meat",				new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_AddToState("Hunger", new Vector2(-40f, -30f)) }) },
			{ "DriedMeat",			new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_AddToState("Hunger", new Vector2(-40f, -30f)) }) },
			{ "Stew",				new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_AddToState("Hunger", new Vector2(-60f, -40f)), new DataUIE_AddToState("Depression", new Vector2(-20f, -10f)) }) },
			{ "RottenFood",			new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_AddToState("Hunger", new Vector2(-20f, -10f)), new DataUIE_AddToState("Sickness", new Vector2(10f, 30f)) }) },

			// Camp entities' actions
			{ "CAMP_FireCamp",		new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_AddToState("Depression", new Vector2(-20f, -10f), "Discussion", null),
				new DataUIE_ExecuteListsOnFlagsValues(new DataUIE_ExecuteListsOnFlagsValues.FlaggedDataUIEList[] { new DataUIE_ExecuteListsOnFlagsValues.FlaggedDataUIEList("FireCamp", true, "CAMP_FireCamp_Lit") }) }) },
			// Talking around the lit fire, one of them discovers a bit more of his traits
			{ "CAMP_FireCamp_Lit",	new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_AddToTraitXp(new Vector2(20f, 40f)) }) },
			{ "CAMP_SleepingArea",	new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_AddToState("Fatigue", new Vector2(-40f, -20f), "Constitution", null) }) },
			{ "CAMP_Plane",			new DataUIEList_And(new List<DataUsableItemEffect> {
				new DataUIE_GiveItem("Wood", new Vector2(2f, 4f), "Scavenging", null),
				new DataUIE_GiveItem("Stone", new Vector2(2f, 4f)),
				new DataUIE_GiveItem("Rope", new Vector2(2f, 4f)),
				new DataUIE_GiveItem("Fruit", new Vector2(2f, 4f)),
				new DataUIE_GiveItem("Coffee Cup", new Vector2(2f, 4f))
			}) },
			{ "CAMP_Library",		new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_AddToResearch(new Vector2(20f, 30f), "Knowledge", null) }) },
			{ "CAMP_Workshop",		new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_AddToCrafting(new Vector2(20f, 30f), "Crafting", null) }) },
			{ "CAMP_Radio",			new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_AddToRadio() }) },
			{ "CAMP_Jungle",		new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_AddToExploration(new Vector2(20f, 30f), "Exploration", null) }) },
			{ "CAMP_FruitBasket",	new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_GiveItem("Fruit", new Vector2(2f, 6f), "Harvesting", null) }) },
			{ "CAMP_FishingRod",	new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_GiveItem("Fish", new Vector2(2f, 6f), "Fishing", null) }) },
			{ "CAMP_HuntingBow",	new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_GiveItem("Meat", new Vector2(2f, 4f), "Hunting", null) }) },
			{ "CAMP_CookingPot",	new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_TransformItems(new List<string> { "Fish", "Meat" }, "Stew", new Vector2(2f, 6f), "Cooking", null) }) },
			{ "CAMP_MeatDryer",		new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_TransformItems(new List<string> { "Meat" }, "DriedMeat", new Vector2(2f, 6f), "Cooking", null) }) },
			{ "CAMP_Infirmary_Injury",		new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_Heal("Injury", "MedicinalPlants", new Vector2(-40f, -20f), "Medecine", null) }) },
			{ "CAMP_Infirmary_Sickness",	new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_Heal("Sickness", "MedicinalPlants", new Vector2(-40f, -20f), "Medecine", null) }) },

			// Gathering tools: the mode's flag picks the list
			{ "CAMP_GatheringTools",	new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_ExecuteListsOnFlagsValues(new DataUIE_ExecuteListsOnFlagsValues.FlaggedDataUIEList[] {
				new DataUIE_ExecuteListsOnFlagsValues.FlaggedDataUIEList(Constants.__GAMEFLAG__GATHER_WOOD, true, Constants.__GAMEFLAG__GATHER_WOOD),
				new DataUIE_ExecuteListsOnFlagsValues.FlaggedDataUIEList(Constants.__GAMEFLAG__GATHER_STONE, true, Constants.__GAMEFLAG__GATHER_STONE),
				new DataUIE_ExecuteListsOnFlagsValues.FlaggedDataUIEList(Constants.__GAMEFLAG__GATHER_ROPE, true, Constants.__GAMEFLAG__GATHER_ROPE),
				new DataUIE_ExecuteListsOnFlagsValues.FlaggedDataUIEList(Constants.__GAMEFLAG__GATHER_MEDICINALPLANTS, true, Constants.__GAMEFLAG__GATHER_MEDICINALPLANTS),
				new DataUIE_ExecuteListsOnFlagsValues.FlaggedDataUIEList(Constants.__GAMEFLAG__GATHER_ALL, true, Constants.__GAMEFLAG__GATHER_ALL)
			}) }) },
			{ Constants.__GAMEFLAG__GATHER_WOOD,				new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_GiveItem("Wood", new Vector2(2f, 6f), "Scavenging", null) }) },
			{ Constants.__GAMEFLAG__GATHER_STONE,				new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_GiveItem("Stone", new Vector2(2f, 6f), "Scavenging", null) }) },
			{ Constants.__GAMEFLAG__GATHER_ROPE,				new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_GiveItem("Rope", new Vector2(2f, 6f), "Scavenging", null) }) },
			{ Constants.__GAMEFLAG__GATHER_MEDICINALPLANTS,	new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_GiveItem("MedicinalPlants", new Vector2(2f, 6f), "Harvesting", null) }) },
			{ Constants.__GAMEFLAG__GATHER_ALL,				new DataUIEList_And(new List<DataUsableItemEffect> {
				new DataUIE_GiveItem("Wood", new Vector2(2f, 2f), "Scavenging", null),
				new DataUIE_GiveItem("Stone", new Vector2(2f, 2f)),
				new DataUIE_GiveItem("Rope", new Vector2(2f, 2f)),
				new DataUIE_GiveItem("MedicinalPlants", new Vector2(2f, 2f))
			}) },
			// The gathering tools' actions choosing the mode
			{ "CAMP_Focus_Wood",				GatherFocus(Constants.__GAMEFLAG__GATHER_WOOD) },
			{ "CAMP_Focus_Stone",				GatherFocus(Constants.__GAMEFLAG__GATHER_STONE) },
			{ "CAMP_Focus_Rope",				GatherFocus(Constants.__GAMEFLAG__GATHER_ROPE) },
			{ "CAMP_Focus_MedicinalPlants",	GatherFocus(Constants.__GAMEFLAG__GATHER_MEDICINALPLANTS) },
			{ "CAMP_Focus_All",				GatherFocus(Constants.__GAMEFLAG__GATHER_ALL) },

			// Room entities' actions and events' results
			{ "RE_WildBoar_Hunt",	new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_GiveItem("Meat", new Vector2(2f, 6f), "Hunting", null), new DataUIE_KillEntityInCurrentRoom("WildBoar") }) },
			{ "CA027_Talk3_OK_1_EFFECTS",	new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_GiveItem("Stone", new Vector2(2f, 4f)), new DataUIE_GiveItem("MedicinalPlants", new Vector2(2f, 4f)) }) },
			{ "CA027_Talk3_FAIL_1_EFFECTS",	new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_AddToState("Injury", new Vector2(10f, 20f)) }) },

			// Dialogues' results (played without actors)
			{ DialoguerDialogues.Night_Island.ToString(),	new DataUIEList_And(new List<DataUsableItemEffect> { new DataUIE_AddToState("Depression", new Vector2(-20f, -10f), null, null, false, false, "All"), new DataUIE_GiveItem("Fruit", new Vector2(1f, 3f)) }) }
		};

		// Dialogue ids come from DialoguerDialogues. A dialogue's results list is the effects list
		// keyed by the same name, as for Night_Island above.
		_dialogues = new List<DataDialogue>()
		{
			new DataDialogue(DialoguerDialogues.Intro_Crash, false),
			new DataDialogue(DialoguerDialogues.Night_Fire, false, "Winters", "Bob", "Julia"),
			new DataDialogue(DialoguerDialogues.Night_Island, false, "Jacob", "Alejandro")
		};

		// Monsters of the rooms' monsters distribution tables ("Prefabs/Monsters/{prefab}")
		_monstersData = new Dictionary<string, DataMonster>()
		{
			{ "Boar",		new DataMonster("Boar", new Vector2(5f, 15f)) },
			{ "Panther",	new DataMonster("Panther", new Vector2(10f, 25f)) }
		};
	}

	// Raises the gathering tools' mode flag, lowers the other ones
	private static DataUsableItemEffectList GatherFocus (string modeFlagId)
	{
		// Each mode flag gets exactly one SetFlag, true only for the chosen mode, so the modes
		// stay mutually exclusive whatever the order. GatherFocus on GATHER_WOOD raises WOOD and
		// lowers NOTHING, STONE, ROPE, MEDICINALPLANTS and ALL. Ids are compared by string value,
		// and an id not in this array lowers every flag.
		string[] modesFlagsIds = { Constants.__GAMEFLAG__GATHER_NOTHING, Constants.__GAMEFLAG__GATHER_WOOD, Constants.__GAMEFLAG__GATHER_STONE, Constants.__GAMEFLAG__GATHER_ROPE, Constants.__GAMEFLAG__GATHER_MEDICINALPLANTS, Constants.__GAMEFLAG__GATHER_ALL };
		List<DataUsableItemEffect> effects = new List<DataUsableItemEffect>();
		for (int i = 0; i < modesFlagsIds.Length; i++)
		{
			effects.Add(new DataUIE_SetFlag(modesFlagsIds[i], modesFlagsIds[i] == modeFlagId));
		}
		return new DataUIEList_And(effects);
	}
}
