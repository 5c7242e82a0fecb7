/*
 * Holds the fixed values the rest of the game reads: lookup strings for stats, achievements, game
 * flags, localisation entries, save tags and player preferences, plus resource folder paths, layer
 * names and a few shared delegate types. Nearly every member is a compile-time const string. The
 * language table and the layer ids are static readonly fields, set once when the class is first
 * touched. Many localisation strings are fragments, prefixes or suffixes, that only form a
 * complete key when joined with other text. The class has no methods, so no call order applies,
 * but the layer ids depend on the named layers existing in the project settings.
 */
using UnityEngine;

/// <summary>
/// Being static, the class cannot be instantiated; every member is reached as Constants.Name.
/// </summary>
public static class Constants
{
	public const string	__GAME_VERSION							= "v1.02";

	/// <summary>
	/// Shared callback signature with no arguments and no return value, declared here so separate
	/// classes can agree on one delegate type.
	/// </summary>
	public delegate void BasicDelegate();
	/// <summary>
	/// Callback that receives a single character as its target.
	/// </summary>
	public delegate void CharacterTargetDelegate(CharacterEntity target);
	/// <summary>
	/// The list type is fully qualified because only UnityEngine is imported. The handler receives
	/// the caller's list reference, so both see the same list.
	/// </summary>
	public delegate void CharacterTargetsDelegate(System.Collections.Generic.List<CharacterEntity> targets);

	//STATS
	public const string __STAT_MAX_DAYS_SURVIVED		= "MaxNbDaysSurvived";
	/// <summary>
	/// The five death counters line up by name with the five character state ids further down, but
	/// none is built from another, so a new state needs its own counter key added here.
	/// </summary>
	public const string __STAT_TOTAL_DEATHS				= "TotalDeaths";
	public const string __STAT_HUNGER_DEATHS			= "HungerDeaths";
	public const string __STAT_FATIGUE_DEATHS			= "FatigueDeaths";
	public const string __STAT_SICKNESS_DEATHS			= "SicknessDeaths";
	public const string __STAT_INJURY_DEATHS			= "InjuryDeaths";
	public const string __STAT_DEPRESSION_DEATHS		= "DepressionDeaths";
	public const string __STAT_MAP_EXPLORED				= "MapExplored";

	// ACHIEVEMENTS
	//- CAMP
	public const string __ACH_NIGHT_WITHOUT_FIRE		= "NightWithoutFire";
	//- SURVIVOR
	public const string __ACH_DEATH_HUNGER				= "DeathHunger";
	public const string __ACH_DEATH_FATIGUE				= "DeathFatigue";
	public const string __ACH_DEATH_SICKNESS			= "DeathSickness";
	public const string __ACH_DEATH_INJURY				= "DeathInjury";
	public const string __ACH_DEATH_DEPRESSION			= "DeathDepression";
	//GAME COMPLETED
	public const string __ACH_GAME_COMPLETED            = "GameCompleted";
	public const string __ACH_GAME_COMPLETED_ALONE      = "GameCompletedAlone";
	public const string __ACH_GAME_COMPLETED_EVERYBODY  = "GameCompletedEverybody";
	//- OTHERS
	public const string __ACH_CHAR_SKILL_MAXED			= "SkillMaxed";
	public const string __ACH_CHAR_ALL_TRAITS_DISCOVERED	= "CharacterAllTraitsDiscovered";
	public const string __ACH_RELATIONSHIP_MAX			= "RelationshipMax";
	public const string __ACH_RELATIONSHIP_MIN			= "RelationshipMin";
	public const string __ACH_CRAFTING_RESEARCH_COMPLETE	= "ResearchComplete";
	/// <summary>
	/// These crafting achievement keys are separate texts from the matching game flags below (for
	/// instance "CraftFire" here against "FireCamp"), so neither set can be derived from the other.
	/// </summary>
	public const string __ACH_CRAFTING_FIRE				= "CraftFire";
	public const string __ACH_CRAFTING_FISHING			= "CraftFishingRod";
	public const string __ACH_CRAFTING_BOW				= "CraftHuntingBow";
	public const string __ACH_CRAFTING_GATHERING		= "CraftGatheringTools";
	public const string __ACH_CRAFTING_BASKET			= "CraftFruitBasket";
	public const string __ACH_CRAFTING_SLEEPING			= "CraftSleepingArea";
	public const string __ACH_CRAFTING_POT				= "CraftCookingPot";
	public const string __ACH_CRAFTING_DRYER			= "CraftMeatDryer";
	public const string __ACH_CRAFTING_INFRIMARY		= "CraftInfirmary";
	//- FLAGS
	public const string __ACH_FLAG_ALEJANDRO_WINTERS_ROMANCE		= "AlejandroWintersRomance";
	/// <summary>
	/// Story flags are stored as plain strings; any string comparison sees the value text, not the
	/// field name.
	/// </summary>
	public const string __ACH_FLAG_ALEJANDRO_JULIA_ROMANCE			= "AlejandroJuliaRomance";
	public const string __ACH_FLAG_JULIA_KILLED_JACOB				= "JuliaKilledJacob";
	public const string __ACH_FLAG_JULIA_KILLED_BOB					= "JuliaKilledBob";
	public const string __ACH_FLAG_PEED_ON_CAIRN					= "PeedOnCairn";
	
