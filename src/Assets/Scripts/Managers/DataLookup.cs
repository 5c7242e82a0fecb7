using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// DataLookup contains function used to retrieve data from an XML file.
/// It contains all tables containing the games rules and values (look for "__" to find the define equivalent of "#define")
/// Each table is in the form of a private readonly data member with a '_' at the beginning and a public Getter without the '_'.
/// Every item is defined by a unique identifier called the ID and its corresponding value.
/// With those two values you can retrieve the corresponding object. If it wasn't loaded at the beginning of the game you wont be able to retrieve it.
/// If needed you can check other type of data that are loaded from XML files in GameManager.
/// </summary>
public static partial class DataLookup
{
	// SEVERITY
	public const int __MAX_SEVERITY = 9; // This value is used when calculating the severity relationship between two people. 
												// The max and min values should be multiplied with this value. Ex : min * severity1 * severity2;
	// Characters Action
	public const float __ACTIONBONUS_SKILLS_FACTOR = 1.33f;
	public const float __ACTIONBONUS_OPINIONS_FACTOR = 0.5f;
	public const float __ACTIONBONUS_NB_ACTORS_FACTOR = 0.3f;
	/// <summary>
	/// Vector2 is a struct, so these pairs cannot be const and are static readonly instead. With 3
	/// characters the clamp scales to -1.5 to 1.5.
	/// </summary>
	public static readonly Vector2 __ACTIONBONUS_CLAMP = new Vector2(-0.5f, 0.5f); // The clamp should be multiplied with nbCharacters. Ex : clamp.Min * nbCharacters; 

	public const int __MAX_SKILL_RANDOM_VARIATION = 5;
	public static readonly Vector2 __CAMPACTIONBONUS_RELATIONSHIP_THRESHOLD_CHANGE_TABLE = new Vector2(0.030f, 0.331f);

	// State Influences
	public const float __NIGHT_STATE_INCREASE_FATIGUE_DUE_TO_SICKNESS_MULTIPLIER = 0.1f;
	public const float __NIGHT_STATE_SICKNESS_CONTAMINATION_CHANCES_MULTIPLIER = 0.1f;
	public const float __STATE_INJURY_INCREASE_DUE_TO_PHYSICAL_SKILL_USE = 1f;
	public static readonly Vector2 __NIGHT_STATE_INCREASE_HUNGER_RANGE = new Vector2(10f, 40f);
	
	// Fire
	public const float __NIGHT_STATE_INCREASE_HUNGER_DUE_TO_NO_FIRE = 10.0f;
	public const float __NIGHT_STATE_INCREASE_FATIGUE_DUE_TO_NO_FIRE = 20.0f;
	public const float __NIGHT_STATE_INCREASE_SICKNESS_DUE_TO_NO_FIRE = 5.0f;
	public const float __NIGHT_STATE_INCREASE_INJURY_DUE_TO_NO_FIRE = 10.0f;
	public const float __NIGHT_STATE_INCREASE_DEPRESSION_DUE_TO_NO_FIRE = 20.0f;

	// NIGHT STATE INFLUENCES OPTIMS
	public static readonly float __NIGHT_STATE_INCREASE_SICKNESS_VALUE_MULTIPLIER = 3.0f;
	public static readonly float __NIGHT_STATE_INCREASE_SICKNESS_VALUE_MULTIPLIER_MIN_RANGE = 1.5f;
	public static readonly Vector2 __NIGHT_STATE_SICKNESS_CONTAMINATION_VALUE_RANGE = new Vector2(5, 20);

	public static readonly Vector2 __NIGHT_STATE_INCREASE_DEPRESSION_PER_STATE_MULTIPLIER_RANGE = new Vector2(0.10f, 0.25f);

	// XP Constants
	public const float __SKILL_XP_STANDARD = 7.0f;
	public const float __SKILL_STATE_MALUS_MODIFIER = 0.33f;
	public const float __SKILL_FATIGUE_MALUS_MODIFIER = 0.2f;
	public const float __CHARACTER_XP_STANDARD = 0.75f;
	public const float __CHARACTER_XP_BASE_THRESHOLD = 2f;

