/*
 * Plays new games in the camp: characters on the wreck gather materials, one in the library
 * researches, and AdvanceTime runs whole time advances while collecting the popup text. Recipes
 * are then picked through PickRecipe, and the tests check inventory counts, camp flags and
 * visuals, fire intensity, the recipe popup's text, and Steam achievements and stats read back
 * through SteamUserStats. SteamUserStats keeps its values in static collections for the life of
 * the process, so any test that asserts an achievement first calls ResetAllStats(true); without
 * that, an achievement earned in an earlier test would already read as achieved. Where playing a
 * goal through would take more days than the demo allows, crafting state or flags are set
 * directly.
 */
using System.IO;
using System.Linq;
using Steamworks;
using UnityEngine;
using Xunit;

/// <summary>G8 crafting and research, G9 fire and water, G17 game complete, G19 Steam stats; then the rules they rest on.</summary>
public class CraftTests : HostTest
{
	static int Quantity(string item) { return Inventory.Get().GetItemQuantity(item); }

	/// <summary>
	/// Casts the camp's fire entity to FireCampEntity; the cast throws if that entity is of another
	/// type.
	/// </summary>
	static float FireIntensity { get { return ((FireCampEntity)Logic.Get().CampRoom.GetCampEntity("FireCampEntity")).Intensity; } }

	/// <summary>Opens the crafting popup (C), selects the recipe of that index and confirms it.</summary>
	void PickRecipe(int index)
	{
		// Recipe entries are addressed with a one-based "#" suffix, hence index + 1. The click on
		// OK does not check whether the recipe was accepted.
		Play("key C", "wait 1", "click CraftingRecipe#" + (index + 1), "click CraftingPopup/OkBtn", "wait 1");
	}

	[Fact]
	public void ThePickedRecipeIsCraftedFromItsMaterialsAtTimeAdvancesIntoACampElementAndResearchUnlocksTheNextRecipe()
	{
		SteamUserStats.ResetAllStats(true);
		StartNewGameInCamp();
		Play("drag Alejandro_Standing(Clone) PlaneEntity/Slot0", "drag Julia_Standing(Clone) LibraryEntity/Slot0", "wait 1");
		string research = "";
		// At most three advances, stopping once 3 Wood is held, the fire camp's cost. The log text
		// from every advance is joined so the research message can be found whichever advance
		// produced it.
		for (int i = 0; i < 3 && Quantity("Wood") < 3; i++)
			research += AdvanceTime();
		Assert.Contains("LogLbl: [9E393A]New recipe found: Sleeping area", research);

		PickRecipe(0);
		// Read after picking and before crafting, so the drop checked below is exactly the
		// recipe's 3 Wood.
		int wood = Quantity("Wood");
		Play("drag Alejandro_Standing(Clone) WorkshopEntity/Slot0", "wait 1");
		Assert.Contains("CraftGauge/NameLbl: FIRE CAMP", Screen);
		AdvanceTime();
		Assert.Equal(wood - 3, Quantity("Wood"));
		Assert.NotNull(GameObject.Find("FireOffVisuals"));
		// The popup shows the ongoing recipe's progress, and only "???" for the recipes not researched yet
		Play("key C", "wait 1");
		CraftingRecipe fire = Object.FindObjectsOfType<CraftingRecipe>().First(r => r._Index == 0);
		Assert.True(fire.CompletionGaugeGO.activeInHierarchy);
		Assert.Equal(Crafting.Get().GetCraftingValueAsPercentage(0) / 100f, fire.CompletionGauge.value);
		Assert.Contains("CraftingRecipe/NameLbl: Fire camp\nCraftingRecipe/MaterialsLbl: [119000]3x Wood\nCraftingRecipe/NameLbl: Sleeping area", Screen);
		// The number of locked entries must equal the recipes from the current research index to
		// the end. Split returns n + 1 pieces for n matches, hence the - 1: with 7 recipes and
		// index 2 there are 5 locked entries and 6 pieces.
		Assert.Equal(DataLookup._craftableItems.Length - Crafting.Get()._CurrentResearchIndex,
			Screen.Split("CraftingRecipe/ToBeResearchedLbl: To be researched\nCraftingRecipe/MaterialsLbl: [9E393A]???\n").Length - 1);
		Play("click CraftingPopup/CloseBtn", "wait 1");

		Assert.Contains("LogLbl: [9E393A]Fire camp is crafted!", AdvanceTime());
		Assert.True(GameFlags.Get().GetFlag("FireCamp").value);
		Assert.True(GameObject.Find("FireVisuals") != null && GameObject.Find("FireOffVisuals") == null);
		Assert.True(Achieved("CraftFire"));
		// Once the fire camp is finished the workshop drops the recipe, unlike the item recipe in
		// the last test, which stays picked.
		Assert.Contains("WorkshopEntityHud/NoRecipeLbl: No recipe chosen", Screen);
		Play("key C", "wait 1");
		Assert.Contains("CraftingRecipe/DoneLbl: DONE\nCraftingRecipe/NameLbl: [9E393A]Fire camp", Screen);
	}