	// OTHERS
	public const string __TAG_SPRITE_DONT_FADE			= "DontFade";
	/// <summary>
	/// Sprite names are exact strings, so a lookup only succeeds if the asset carries the same
	/// spelling and case.
	/// </summary>
	public const string __SPRITENAME_UNKNOWN			= "unknown";
	public const string __SPRITENAME_PLACEHOLDER		= "placeholder";
	public const string __SPRITENAME_DEFAULT_CACTION_ICON = "actionWheel_icon1";

	// GAME FLAGS
	public const string __GAMEFLAG__RESEARCH_COMPLETE		= "CAMP_ResearchComplete";
	/// <summary>
	/// Crafted-item flags carry no "CAMP_" prefix in their text, while the research flag above and
	/// the gather flags below do. __GAMEFLAG_HARVESTINGTOOLS holds "FruitBasket", and that value is
	/// what comparisons match.
	/// </summary>
	public const string __GAMEFLAG__FIRECAMP				= "FireCamp";
	public const string __GAMEFLAG_SLEEPINGAREA				= "SleepingArea";
	public const string __GAMEFLAG_GATHERINGTOOLS			= "GatheringTools";
	public const string __GAMEFLAG_HARVESTINGTOOLS			= "FruitBasket";
	public const string __GAMEFLAG_FISHINGROD				= "FishingRod";
	public const string __GAMEFLAG_COOKINGPOT				= "CookingPot";
	public const string __GAMEFLAG_HUNTINGBOW				= "HuntingBow";
	public const string __GAMEFLAG_MEATDRYER				= "MeatDryer";
	public const string __GAMEFLAG_INFIRMARY				= "Infirmary";
	
	/// <summary>
	/// The six gather flags include a "Nothing" and an "All" value alongside the four single
	/// resources, each a distinct string.
	/// </summary>
	public const string __GAMEFLAG__GATHER_NOTHING			= "CAMP_Gather_Nothing";
	public const string __GAMEFLAG__GATHER_WOOD				= "CAMP_Gather_Wood";
	public const string __GAMEFLAG__GATHER_STONE			= "CAMP_Gather_Stone";
	public const string __GAMEFLAG__GATHER_ROPE				= "CAMP_Gather_Rope";
	public const string __GAMEFLAG__GATHER_MEDICINALPLANTS	= "CAMP_Gather_MedicinalPlants";
	public const string __GAMEFLAG__GATHER_ALL				= "CAMP_Gather_All";

	// COLORS
	public const string __STRING_BBCODE_RED					= "[FF0000]";
	/// <summary>
	/// Each colour tag is six hex digits in square brackets, and "[-]" is a separate closing tag.
	/// For example, "[00FF00]" + "+5" + "[-]" gives "[00FF00]+5[-]", with the colour ending at the
	/// reset.
	/// </summary>
	public const string __STRING_BBCODE_PINKISH_RED			= "[9E393A]";
	public const string __STRING_BBCODE_GREEN				= "[00FF00]";
	public const string __STRING_BBCODE_DARK_GREEN			= "[119000]";
	public const string __STRING_BBCODE_BLACK				= "[000000]";
	public const string __STRING_BBCODE_WHITE				= "[FFFFFF]";
	public const string __STRING_BBCODE_WHITEISH_PINK		= "[FF8E8E]";
	public const string __STRING_BBCODE_RESET_COLOR			= "[-]";

	// OTHERS
	public const string __STRING_UNKNOWN_OBJECT				= "???";

	// GENERIC LOCALISATION FIELDS
	// MENU: MAIN-BUTTONS - CONFIRM MENU
	public const string __LOC_MENU_CONFIRM_NEW_GAME_TITLE					= "NewGame_caps";
	/// <summary>
	/// Each confirm dialog takes a title key and a description key as a pair; the title keys end in
	/// "_caps" as part of their text.
	/// </summary>
	public const string __LOC_MENU_CONFIRM_NEW_GAME_DESC					= "WarningDeleteProfile";
	public const string __LOC_MENU_CONFIRM_LOAD_CHECKPOINT_TITLE			= "LoadCheckpoint_caps";
	public const string __LOC_MENU_CONFIRM_LOAD_CHECKPOINT_DESC				= "WarningDeleteSaves";
	// MENU: SAVE MENU
	public const string __LOC_MENU_DAY_AND_SURVIVORS						= "Day#AndSurvivors#";
	/// <summary>
	/// The # characters belong to the key text itself, so a lookup has to include them exactly as
	/// written.
	/// </summary>
	public const string __LOC_MENU_SURVIVORS								= "Survivors#";

	// MISC INTERFACE TERMS
	public const string __LOC_DAY_CAPS										= "Day#_caps";
	/// <summary>
	/// Short interface labels. "Crafting" here has the same text as the crafting skill id below,
	/// but the two are separate constants.
	/// </summary>
	public const string __LOC_ADDED_TO_CAMP									= "AddedToTheCamp";
	public const string __LOC_CRAFTING										= "Crafting";
	public const string __LOC_RESEARCH										= "Research";
	public const string __LOC_RADIO_SIGNAL									= "RadioSignal";
	
	/// <summary>
	/// Title and description keys for the same popup, kept as a matching pair.
	/// </summary>
	public const string __LOC_RADIO_SIGNAL_FOUND_TITLE						= "RadioSignalFoundTitle";
	public const string __LOC_RADIO_SIGNAL_FOUND_DESC						= "RadioSignalFoundDesc";
	
