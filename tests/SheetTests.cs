/*
 * Drives the sheets and popups reached from the camp: inventory, overview and character sheet,
 * options, item use, trait discovery, level ups and skill points, trait effects, weapons, and
 * options kept across a restart. Where the data can vary, the labels on screen are checked against
 * values read from the game's own objects, such as skill values, tooltip texts and trait names,
 * rather than against fixed text. Some tests set the state directly, by unlocking traits or adding
 * experience or items, to reach in one step what days of play would give. ClickItem clicks the
 * slot holding a given item.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Steamworks;
using UnityEngine;
using Xunit;

public class SheetTests : HostTest
{
	void ClickItem(string itemId)
	{
		// Inactive slots are skipped, so the click lands on a slot that is on screen. First throws
		// if no active slot holds the item.
		Host.Click(Object.FindObjectsOfType<ItemSlot>().First(s => s.gameObject.activeInHierarchy && s.AssignedItemId == itemId).gameObject);
	}

	[Fact]
	public void InventoryListsTheItemsWithTheirQuantitiesAndDetailsTheSelectedOne()
	{
		StartNewGameInCamp();
		Play("drag Alejandro_Standing(Clone) PlaneEntity/Slot0", "wait 1");
		AdvanceTime();

		Play("key I", "wait 1");
		Assert.Contains("[InventoryPopup]", Screen);
		// One active slot for each inventory entry.
		Assert.Equal(Inventory.Get()._Entries.Count, Object.FindObjectsOfType<ItemSlot>().Count(s => s.gameObject.activeInHierarchy));
		// Before any click, the popup already details Wood.
		Assert.Contains("InventoryPopup/SelectedItemNameLbl: Wood\nInventoryPopup/SelectedItemDescLbl: Dry branches gathered around the camp.", Screen);
		Assert.Contains("ItemSlot/QuantityLbl: x" + Inventory.Get().GetItemQuantity("Coffee Cup"), Screen);

		// Grid slots are numbered from 1, so an entry at index 0 is ItemSlot#1.
		Play("click Grid/ItemSlot#" + (Inventory.Get()._Entries.FindIndex(e => e.ItemId == "Coffee Cup") + 1));
		Assert.Contains("InventoryPopup/SelectedItemNameLbl: Coffee cup\nInventoryPopup/SelectedItemDescLbl: Coffee saved from the plane.\nInventoryPopup/SelectedItemEffectsLbl: Lowers fatigue.", Screen);
		Assert.Equal("Coffee Cup", Logic.Get().InventoryPopup.SelectedItemSprite.spriteName);
		Play("key I", "wait 1");
		Assert.DoesNotContain("[InventoryPopup]", Screen);
		// Escape closes it too, without opening the options
		Play("key I", "wait 1", "key Escape", "wait 1");
		// "Popup]" matches every popup's marker, so no popup at all is left open.
		Assert.DoesNotContain("Popup]", Screen);
	}

	[Fact]
	public void OverviewAndCharacterSheetShowTheCharactersSkillsStatesTraitsOpinionsAndLevelAndSwitchCharacter()
	{
		StartNewGameInCamp();

		Play("key O", "wait 1", "click OverviewPopup/SkillsTab", "wait 1");
		Assert.Contains("[OverviewPopup]", Screen);
		Assert.All(GameAssets.__CHARACTERS, id => Assert.Contains("Overview_" + id + "/NameLbl: " + id, Screen));
		Assert.Contains("Overview_Julia/NameLbl: Julia\nOverview_Julia/SlotLbl: Talk around the fire", Screen);
		Play("click Overview_Winters/CharSheetBtn", "wait 2");
		string sheet = Screen;
		Assert.DoesNotContain("[OverviewPopup]", sheet);
		Assert.Contains("[CharacterSheetPopup]", sheet);
		// The sheet opens on its skills page.
		Assert.True(Logic.Get().CharacterSheetPopup.SkillsPageTab.value);
		Assert.Contains("NameLbl/FrontLbl: Winters", sheet);
		Assert.Contains("Level/LvlLbl: 1", sheet);
		Assert.Contains("FatigueGauge/NameLbl: FATIGUE\nFatigueGauge/ValueLbl: 0%", sheet);
		Assert.Contains("Skill_Strength/SkillValueLbl: " + Character("Winters").GetSkillOriginalValue("Strength").ToString("f0") + "\nSkill_Strength/SkillNameLbl: STRENGTH", sheet);
		Assert.Contains("Trait0/NameLbl: " + DataLookup.GetTraitName(Character("Winters")._TraitsIds[0]).ToUpper(), sheet);
		// The third trait is not discovered yet, so its name shows as "???".
		Assert.Contains("Trait2/NameLbl: ???", sheet);
		Assert.Contains("Opinion_Julia/NameLbl: Julia", sheet);
		// A character has no opinion row about himself.
		Assert.DoesNotContain("Opinion_Winters", sheet);
		// No skill point to spend
		Assert.Null(GameObject.Find("DistributeSkillPointBtn"));
		// Tooltips, once the pointer rests on a skill, a state, an opinion, a found trait; gone when it moves on
		Play("hover SkillsPage/Skill_Strength", "wait 1");
		Assert.Contains("Tooltip/TooltipLbl: " + Character("Winters").GetSkillTooltipText("Strength"), Screen);
		Play("hover DefaultPage/FatigueGauge", "wait 1");
		Assert.Contains("Tooltip/TooltipLbl: " + Character("Winters").GetStateTooltipText("Fatigue"), Screen);
		Play("hover Opinion_Julia", "wait 1");
		Assert.Contains("Tooltip/TooltipLbl: " + Character("Winters").GetOpinionTooltipText(Character("Julia")), Screen);
		Play("hover Trait0", "wait 1");
		Assert.Contains("Tooltip/TooltipLbl: • " + DataLookup.GetTrait(Character("Winters")._TraitsIds[0]).GetDesc(null), Screen);
		Play("hover CharacterSheetPopup/NextCharBtn", "wait 1");
		// Hovering a button that has no tooltip clears the last tooltip.
		Assert.DoesNotContain("TooltipLbl", Screen);

		Play("click CharacterSheetPopup/NextCharBtn", "wait 1");
		Assert.Contains("NameLbl/FrontLbl: Julia", Screen);
		// Number keys pick characters by position; the tests here show 1 Alejandro, 2 Winters, 3
		// Julia, 4 Jacob, 5 Bob. Alpha8 matches no one, so Bob stays, and Previous from Bob goes
		// to Jacob.
		Play("key Alpha5", "wait 1", "key Alpha8", "wait 1");
		Assert.Contains("NameLbl/FrontLbl: Bob", Screen);
		Play("click CharacterSheetPopup/PreviousCharBtn", "wait 1");
		Assert.Contains("NameLbl/FrontLbl: Jacob", Screen);

		// The row's other button scrolls the camera to the character
		Play("click CharacterSheetPopup/CloseBtn", "wait 1", "key O", "wait 1", "click OverviewPopup/SkillsTab", "click Overview_Bob/ScrollToBtn", "wait 2");
		Assert.DoesNotContain("[OverviewPopup]", Screen);
		Assert.Equal(Character("Bob").transform.position.x, Camera.main.transform.position.x);
		// Not 0, so the camera really moved: it did not just happen to be at Bob's x already.
		Assert.NotEqual(0f, Camera.main.transform.position.x);
	}

	[Fact]
	public void InGameOptionsChangeTheVolumesDisplayModeResolutionAndLanguage()
	{
		StartNewGameInCamp();

		Play("key Escape", "wait 1");
		Assert.Contains("[OptionsPopup]", Screen);
		// The defaults that the clicks below change.
		Assert.Contains("OptionsPopup/MusicVolumeLbl: 10\nOptionsPopup/SfxVolumeLbl: 10\nOptionsPopup/DisplayModeLbl: Fullscreen (letterboxed)\nOptionsPopup/ResolutionsLbl: 1280x720\nOptionsPopup/LanguageLbl: English", Screen);

		// Two music presses take 10 to 8, one sound-effects press takes 10 to 9, display mode goes
		// from letterboxed to windowed, resolution goes from 1280x720 to 1600x900, and language
		// goes from English to French, so the labels then read in French.
		Play("click MusicVolumeLeftBtn", "click MusicVolumeLeftBtn", "click SfxVolumeLeftBtn", "click DisplayModeLeftBtn", "click ResolutionRightBtn", "click LanguageRightBtn", "wait 1");

		Assert.Contains("OptionsPopup/MusicVolumeLbl: 8\nOptionsPopup/SfxVolumeLbl: 9\nOptionsPopup/DisplayModeLbl: Fenêtré\nOptionsPopup/ResolutionsLbl: 1600x900\nOptionsPopup/LanguageLbl: Français", Screen);
		// A music volume of 8 out of 10 sets the SoundManager's AudioSource to 0.8, checked to 3
		// decimals.
		Assert.Equal(0.8f, SoundManager.Get().GetComponent<AudioSource>().volume, 3);
		Assert.Equal(1600, UnityEngine.Screen.width);
		Assert.False(UnityEngine.Screen.fullScreen);
		Play("click OptionsPopup/CloseBtn", "wait 1");
		Assert.DoesNotContain("[OptionsPopup]", Screen);
	}

	[Fact]
	public void UsingAnItemOnACharacterAppliesItsEffectsAndTheArrowsSwitchTheActor()
	{
		StartNewGameInCamp();
		// Coffee found in the wreck, then a night without fire: everyone is tired
		Play("drag Alejandro_Standing(Clone) PlaneEntity/Slot0", "wait 1");
		AdvanceTime();
		// The first advance ends the wreck search, the second ends the day's night without fire.
		AdvanceTime();
		int cups = Inventory.Get().GetItemQuantity("Coffee Cup");
		float fatigue = Character("Julia").FatigueStateValue;

		// CActionSlot1 is the use-item action.
		Play("click Winters_Standing(Clone)", "wait 1", "click CActionSlot1/CActionButton", "wait 1");
		Assert.Contains("UseItemPopup/TitleLbl: Winters will use an item...", Screen);
		Play("click SwitchChars/PreviousCharBtn", "wait 1");
		Assert.Contains("UseItemPopup/TitleLbl: Alejandro will use an item...", Screen);
		// Alpha2 picks Winters directly, whoever is shown.
		Play("key Alpha2", "wait 1");
		Assert.Contains("UseItemPopup/TitleLbl: Winters will use an item...", Screen);
		Play("click SwitchChars/NextCharBtn", "wait 1");
		Assert.Contains("UseItemPopup/TitleLbl: Julia will use an item...", Screen);
		// Only the usable items (the plane gives wood, stone, rope and fruit too); the coffee touches only the fatigue, no skill
		Assert.Equal(new[] { "Coffee Cup" }, Object.FindObjectsOfType<ItemSlot>().Where(s => s.gameObject.activeInHierarchy).Select(s => s.AssignedItemId));
		Assert.Contains("FatigueGauge/ValueLbl: " + fatigue + "%", Screen);
		// A single gauge is shown: fatigue.
		Assert.Single(Regex.Matches(Screen, "Gauge/ValueLbl"));
		Assert.Null(GameObject.Find("CharacterSkill"));

		ClickItem("Coffee Cup");
		Play("click UseItemPopup/OkBtn", "wait 3");
		Assert.Contains("ActionResultPopup/TitleLbl: Julia uses: Coffee cup", Screen);
		Assert.Contains("Julia's Fatigue goes from " + fatigue + " to " + Character("Julia").FatigueStateValue + ".", Screen);
		Assert.True(Character("Julia").FatigueStateValue < fatigue);
		Play("click ActionResultPopup/OkBtn", "wait 2");
		// After the result, the item popup comes back with one cup fewer.
		Assert.Contains("[UseItemPopup]", Screen);
		Assert.Contains("ItemSlot/QuantityLbl: x" + (cups - 1), Screen);
	}

	[Fact]
	public void TalkingAroundTheLitFireASurvivorDiscoversATraitShownInAPopupThenOnHisSheetAndTheLastTraitAndAMaxedSkillReachSteam()
	{
		// Clears the stats, so the achievements checked below come from this game alone.
		SteamUserStats.ResetAllStats(true);
		StartNewGameInCamp();
		// As days of play would leave them: everyone one trait short of all five, Alejandro 30 of the 40 trait experience the last
		// one needs and his Scavenging one use short of its maximum
		foreach (CharacterEntity character in CharacterEntity.__Characters)
			while (character._TraitsIds.Count < 4)
				character.UnlockRandomTrait();
		CharacterEntity alejandro = Character("Alejandro");
		alejandro.AddToTraitXp(30f);
		// Adds the gap to one below the maximum. For example, if the maximum were 10 and the value
		// 6, adding 3 would leave 9.
		alejandro.AddToSkillValue("Scavenging", DataCharacterSkill.__MAX_VALUE - 1f - alejandro.GetSkillOriginalValue("Scavenging"));
		float xp = alejandro.GetSkillXpAsPercentage01("Scavenging"), gain;
		// Gains standard experience until one more gain would fill the level. With gains of 0.25,
		// xp goes 0.25, 0.5, 0.75, and the loop stops because 0.75 + 0.25 reaches 1: the wreck
		// search's gain then maxes the skill.
		do
		{
			alejandro.SkillGainStandardXp("Scavenging");
			gain = alejandro.GetSkillXpAsPercentage01("Scavenging") - xp;
			xp += gain;
		} while (xp + gain < 1f);
		Assert.False(Achieved("SkillMaxed"));

		Play("drag Alejandro_Standing(Clone) PlaneEntity/Slot0", "wait 1");
		AdvanceTime();
		// The wreck search gave the last gain: the skill is at its maximum and the achievement is
		// unlocked.
		Assert.Equal(DataCharacterSkill.__MAX_VALUE, alejandro.GetSkillOriginalValue("Scavenging"));
		Assert.True(Achieved("SkillMaxed"));
		// At most two more advances, until there are 3 wood for the fire camp.
		for (int i = 0; i < 2 && Inventory.Get().GetItemQuantity("Wood") < 3; i++)
			AdvanceTime();
		// The fire camp crafted at the next time advance; Alejandro and Julia left to talk around it
		Play("key C", "wait 1");
		Host.Click(Object.FindObjectsOfType<CraftingRecipe>().First(r => r._Index == 0).gameObject);
		Play("click CraftingPopup/OkBtn", "wait 1", "drag Jacob_Standing(Clone) WorkshopEntity/Slot0", "drag Bob_Standing(Clone) WorkshopEntity/Slot1",
			"drag Winters_Standing(Clone) LibraryEntity/Slot0", "wait 1");

		string shown = "";
		// The texts of each advance are joined, since the popup shows during one of them; three
		// advances at most.
		for (int i = 0; i < 3 && !shown.Contains("[TraitDiscoveredPopup]"); i++)
			shown += AdvanceTime();

		Assert.Contains("[TraitDiscoveredPopup]", shown);
		// Takes the discoverer from the popup's title and the trait from its label, whichever
		// character it was.
		CharacterEntity discoverer = Character(Regex.Match(shown, @"TraitDiscoveredPopup/TitleLbl: (\w+) discovered a trait!").Groups[1].Value);
		string trait = Regex.Match(shown, @"TraitDisplay/NameLbl: (.+)").Groups[1].Value;
		// All five traits are now known; the new one is at index 4.
		Assert.Equal(5, discoverer._TraitsIds.Count);
		Assert.Equal(DataLookup.GetTraitName(discoverer._TraitsIds[4]).ToUpper(), trait);
		Assert.Contains("TraitDiscoveredPopup/TraitDescLbl: " + DataLookup.GetTrait(discoverer._TraitsIds[4]).GetDesc()
			+ "\nTraitDiscoveredPopup/LogLbl: [9E393A]" + discoverer._Name + " discovered a trait: " + DataLookup.GetTraitName(discoverer._TraitsIds[4]), shown);
		Assert.True(Achieved("CharacterAllTraitsDiscovered"));
		// CActionSlot0 opens the character sheet.
		Play("click " + discoverer.name + "_Standing(Clone)", "wait 1", "click CActionSlot0/CActionButton", "wait 1");
		Assert.Contains("Trait4/NameLbl: " + trait, Screen);
	}

	[Fact]
	public void ALevelUpIsLoggedAndGivesSkillPointsThatTheSheetSpendsOneByOne()
	{
		StartNewGameInCamp();
		// After a night without fire Julia is gloomy: Winters cheers her up, again and again
		AdvanceTime();
		AdvanceTime();
		string result = "";
		// At most ten cheer-ups, until Winters levels up. The screen is kept before its result
		// popup is closed, because the level up is logged there.
		for (int i = 0; i < 10 && Character("Winters")._Level == 1; i++)
		{
			Play("click Julia_Standing(Clone)", "wait 1", "click CActionSlot2/CActionButton", "wait 1", "click Actor1", "click ActionActorsChoicePopup/OkBtn", "wait 2");
			result = Screen;
			Play("click ActionResultPopup/OkBtn", "wait 1");
		}
		Assert.Contains("Winters levels up: 1 → 2.", result);
		int points = Character("Winters")._SkillPointsToDistribute;
		// Exactly one level's worth of points.
		Assert.Equal(Character("Winters").SkillPointsToDistributePerLevel(), points);

		Play("click Winters_Standing(Clone)", "wait 1", "click CActionSlot0/CActionButton", "wait 1");
		Assert.Contains("Level/LvlLbl: 2", Screen);
		Assert.Contains("SkillPointsNotif/AmountLbl: " + points, Screen);
		float strength = Character("Winters").GetSkillOriginalValue("Strength");
		// Each click spends one point on Strength.
		for (int i = 0; i < points; i++)
			Play("click Skill_Strength/DistributeSkillPointBtn", "wait 1");

		Assert.Equal(strength + points, Character("Winters").GetSkillOriginalValue("Strength"));
		Assert.Equal(0, Character("Winters")._SkillPointsToDistribute);
		Assert.Contains("Skill_Strength/SkillValueLbl: " + (strength + points).ToString("f0"), Screen);
		// With no point left, the notifier and every spend button are gone.
		Assert.DoesNotContain("SkillPointsNotif/AmountLbl", Screen);
		Assert.Null(GameObject.Find("DistributeSkillPointBtn"));
	}

	[Fact]
	public void TraitsChangeStatesExperienceAndOpinionsAsTheirDataSaysAndALevelUpRisesOverItsCharacter()
	{
		StartNewGameInCamp();
		// Traits from their owners' potential ones, none other of which touches the values looked at
		Character("Julia").UnlockGivenTrait("Fatigue_State_Up_Mult_Up");
		Character("Jacob").UnlockGivenTrait("Fatigue_State_Down_Overnight");
		Character("Alejandro").UnlockGivenTrait("Character_Xp_Up");
		Character("Alejandro").UnlockGivenTrait("Opinions_On_Me_Up_Mult_Up");
		float ofAlejandro = Character("Jacob").GetOpinionValue("Alejandro"), ofJacob = Character("Alejandro").GetOpinionValue("Jacob");
		// Alejandro and Jacob search the wreck together all day, then a night without fire
		Play("drag Alejandro_Standing(Clone) PlaneEntity/Slot0", "drag Jacob_Standing(Clone) PlaneEntity/Slot1", "wait 1");
		AdvanceTime();
		AdvanceTime();

		// 20 fatigue a night without fire: 1.5 times more for Julia, 8 to 10 less for Jacob
		Assert.Equal(20, Character("Winters").FatigueStateValue);
		Assert.Equal(30, Character("Julia").FatigueStateValue);
		Assert.InRange(Character("Jacob").FatigueStateValue, 10, 12);
		// They like each other and nobody was depressed: no falling out; Jacob's opinion of Alejandro rose twice as much
		float rise = Character("Alejandro").GetOpinionValue("Jacob") - ofJacob;
		Assert.True(rise > 0);
		// Alejandro's trait doubles the rise in others' opinions of him.
		Assert.Equal(2 * rise, Character("Jacob").GetOpinionValue("Alejandro") - ofAlejandro);
		// One skill level up each (skill experience has no chance): 0.75 of the 3 experience needed, twice that for Alejandro
		Play("click Alejandro_Standing(Clone)", "wait 1", "click CActionSlot0/CActionButton", "wait 1");
		// Character_Xp_Up doubles his 0.25 into 0.5.
		Assert.Equal(0.5f, Logic.Get().CharacterSheetPopup.XpGauge.value);
		Play("click CharacterSheetPopup/NextCharBtn", "wait 1");
		Assert.Equal(0.25f, Logic.Get().CharacterSheetPopup.XpGauge.value);

		// His next Scavenging level up, at the wreck in the morning, levels him up: shown over him as time advances
		Play("click CharacterSheetPopup/CloseBtn", "wait 1", "key Return", "wait 0.5");
		// Advancing time may first ask for a confirmation.
		if (Screen.Contains("[WarningPopup]")) Play("click WarningPopup/ConfirmBtn");
		string shown = "";
		// Polls for up to 40 × 0.25 s = 10 s, until the level-up display appears.
		for (int i = 0; i < 40 && !shown.Contains("CharacterLevelUpDisplay"); i++)
		{
			Play("wait 0.25");
			shown = Screen;
		}
		Assert.Contains("CharacterLevelUpDisplay(Clone)/ValueLbl: 1", shown);
		Assert.Equal(2, Character("Alejandro")._Level);
	}

	[Fact]
	public void WithoutAUsableItemTheItemChoiceCantBeConfirmedAndTheEquipActionListsOnlyTheWeapons()
	{
		StartNewGameInCamp();
		// A spear, as the workshop crafts it (CraftTests): crafting it here would take most of the demo's days
		Inventory.Get().AddItem("Spear", 1, true);

		Play("click Winters_Standing(Clone)", "wait 1", "click CActionSlot1/CActionButton", "wait 1");
		Assert.Contains("[UseItemPopup]", Screen);
		// The spear cannot be used, so nothing is selectable and OK stays off.
		Play("click UseItemPopup/OkBtn", "wait 1");

		Assert.Contains("OkBtn can't be clicked", Output.ToString());
		Assert.DoesNotContain("[ActionResultPopup]", Screen);
		Assert.DoesNotContain("SelectedItemNameLbl", Screen);

		// CActionSlot5 is the equip action.
		Play("click UseItemPopup/CloseBtn", "wait 1", "click Winters_Standing(Clone)", "wait 1", "click CActionSlot5/CActionButton", "wait 1");
		Assert.Contains("UseItemPopup/TitleLbl: Winters will equip the weapon...\nUseItemPopup/SelectedItemNameLbl: Spear", Screen);
	}

	[Fact]
	public void VolumesStopAtTheirBoundsAndTheOptionsAreKeptForTheNextGame()
	{
		StartNewGameInCamp();
		Play("key Escape", "wait 1");
		// Twelve presses from 10: the volume stops at 0.
		for (int i = 0; i < 12; i++)
			Play("click MusicVolumeLeftBtn");
		// Sound effects already at 10 stay at 10.
		Play("click SfxVolumeRightBtn", "click DisplayModeRightBtn", "click ResolutionLeftBtn", "click ResolutionLeftBtn", "wait 1");
		Assert.Contains("OptionsPopup/MusicVolumeLbl: 0\nOptionsPopup/SfxVolumeLbl: 10\nOptionsPopup/DisplayModeLbl: Fullscreen (stretched)\nOptionsPopup/ResolutionsLbl: 1920x1080", Screen);
		Assert.Equal(0f, SoundManager.Get().GetComponent<AudioSource>().volume);
		// Changed after the check above so that those labels were still in English; the restart
		// shows its effect.
		Play("click LanguageRightBtn");

		// The program started again
		Host.Start("Game");
		Play("wait 8");

		Assert.Equal(0f, SoundManager.Get().MusicVolume);
		// Sound effects at 10 out of 10 is 1.
		Assert.Equal(1f, SoundManager.Get().SfxVolume);
		Assert.Equal(0f, SoundManager.Get().GetComponent<AudioSource>().volume);
		Assert.Equal(1920, UnityEngine.Screen.width);
		Assert.True(UnityEngine.Screen.fullScreen);
		Assert.Contains("DayNumberLbl/FrontLbl: JOUR 1", Screen);
	}
}