	[Fact]
	public void TheFireAndWaterPopupsShowTheSuppliesWoodFeedsTheBuiltFireFromThePopupAndTheWheelAndFruitTurnsIntoWater()
	{
		StartNewGameInCamp();
		Play("drag Alejandro_Standing(Clone) PlaneEntity/Slot0");
		Room jungle = ExploreTheNearestJungleWith("WoodPile");
		int water = WaterSupplies.Get().Value, fruit = Quantity("Fruit");
		Play("key W", "wait 1");
		Assert.Contains("WaterSuppliesLbl: Water supplies: " + water + "\nWaterSuppliesPopup/FruitQuantityLbl: x" + fruit, Screen);
		Play("click ConvertFruitBtn", "wait 1");
		Assert.Equal(fruit - 1, Quantity("Fruit"));
		// The result text must state the exact gain, taken as the difference between the supplies
		// after and before.
		Assert.Contains("ResultLbl: The fruit gives " + (WaterSupplies.Get().Value - water) + " water.", Screen);
		// The fire built from the jungle's wood pile, then burnt down a night
		Play("click WaterSuppliesPopup/CloseBtn", "wait 1", "key M", "wait 1", "click " + TileOf(jungle), "wait 3",
			"click WoodPile/Colliders", "wait 1", "click CActionSlot0/CActionButton", "wait 3", "click ActionResultPopup/OkBtn", "wait 1", "click BackToCampBtn", "wait 3");
		PickRecipe(0);
		Play("drag Bob_Standing(Clone) WorkshopEntity/Slot0", "wait 1");
		// At most three advances, stopping as soon as the intensity leaves 0, which marks the fire
		// as built.
		for (int i = 0; i < 3 && FireIntensity == 0f; i++)
			AdvanceTime();
		AdvanceTime();
		float intensity = FireIntensity;
		int wood = Quantity("Wood");

		Play("click FireCampEntity/Colliders", "wait 1", "click CActionSlot0/CActionButton", "wait 1");
		// The popup prints the intensity with the float's own ToString, so the value here must
		// match the field exactly.
		Assert.Contains("IntensityLbl: Intensity: " + intensity + "/100\nFireCampPopup/WoodQuantityLbl: x" + wood, Screen);
		Play("click AddWoodBtn", "wait 1");
		Assert.Equal(wood - 1, Quantity("Wood"));
		Assert.True(FireIntensity > intensity);
		Assert.Contains("IntensityLbl: Intensity: " + FireIntensity + "/100", Screen);

		intensity = FireIntensity;
		// Slot 1 of the fire's wheel is the wood action, which goes through a result popup, unlike
		// the popup button used above.
		Play("click FireCampPopup/CloseBtn", "wait 1", "click FireCampEntity/Colliders", "wait 1", "click CActionSlot1/CActionButton", "wait 3");
		Assert.Contains("LogLbl: [9E393A]-1 Wood\nThe fire burns brighter.", Screen);
		Assert.Equal(wood - 2, Quantity("Wood"));
		// Each log added from the wheel gives 35 intensity, capped at 100: from 80 it reaches 100,
		// not 115.
		Assert.Equal(Mathf.Min(100f, intensity + 35f), FireIntensity);
		Play("click ActionResultPopup/OkBtn", "wait 1", "key F", "wait 1");
		Assert.Contains("IntensityLbl: Intensity: " + FireIntensity + "/100", Screen);
	}