	/// <summary>
	/// The "_caps_spaced" ending is part of this single key and is not assembled from other
	/// constants.
	/// </summary>
	public const string __LOC_HUD_EFFICIENCY								= "Efficiency_caps_spaced";

	public const string __LOC_WILL_USE_ITEM									= "WillUseItem";
	
	public const string __LOC_DISCUSSION_RESULTS							= "DiscussionResults";
	
	
	public const string __LOC_EVENT_RESULTS									= "EventResults";

	/// <summary>
	/// Four category labels, each a distinct key.
	/// </summary>
	public const string __LOC_PHYSICAL										= "Physical";
	public const string __LOC_MENTAL										= "Mental";
	public const string __LOC_FOOD											= "Food";
	public const string __LOC_UTILITY										= "Utility";
	
	/// <summary>
	/// A discovery message key followed by three area name keys.
	/// </summary>
	public const string __LOC_NEW_AREA										= "NewAreaDiscovered";
	public const string __LOC_JUNGLE										= "Jungle";
	public const string __LOC_BEACH											= "Beach";
	public const string __LOC_SHORE											= "Shore";

	public const string __LOC_LEVEL_EXCLAMATIVE								= "Level!";

	// CAMP ACTIONS ENTITY POP-UP
	public const string __LOC_WATER_SUPPLIES								= "WaterSupplies";
	/// <summary>
	/// The popup description and the conversion result are separate keys, one for the label and one
	/// for the computed outcome.
	/// </summary>
	public const string __LOC_WATER_SUPPLIES_CONVERTION_RESULT				= "WaterSuppliesConvertionResult";

	public const string __LOC_FIRE_CAMP_POPUP_DESC							= "FireCampDesc";
	public const string __LOC_FIRE_INTENSITY_CONVERTION_RESULT				= "FireCampIntensityConvertionResult";

	// SURVIVOR STATE
	public const string __LOC_IS_DEAD					= "IsDead";

	// CHARACTER DEATH
	public const string __LOC_DEATH_CHARACTER_DESC		= "DeathCharacterDesc";
	/// <summary>
	/// The death title key is unrelated in text to __LOC_DEATH_CHARACTER_DESC even though the two
	/// describe the same moment.
	/// </summary>
	public const string __LOC_DEATH_CHARACTER_TITLE		= "DeathIsUnavoidable_caps";

	// TOOLTIP & LOGS
	public const string __LOC_SKILLCHECK				= "Skillcheck";
	/// <summary>
	/// General words and labels shared by tooltips and logs. Yes and No are separate keys rather
	/// than one key with a parameter.
	/// </summary>
	public const string __LOC_USES_REMAINING			= "UsesRemaining";
	public const string __LOC_AND						= "And";
	public const string __LOC_IS						= "Is";
	public const string __LOC_RELEVANT_DATA				= "RelevantData_caps";
	public const string __LOC_NIGHT_WITHOUT_FIRE		= "ANightWithoutFire";
	public const string __LOC_MODIFIED_VALUE_COLON		= "ModifiedValueColon";
	public const string __LOC_DUE_TO					= "DueTo";
	public const string __LOC_RELATIONSHIP_CAPS			= "Relationship_caps";
	public const string __LOC_SUCCESS_CAPS				= "Success_caps";
	public const string __LOC_FAIL_CAPS					= "Fail_caps";
	public const string __LOC_YES						= "Yes";
	public const string __LOC_NO						= "No";
	/// <summary>
	/// Ends with an underscore, so appending a value gives one separator: "DisplayMode_" + "1"
	/// gives "DisplayMode_1". The preference name __PLAYER_PREF_DISPLAY_MODE lacks that underscore,
	/// so the two are not interchangeable.
	/// </summary>
	public const string __LOC_DISPLAY_MODE_PREFIX		= "DisplayMode_";

	/// <summary>
	/// A title-only key with no matching description constant in this class.
	/// </summary>
	public const string __LOC_USE_ITEM_RESULTPOPUP_TITLE	= "UseItemResultPopupTitle";

	// GAME OVER
	public const string __LOC_GAMEOVER_SCORE			= "YouSurvived_caps";
	
	/// <summary>
	/// A full game-over key comes from joining this prefix with text and one of the two suffixes.
	/// The suffixes begin with an underscore, so "GameOver" + "_Title" gives "GameOver_Title".
	/// </summary>
	public const string __LOC_GAMEOVER_PREFIX			= "GameOver";
	public const string __LOC_GAMEOVER_TITLE_SUFFIX		= "_Title";
	public const string __LOC_GAMEOVER_DESC_SUFFIX		= "_Desc";

	// TOOLTIP
	public const string __TOOLTIP_TRAIT_MULT_DISPLAY	= "({1}[b]x{2}[/b]{0})";

	/// <summary>
	/// The pattern just above is a composite format string: string.Format(pattern, a, b, c) yields
	/// "(b[b]xc[/b]a)", so arguments appear in a different order than they are passed. The entries
	/// from here on are plain keys.
	/// </summary>
	public const string __LOC_TOOLTIP_RELATIONSHIP_OPINION_ABOUT_OTHER				= "TOOLTIP_Relationship_OpinionAboutOther";
	public const string __LOC_TOOLTIP_SKILL_BASED_EFFICIENCY						= "TOOLTIP_Skill_SkillBasedEfficiency";