	// Crafting
	public const int __CRAFTING_RESEARCH_START_INDEX = 1;
	public const int __CRAFTING_RADIO_NB_USES_NEEDED_TO_WIN = 3;

	// Fire
	public static readonly Vector2 __CONVERT_FRUITS_INTO_WATER_RANGE = new Vector2(50.0f, 100.0f);
	public static readonly Vector2 __CONVERT_WOOD_INTO_FIRE_INTENSITY_RANGE = new Vector2(20.0f, 40.0f);
	/// <summary>
	/// The overnight decrease tops out at 35, the same value as the critical threshold below.
	/// </summary>
	public static readonly Vector2 __FIRE_INTENSITY_OVERNIGHT_DECREASE_RANGE = new Vector2(30.0f, 35.0f);
	public const float __FIRE_INTENSITY_CRITICAL_THRESHOLD = 35.0f;

	// Traits
	public const int __TRAITS_MAX_AMOUNT = 5;
	public const float __TRAITS_CHANCES_TO_BE_POSITIVE = 0.8f;

	public static readonly Vector2 __TRAITS_OVERNIGHT_INCREASE_RANGE = new Vector2(2.5f, 5.0f);
	/// <summary>
	/// Both components are negative here. x = -10 is still the lower bound, as in the other ranges
	/// where x is smaller than y.
	/// </summary>
	public static readonly Vector2 __TRAITS_OVERNIGHT_DECREASE_RANGE = new Vector2(-10.0f, -7.5f);

	/// <summary>
	/// These pairs are not reciprocal: 1.5 * 0.6 = 0.9.
	/// </summary>
	public const float __TRAITS_STATES_UP_MULT_UP = 1.5f;
	public const float __TRAITS_STATES_UP_MULT_DOWN = 0.6f;
	public const float __TRAITS_STATES_DOWN_MULT_DOWN = 1.5f;
	public const float __TRAITS_STATES_DOWN_MULT_UP = 0.6f;

	/// <summary>
	/// Each positive multiplier is the reciprocal of its negative counterpart: 2.0 * 0.5 = 1.
	/// </summary>
	public const float __TRAITS_SKILLS_XP_POSITIVE_MULTIPLIER = 2.0f;
	public const float __TRAITS_SKILLS_XP_NEGATIVE_MULTIPLIER = 0.5f;

	public const float __TRAITS_TRAITS_XP_POSITIVE_MULTIPLIER = 2.0f;
	public const float __TRAITS_TRAITS_XP_NEGATIVE_MULTIPLIER = 0.5f;

	public const float __TRAITS_CHARACTERS_XP_POSITIVE_MULTIPLIER = 2.0f;
	public const float __TRAITS_CHARACTERS_XP_NEGATIVE_MULTIPLIER = 0.5f;

	public const float __TRAITS_OPINIONS_OF_OTHERS_UP_MULT_UP = 2.0f;
	public const float __TRAITS_OPINIONS_OF_OTHERS_UP_MULT_DOWN = 0.5f;
	public const float __TRAITS_OPINIONS_OF_OTHERS_DOWN_MULT_DOWN = 2.0f;
	public const float __TRAITS_OPINIONS_OF_OTHERS_DOWN_MULT_UP = 0.5f;

	// Tables
	private static readonly DataRoomSeverityEffect[] _roomSeverityInfluence;
	public static readonly Dictionary<string, DataEntityDistribution> _entitiesDistribution;
	private static readonly Dictionary<string, DataItem> _items;
	public static readonly DataCraftableElem[] _craftableItems;
	public static readonly DataDailyItemTransformation[] _DailyTransformedItems;
	private static readonly Dictionary<string, DataUsableItemEffectList> _effectsLists;
	private static readonly List<DataDialogue> _dialogues;
	public static readonly Dictionary<string, DataMonster> _monstersData;
}