	/// <summary>The radio is the last recipe: its research alone takes about fifteen days, beyond the demo's five (DemoManager stays
	/// in the scene). So the test raises the radio's flag itself, as the finished recipe does; its three calls are played.</summary>
	[Fact]
	public void TheRadioCalledThreeTimesCompletesTheGameThenTheOutroAndTheCreditsLeadToTheMainMenu()
	{
		SteamUserStats.ResetAllStats(true);
		StartNewGameInCamp();
		GameFlags.Get().GetFlag("Radio").value = true;
		// Both waits let the raised flag take effect in the scene before the radio gets a
		// character.
		Play("wait 2", "drag Bob_Standing(Clone) RadioEntity/Slot0", "wait 1");
		string calls = AdvanceTime() + AdvanceTime();
		// After two calls the game has to still be running; only the third completes it.
		Assert.Equal("Game", Scene);
		calls += AdvanceTime();

		Assert.Contains("TitleLbl: Signal found\nDescScrollView/DescLbl: A ship answers the call", calls);
		Assert.Equal("Outro", Scene);
		Assert.True(Achieved("GameCompleted") && Achieved("GameCompletedEverybody"));
		// The same values that MenuTests sets by hand before starting the Outro scene.
		Assert.Equal(new object[] { 0, 1, "Outro" }, new object[] { PlayerPrefs.GetInt("ComingFromMenu"), PlayerPrefs.GetInt("CreditsUpg"), PlayerPrefs.GetString("SceneToLoad") });
		// The outro is timed with the intro movie's duration, with a two-second margin.
		Play("wait " + (Scenes.__INTRO_MOVIE_DURATION + 2f));
		Assert.Equal("Credits", Scene);
		Assert.Contains("You saved the castaways!", Screen);
		Play("wait " + (Scenes.__CREDITS_SCROLL_DURATION + 2f));
		Assert.Equal("MainMenu", Scene);
	}

	/// <summary>The research of every recipe takes longer than the demo's five days: the game loads it as a save of that day would
	/// hold it, a step from its end.</summary>
	[Fact]
	public void TheLastResearchCompletedIsRecordedOnSteamAndEndsTheLibrarysResearch()
	{
		SteamUserStats.ResetAllStats(true);
		StartNewGameInCamp();
		int last = DataLookup._craftableItems.Length - 1;
		// One point short of the last recipe's difficulty, so a single library advance finishes
		// the research. CraftValues holds one entry per recipe: with 10 recipes, last is 9 and the
		// array has 10.
		Crafting.Get().Load(new SavedData_Craft { CurrentResearchIndex = last, CurrentResearchValue = DataLookup._craftableItems[last]._ResearchDifficulty - 1f,
			CraftValues = new float[last + 1] });
		Crafting.Get().Init();
		Play("drag Julia_Standing(Clone) LibraryEntity/Slot0", "wait 1");

		Assert.Contains("TitleLbl: Research complete\nDescScrollView/DescLbl: Every recipe is known now.", AdvanceTime());

		Assert.True(Crafting.Get()._IsResearchComplete && Achieved("ResearchComplete"));
		// The unlock message is written to the host's output, not shown on screen.
		Assert.Contains("Achievement 'ResearchComplete' unlocked!", Output.ToString());
		Play("click LibraryEntity/Colliders", "wait 1");
		// Once research is complete, the library's wheel no longer offers it.
		Assert.DoesNotContain("CActionButton/Lbl: Research", Screen);
	}