	/// <summary>
	/// One state-change key per skill for the eight skills listed, with Constitution having a
	/// second variant marked by "2" in both name and text.
	/// </summary>
	public const string __LOC_TOOLTIP_SKILL_CAMP_ACTION_STATE_CHANGE_AGILITY		= "TOOLTIP_Skill_CampActionStateChange_Agility";
	public const string __LOC_TOOLTIP_SKILL_CAMP_ACTION_STATE_CHANGE_STRENGTH		= "TOOLTIP_Skill_CampActionStateChange_Strength";
	public const string __LOC_TOOLTIP_SKILL_CAMP_ACTION_STATE_CHANGE_CONSTITUTION	= "TOOLTIP_Skill_CampActionStateChange_Constitution";
	public const string __LOC_TOOLTIP_SKILL_CAMP_ACTION_STATE_CHANGE2_CONSTITUTION	= "TOOLTIP_Skill_CampActionStateChange2_Constitution";
	public const string __LOC_TOOLTIP_SKILL_CAMP_ACTION_STATE_CHANGE_FIGHTING		= "TOOLTIP_Skill_CampActionStateChange_Fighting";
	public const string __LOC_TOOLTIP_SKILL_CAMP_ACTION_STATE_CHANGE_INTELLIGENCE	= "TOOLTIP_Skill_CampActionStateChange_Intelligence";
	public const string __LOC_TOOLTIP_SKILL_CAMP_ACTION_STATE_CHANGE_DISCUSSION		= "TOOLTIP_Skill_CampActionStateChange_Discussion";
	public const string __LOC_TOOLTIP_SKILL_CAMP_ACTION_STATE_CHANGE_MEDECINE		= "TOOLTIP_Skill_CampActionStateChange_Medecine";
	public const string __LOC_TOOLTIP_SKILL_CAMP_ACTION_STATE_CHANGE_STEALTH		= "TOOLTIP_Skill_CampActionStateChange_Stealth";

	/// <summary>
	/// These keys each hold a single text and are not combined with a skill id.
	/// </summary>
	public const string __LOC_TOOLTIP_GENERIC_STATE_INCREASE_MODIFIER				= "TOOLTIP_Generic_State_Increase_Modifier";
	public const string __LOC_TOOLTIP_SKILL__INTELLIGENCE_BONUS_SKILLPOINTS			= "TOOLTIP_Skill_Intelligence_Bonus_Skillpoints";
	public const string __LOC_TOOLTIP_SKILL_STEALTH_ATTACK_CHANCES					= "TOOLTIP_Skill_Stealth_AttackChances";
	
	// GENERIC TOOLTIP
	public const string __LOC_TOOLTIP_STATE_EFFECT_ON_SKILL_CATEGORY				= "TOOLTIP_State_EffectOnSkillCategory";
	/// <summary>
	/// Generic state tooltips come in plain and "Range" variants, and each variant is its own key.
	/// </summary>
	public const string __LOC_TOOLTIP_STATE_EFFECT_ON_ALL_SKILLS					= "TOOLTIP_State_EffectOnAllSkills";
	public const string __LOC_TOOLTIP_STATE_INCREASE_OTHER_OVERNIGHT_RANGE			= "TOOLTIP_State_IncreaseOtherOvernightRange";
	public const string __LOC_TOOLTIP_STATE_INCREASE_OTHER_OVERNIGHT				= "TOOLTIP_State_IncreaseOtherOvernight";
	public const string __LOC_TOOLTIP_STATE_SELF_INCREASE_EVERY_NIGHT_RANGE			= "TOOLTIP_State_SelfIncreaseEveryNightRange";
	public const string __LOC_TOOLTIP_STATE_SELF_INCREASE_OVERNIGHT_RANGE			= "TOOLTIP_State_SelfIncreaseOvernightRange";
	public const string __LOC_TOOLTIP_STATE_INCREASE_DUE_TO_OTHER_OVERNIGHT			= "TOOLTIP_State_IncreaseDueToOtherOvernight";
	public const string __LOC_TOOLTIP_STATE_INCREASE_DUE_TO_OTHER_OVERNIGHT_RANGE	= "TOOLTIP_State_IncreaseDueToOtherOvernightRange";
	public const string __LOC_TOOLTIP_STATE_SICKNESS_CONTAMINATION					= "TOOLTIP_State_SicknessContamination";
	public const string __LOC_TOOLTIP_STATE_INCREASE_DUE_TO_SKILL_USE				= "TOOLTIP_State_IncreaseDueToSkillUse";
	public const string __LOC_TOOLTIP_STATE_INCREASE_NEGATIVE_OPINION				= "TOOLTIP_State_IncreaseNegativeOpinion";

	// TRAIT TOOLTIPS
	public const string __LOC_TOOLTIP_TRAIT											= "TOOLTIP_Trait";
	/// <summary>
	/// Trait tooltip keys are grouped as increase and decrease, each split into quicker and slower.
	/// The first two describe overnight changes.
	/// </summary>
	public const string __LOC_TOOLTIP_TRAIT_STATE_DECREASE_EVERYNIGHT				= "TOOLTIP_Trait_StateDecreaseEveryNight";
	public const string __LOC_TOOLTIP_TRAIT_STATE_INCREASE_EVERYNIGHT				= "TOOLTIP_Trait_StateIncreaseEveryNight";
	public const string __LOC_TOOLTIP_TRAIT_STATE_INCREASE_QUICKER					= "TOOLTIP_Trait_StateIncreaseQuicker";
	public const string __LOC_TOOLTIP_TRAIT_STATE_INCREASE_SLOWER					= "TOOLTIP_Trait_StateIncreaseSlower";
	public const string __LOC_TOOLTIP_TRAIT_STATE_DECREASE_QUICKER					= "TOOLTIP_Trait_StateDecreaseQuicker";
	public const string __LOC_TOOLTIP_TRAIT_STATE_DECREASE_SLOWER					= "TOOLTIP_Trait_StateDecreaseSlower";
	/// <summary>
	/// XP multiplier keys cover four scopes (skill category, skill, character level, traits), each
	/// with an up and a down key, eight in all.
	/// </summary>
	public const string __LOC_TOOLTIP_TRAIT_XP_MULT_UP_SKILLCAT						= "TOOLTIP_Trait_XpMultUp_SkillCat";
	public const string __LOC_TOOLTIP_TRAIT_XP_MULT_DOWN_SKILLCAT					= "TOOLTIP_Trait_XpMultDown_SkillCat";
	public const string __LOC_TOOLTIP_TRAIT_XP_MULT_UP_SKILL						= "TOOLTIP_Trait_XpMultUp_Skill";
	public const string __LOC_TOOLTIP_TRAIT_XP_MULT_DOWN_SKILL						= "TOOLTIP_Trait_XpMultDown_Skill";
	public const string __LOC_TOOLTIP_TRAIT_XP_MULT_UP_CHAR_LVL						= "TOOLTIP_Trait_XpMultUp_CharLevel";
	public const string __LOC_TOOLTIP_TRAIT_XP_MULT_DOWN_CHAR_LVL					= "TOOLTIP_Trait_XpMultDown_CharLevel";
	public const string __LOC_TOOLTIP_TRAIT_XP_MULT_UP_TRAITS						= "TOOLTIP_Trait_XpMultUp_Traits";
	public const string __LOC_TOOLTIP_TRAIT_XP_MULT_DOWN_TRAITS						= "TOOLTIP_Trait_XpMultDown_Traits";
	/// <summary>
	/// The opinion keys' text says "Faster" for the first, while the constant name says QUICKER;
	/// the text is what gets matched.
	/// </summary>
	public const string __LOC_TOOLTIP_TRAIT_OPINION_INCREASE_QUICKER				= "TOOLTIP_Trait_OpinionIncreaseFaster";
	public const string __LOC_TOOLTIP_TRAIT_OPINION_INCREASE_SLOWER					= "TOOLTIP_Trait_OpinionIncreaseSlower";
	public const string __LOC_TOOLTIP_TRAIT_OPINION_DECREASE_QUICKER				= "TOOLTIP_Trait_OpinionDecreaseQuicker";
	public const string __LOC_TOOLTIP_TRAIT_OPINION_DECREASE_SLOWER					= "TOOLTIP_Trait_OpinionDecreaseSlower";

	// OPTIONS TOOLTIPS
	public const string __LOC_TOOLTIP_SKIP_TUTO										= "TOOLTIP_Option_Skip_Tuto";

	// LOGS
	public const string __LOC_LOG_SKILL_OFFSET			= "LOG_SkillOffset";
	/// <summary>
	/// Log entry keys, one per kind of logged change.
	/// </summary>
	public const string __LOC_LOG_SKILLCHECK			= "LOG_SkillCheck";
	public const string __LOC_LOG_GROUP_SKILLCHECK		= "LOG_GroupSkillCheck";
	public const string __LOC_LOG_LEVELUP				= "LOG_LevelUp";
	public const string __LOC_LOG_CONTAMINATION			= "LOG_Contamination";
	public const string __LOC_LOG_STATE_OFFSET			= "LOG_StateOffset";
	public const string __LOC_LOG_OPINION_OFFSET		= "LOG_OpinionOffset";
	/// <summary>
	/// Fire logs cover an increase, a decrease, the current level and the fire going out, each a
	/// separate key.
	/// </summary>
	public const string __LOC_LOG_FIRE_INTENSITY_INCREASED				= "LOG_FireIntensityIncreased";
	public const string __LOC_LOG_FIRE_INTENSITY_DECREASED				= "LOG_FireIntensityDecreased";
	public const string __LOC_LOG_FIRE_INTENSITY							= "LOG_FireIntensity";
	public const string __LOC_LOG_FIRE_DIED								= "LOG_FireDied";
	public const string __LOC_LOG_WATER_SUPPLIES_OFFSET					= "LOG_WaterSuppliesOffset";
	public const string __LOC_LOG_NO_MORE_WATER							= "LOG_NoMoreWater";
	public const string __LOC_LOG_A_NIGHT_WITHOUT_FIRE					= "LOG_ANightWithoutFire";
	public const string __LOC_LOG_TRAIT_UNLOCKED		= "LOG_TraitUnlocked";
	/// <summary>
	/// Title and content keys for the same food deterioration log entry.
	/// </summary>
	public const string __LOC_LOG_FOOD_DETERIORATION_TITLE = "LOG_FoodDeteriorationTitle";
	public const string __LOC_LOG_FOOD_DETERIORATION_CONTENT = "LOG_FoodDeteriorationContent";
	public const string __LOC_LOG_DRUNK							= "LOG_Drunk";

	// CHARACTER BIOS
	public const string __LOC_CHARACTER_BIO_PREFIX		= "CharacterBio_";

	// CHARACTER SKILLS
	public const string __SKILL_NAME_PREFIX				= "Skill_Name_";