	[Fact]
	public void ANightWithoutFireTheDaysSurvivedAndTheExploredMapAreRecordedOnSteam()
	{
		SteamUserStats.ResetAllStats(true);
		StartNewGameInCamp();

		// The exploration spans nights without a built fire, which is what earns the achievement.
		ExploreTheNearestJungleWith("WoodPile");

		int days, explored;
		SteamUserStats.GetStat("MaxNbDaysSurvived", out days);
		SteamUserStats.GetStat("MapExplored", out explored);
		Assert.True(Achieved("NightWithoutFire"));
		// The stat trails the current day number by one, since the day in progress is not counted.
		Assert.Equal(DayManager.Get()._DayNumber - 1, days);
		Assert.True(explored > 0);
		Assert.Equal(LevelData.Get().GetExploredRoomsPercentage(), explored);
	}

	[Fact]
	public void BeforeItsMaterialsAreGatheredARecipeCantBeConfirmedAndAnUnbuiltFireTakesNoWood()
	{
		StartNewGameInCamp();
		Play("drag Alejandro_Standing(Clone) PlaneEntity/Slot0", "wait 1");
		AdvanceTime();
		int wood = Quantity("Wood");

		PickRecipe(0);
		// The material line shows held/needed for Wood, 3 being the fire camp's cost.
		Assert.Contains("MaterialSlot0/QuantityLbl: [FF0000]" + wood + "/3", Screen);
		// Refused clicks on disabled buttons are reported in the host's output, so that is
		// searched instead of Screen.
		Assert.Contains("OkBtn can't be clicked", Output.ToString());
		Play("click CraftingPopup/CloseBtn", "wait 1");
		// -1 means no recipe is selected once the popup closes without confirming.
		Assert.Equal(-1, Crafting.Get().CurrentlySelectedCraftableElementIndex);

		// Both routes for adding wood are tried, the popup button and the wheel action, while no
		// fire is built.
		Play("key F", "wait 1", "click AddWoodBtn", "key F", "wait 1", "click FireCampEntity/Colliders", "wait 1", "click CActionSlot1/CActionButton", "wait 1");
		Assert.Contains("AddWoodBtn can't be clicked", Output.ToString());
		Assert.Contains("CActionButton can't be clicked", Output.ToString());
		Assert.Equal(wood, Quantity("Wood"));
		Assert.Equal(0f, FireIntensity);
	}

	[Fact]
	public void AnItemRecipeGivesItsItemAndStaysPickedForTheNextOne()
	{
		StartNewGameInCamp();
		Play("drag Alejandro_Standing(Clone) PlaneEntity/Slot0", "drag Julia_Standing(Clone) LibraryEntity/Slot0", "wait 1");
		// At most six advances, stopping once the research index passes 2, the spear recipe.
		for (int i = 0; i < 6 && Crafting.Get()._CurrentResearchIndex <= 2; i++)
			AdvanceTime();
		PickRecipe(2);
		int wood = Quantity("Wood"), stone = Quantity("Stone");
		Play("drag Alejandro_Standing(Clone) WorkshopEntity/Slot0", "wait 1");

		// At most three advances, stopping at the first spear crafted.
		for (int i = 0; i < 3 && Quantity("Spear") == 0; i++)
			AdvanceTime();

		Assert.Equal(1, Quantity("Spear"));
		// The spear costs exactly one Wood and one Stone.
		Assert.Equal(new[] { wood - 1, stone - 1 }, new[] { Quantity("Wood"), Quantity("Stone") });
		// The item recipe stays picked and its gauge restarts at 0% for the next spear.
		Assert.Equal(2, Crafting.Get().CurrentlySelectedCraftableElementIndex);
		Assert.Contains("CraftGauge/NameLbl: SPEAR\nCraftGauge/ValueLbl: 0%", Screen);
	}
}