	// SKILLS NAMES WITH DESC
	public const string __SKILL_ID_AGILITY			= "Agility";
	/// <summary>
	/// Sixteen skill ids in total, counting Agility above. These are bare ids with no prefix;
	/// __SKILL_NAME_PREFIX above joins with one to form a name key, e.g. "Skill_Name_" + "Stealth"
	/// gives "Skill_Name_Stealth".
	/// </summary>
	public const string __SKILL_ID_CONSTITUTION		= "Constitution";
	public const string __SKILL_ID_STEALTH			= "Stealth";
	public const string __SKILL_ID_STRENGTH			= "Strength";
	public const string __SKILL_ID_DISCUSSION		= "Discussion";
	public const string __SKILL_ID_INTELLIGENCE		= "Intelligence";
	public const string __SKILL_ID_KNOWLEDGE		= "Knowledge";
	public const string __SKILL_ID_MEDECINE			= "Medecine";
	public const string __SKILL_ID_CRAFTING			= "Crafting";
	public const string __SKILL_ID_EXPLORATION		= "Exploration";
	public const string __SKILL_ID_FIGHTING			= "Fighting";
	public const string __SKILL_ID_SCAVENGING		= "Scavenging";
	public const string __SKILL_ID_COOKING			= "Cooking";
	public const string __SKILL_ID_FISHING			= "Fishing";
	public const string __SKILL_ID_HARVESTING		= "Harvesting";
	public const string __SKILL_ID_HUNTING			= "Hunting";

	// CHARACTER STATES
	public const string __CHARACTER_STATE_NAME_PREFIX	= "State_Name_";
	/// <summary>
	/// Both prefixes end with an underscore and join directly with a state id, e.g.
	/// "State_Kill_Desc_" + "Injury" gives "State_Kill_Desc_Injury".
	/// </summary>
	public const string __CHARACTER_STATE_DEATH_PREFIX	= "State_Kill_Desc_";

	// GENERIC STATE NAMES
	public const string __CHARACTER_STATE_ID_HUNGER		= "Hunger";
	/// <summary>
	/// Five state ids including Hunger above; the same five words appear in the death stat and
	/// death achievement keys, but as separate constants.
	/// </summary>
	public const string __CHARACTER_STATE_ID_FATIGUE	= "Fatigue";
	public const string __CHARACTER_STATE_ID_SICKNESS	= "Sickness";
	public const string __CHARACTER_STATE_ID_INJURY		= "Injury";
	public const string __CHARACTER_STATE_ID_DEPRESSION	= "Depression";

	// TRAIT NAMES
	public const string __TRAIT_NAME_PREFIX				= "Trait_Name_";
	/// <summary>
	/// Every trait suffix begins with an underscore so it can follow an id directly. For example,
	/// "Trait_Name_" + "Fatigue" + "_State_Up_Overnight" gives
	/// "Trait_Name_Fatigue_State_Up_Overnight".
	/// </summary>
	public const string __TRAITNAME_XP_DOWN_SUFFIX		= "_Xp_Down";
	public const string __TRAITNAME_XP_UP_SUFFIX		= "_Xp_Up";
	public const string __TRAITNAME_STATE_OVERNIGHT_DOWN_SUFFIX	= "_State_Down_Overnight";
	public const string __TRAITNAME_STATE_OVERNIGHT_UP_SUFFIX	= "_State_Up_Overnight";
	/// <summary>
	/// The four multiplier suffixes cover each pairing of state direction (up or down) with
	/// multiplier direction (up or down).
	/// </summary>
	public const string __TRAITNAME_STATE_UP_MULT_DOWN_SUFFIX	= "_State_Up_Mult_Down";
	public const string __TRAITNAME_STATE_UP_MULT_UP_SUFFIX		= "_State_Up_Mult_Up";
	public const string __TRAITNAME_STATE_DOWN_MULT_DOWN_SUFFIX	= "_State_Down_Mult_Down";
	public const string __TRAITNAME_STATE_DOWN_MULT_UP_SUFFIX	= "_State_Down_Mult_Up";

	// ENTITIES
	// CHARACTERS
	public const string __ENTITY_NAME_PREFIX			= "Entity_Name_";
	/// <summary>
	/// The name prefix ends with an underscore. __ENTITY_CHARACTER_PREFIX has no separators of its
	/// own, so "Entity_" + "Character" gives "Entity_Character".
	/// </summary>
	public const string __ENTITY_PREFIX					= "Entity_";
	public const string __ENTITY_CHARACTER_PREFIX		= "Character";
	/// <summary>
	/// These two begin and end with underscores so they fit between an entity part and an action id
	/// without extra separators.
	/// </summary>
	public const string __ENTITY_CACTION_NAME_PREFIX	= "_CAction_Name_";
	public const string __ENTITY_CACTION_DESC_PREFIX	= "_CAction_Desc_";

	// CAMP ACTIONS & STATES CHANGE
	public const string __ENTITY_CAMP_ACTION_PREFIX		= "CampEntity_Action_Name_";
	/// <summary>
	/// Each of the eleven camp entity names ends in "Entity". The action prefix just above ends in
	/// an underscore so an action id can follow it directly.
	/// </summary>
	public const string __ENTITY_CAMP_FIRECAMP				= "FireCampEntity";
	public const string __ENTITY_CAMP_LIBRARY				= "LibraryEntity";
	public const string __ENTITY_CAMP_RADIO					= "RadioEntity";
	public const string __ENTITY_CAMP_WORKSHOP				= "WorkshopEntity";
	public const string __ENTITY_CAMP_FISHINGROD			= "FishingRodEntity";
	public const string __ENTITY_CAMP_PLANE					= "PlaneEntity";
	public const string __ENTITY_CAMP_GATHERING_TOOLS		= "GatheringToolsEntity";
	public const string __ENTITY_CAMP_COOKING_POT			= "CookingPotEntity";
	public const string __ENTITY_CAMP_MEAT_DRYER			= "MeatDryerEntity";
	public const string __ENTITY_CAMP_JUNGLE				= "JungleEntity";
	public const string __ENTITY_CAMP_SLEEPING_AREA			= "SleepingAreaEntity";

	//EVENTS
	public const string __EVENT_ID_SUFFIX				= "_EVENT";
	/// <summary>
	/// Event suffixes start with an underscore and are appended to an event id, e.g. id +
	/// "_EFFECTS".
	/// </summary>
	public const string __EVENT_ID_EFFECTLIST_SUFFIX	= "_EFFECTS";

	public const string __EVENT_NAME_SUFFIX				= "_NAME";
	public const string __EVENT_DESC_SUFFIX				= "_DESC";
	/// <summary>
	/// Ends in an underscore, so a number can follow directly: "_CHOICE_" + 2 gives "_CHOICE_2"
	/// through C# string concatenation.
	/// </summary>
	public const string __EVENT_CHOICE_SUFFIX			= "_CHOICE_";

	// QUESTS
	public const string __QUEST_DESC_PREFIX				= "Quest_";

	// ITEM
	public const string __ITEM_NAME_PREFIX				= "Item_Name_";
	/// <summary>
	/// The item name, description and effects prefixes each end with an underscore, ready for an
	/// item id.
	/// </summary>
	public const string __ITEM_DESC_PREFIX				= "Item_Desc_";
	public const string __ITEM_EFFECTS_PREFIX			= "Item_Effects_";

	//CRAFING
	public const string __RESEARCH_COMPLETE_PREFIX		= "ResearchCompletePrefix";
	/// <summary>
	/// Unlike the craftable prefixes below, these two "Prefix" values have no trailing underscore,
	/// so anything appended joins with no separator.
	/// </summary>
	public const string __CRAFTING_COMPLETE_PREFIX		= "CraftingCompletePrefix";
	public const string __CRAFTABLE_ELEM_NAME_PREFIX	= "Craftable_Name_";
	public const string __CRAFTABLE_ELEM_RESEARCHDESC_PREFIX	= "Craftable_ResearchDesc_";
	public const string __CRAFTABLE_ELEM_CRAFTDESC_PREFIX	= "Craftable_CraftDesc_";
	
	// TUTOS
	public const string __TUTO_TITLE_PREFIX				= "Tuto_Title_";
	/// <summary>
	/// Title, description and important-note keys share the same trailing underscore pattern for a
	/// tutorial id.
	/// </summary>
	public const string __TUTO_DESC_PREFIX				= "Tuto_Desc_";
	public const string __TUTO_IMPORTANT_PREFIX			= "Tuto_Important_";

	// PREFS CONSTANTS
	public const string __PLAYER_PREF_LOAD_CHECKPOINT_INDEX	= "LoadCheckpointIndex";
	/// <summary>
	/// Preference names are exact keys. If they are read through Unity's PlayerPrefs, changing a
	/// value's text leaves entries stored under the old name unread.
	/// </summary>
	public const string __PLAYER_PREF_LOAD_PROFILE_INDEX	= "LoadProfileIndex";
	public const string __PLAYER_PREF_SFX_VOLUME			= "SFXVolume";
	public const string __PLAYER_PREF_MUSIC_VOLUME			= "MusicVolume";
	public const string __PLAYER_PREF_DISPLAY_MODE			= "DisplayMode";
	public const string __PLAYER_PREF_TUTO_SKIP				= "SkipTuto";
	public const string __PLAYER_PREF_SCENE_TO_LOAD			= "SceneToLoad";
	public const string __PLAYER_PREF_COMING_FROM_MENU		= "ComingFromMenu";
	public const string __PLAYER_PREF_CREDITS_UPG			= "CreditsUpg";

	// LANGUAGE
	public static readonly string[,] __LANGUAGES			= {
		{"english", "English"},
		{"french",	"Français"}, 
		{"spanish",	"Español"}
	};
	/// <summary>
	/// The table above has one row per language: column 0 is an id, column 1 is the name in that
	/// language, e.g. __LANGUAGES[2,1] is "Español" and GetLength(0) is 3. readonly only stops
	/// reassigning the field, not writing to its cells.
	/// </summary>
	public const string __PLAYER_PREF_LANGUAGE				= "Language";


	// SAVE CONSTANTS	
	public const string __SAVE_FILENAME					= "SaveInBermuda";
	/// <summary>
	/// The extension includes its leading dot, so "SaveInBermuda" + ".sib" gives
	/// "SaveInBermuda.sib" with no separator added.
	/// </summary>
	public const string __SAVE_FILE_EXTENSION			= ".sib";

	/// <summary>
	/// A bare name with no extension, separate from the save filename above.
	/// </summary>
	public const string __SAVE_PROFILENAME				= "Profile";

	// SAVE TAGS
	public const string __SAVE_TAG_GAMEFLAGS			= "GameFlags";
	/// <summary>
	/// Section names for save data; each must stay distinct, or two sections would share one entry.
	/// </summary>
	public const string __SAVE_TAG_INVENTORY			= "Inventory";
	public const string __SAVE_TAG_ROOMS				= "Rooms";
	public const string __SAVE_TAG_CURRENT_EXPLORED_ROOM = "CurrentlyExploredRoom";
	public const string __SAVE_TAG_DIALOGUES			= "Dialogues";
	public const string __SAVE_TAG_CRAFT				= "Craft";
	public const string __SAVE_TAG_CHARACTERS			= "Characters";
	public const string __SAVE_TAG_CURRENT_QUEST		= "CurrentQuestIndex";
	public const string __SAVE_TAG_CURRENT_DAY			= "CurrentDay";
	public const string __SAVE_TAG_CURRENT_TIME_OF_DAY	= "CurrentTimeOfDay";
	/// <summary>
	/// Has the same text, "WaterSupplies", as __LOC_WATER_SUPPLIES, but the two are separate
	/// constants, so changing one leaves the other as it is.
	/// </summary>
	public const string __SAVE_TAG_CURRENT_WATER		= "WaterSupplies";
	public const string __SAVE_TAG_REMAINING_PLANE_USES	= "RemainingPlaneUses";
	public const string __SAVE_TAG_FIRE_INTENSITY		= "FireIntensity";
	public const string __SAVE_TAG_NB_SURVIVORS			= "Nb_Survivors";
	public const string __SAVE_TAG_QUEST_ID				= "QuestId";
	public const string __SAVE_TAG_TIMESTAMP			= "Timestamp";

	// SOUNDS / MUSICS CONSTANTS
	public const int	__MUSIC_INDEX_DAY							= 0;
	/// <summary>
	/// Three distinct integer indices starting at 0; they must stay different from each other.
	/// </summary>
	public const int	__MUSIC_INDEX_NIGHT							= 1;
	public const int	__MUSIC_INDEX_NEW_GAME						= 2;

	// PREFAB FOLDER PATHS
	public const string __PREFABPATH_ROOMS_TEMPLATES		= "Prefabs/RoomsTemplates/";
	/// <summary>
	/// The folder paths end with "/" so an asset name can be appended; the minimap entry has no
	/// trailing slash and names one asset directly.
	/// </summary>
	public const string __PREFABPATH_MINIMAP_TILE			= "Prefabs/Minimap/Tile";
	public const string __PREFABPATH_ROOM_ENTITIES			= "Prefabs/RoomEntities/";
	public const string __PREFABPATH_DYNAMIC_LOGS			= "Prefabs/Interface/DynamicLogs/";
	public const string __PREFABPATH_DIALOGS_FACES			= "Prefabs/Interface/Dialogs/Faces/";
	public const string __PREFABPATH_EVENTS_2DSPRITES		= "Textures/Events/";

	//	SORTING LAYERS
	public const string		__SORTINGLAYERNAME_CONTENT		= "Room_Content";
	/// <summary>
	/// Unity sorting layer names, which are a separate list from the layers below; they must match
	/// names defined in the project settings.
	/// </summary>
	public const string		__SORTINGLAYERNAME_SLOTS		= "Camp_Slots";

	// UNITY INTERNAL LAYER NAME
	public const string		__LAYERNAME_ENTITY				= "Entity";
	/// <summary>
	/// Layer names used both here for the id lookups below and possibly elsewhere as plain text;
	/// each must exist in the project's layer list.
	/// </summary>
	public const string		__LAYERNAME_ENTITY_SELECTED		= "SelectedEntity";
	public const string		__LAYERNAME_LUT_MASK			= "Mask";
	public const string		__LAYERNAME_LUT_MASK_BLOCKER	= "MaskBlocker";
	public const string		__LAYERNAME_LUT_MASK_FULL		= "MaskFull";
	public const string		__LAYERNAME_CAMP_SLOTS			= "CampSlots";
	public const string		__LAYERNAME_CAMP_BG				= "CampBG";


	// UNITY INTERNAL LAYER ID
	public static readonly int	__LAYER_DEFAULT					= LayerMask.NameToLayer("Default");
	/// <summary>
	/// LayerMask.NameToLayer returns -1 for a name with no matching layer. These readonly fields
	/// are computed once, during type initialization; the const names they read are fixed at
	/// compile time, so their order does not matter.
	/// </summary>
	public static readonly int	__LAYER_ENTITY					= LayerMask.NameToLayer(__LAYERNAME_ENTITY);
	public static readonly int	__LAYER_ENTITY_SELECTED			= LayerMask.NameToLayer(__LAYERNAME_ENTITY_SELECTED);
	public static readonly int	__LAYER_LUT_MASK				= LayerMask.NameToLayer(__LAYERNAME_LUT_MASK);
	public static readonly int	__LAYER_LUT_MASK_BLOCKER		= LayerMask.NameToLayer(__LAYERNAME_LUT_MASK_BLOCKER);
	public static readonly int	__LAYER_LUT_MASK_FULL			= LayerMask.NameToLayer(__LAYERNAME_LUT_MASK_FULL);

	/// <summary>
	/// Values are layer indices, not masks. A mask containing just one of these layers is 1
	/// &lt;&lt; id.
	/// </summary>
	public static readonly int	__LAYER_CAMP_SLOTS				= LayerMask.NameToLayer(__LAYERNAME_CAMP_SLOTS);
	public static readonly int	__LAYER_CAMP_BG					= LayerMask.NameToLayer(__LAYERNAME_CAMP_BG);
}
