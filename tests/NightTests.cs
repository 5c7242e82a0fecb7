/*
 * Plays a new game's nights through the test host's scripted input and checks the screen's text,
 * the game's state, the save files and the Steam stats each leaves. One test follows a single
 * night step by step: the gathering at the fire, the shared food, the night log, then day 2 and
 * its saves. The other tests run whole days with PlayDay until the game ends: on the demo's fifth
 * night, on running out of water, or once everyone is dead. The ending tests that need the
 * characters alive call FreezeStates first, so that only the end under test can happen.
 */
using System.IO;
using System.Linq;
using Steamworks;
using Xunit;

public class NightTests : HostTest
{
	/// <summary>
	/// Searches every subfolder of DataFolder, so a save file counts wherever its profile folder
	/// puts it; the name is a search pattern.
	/// </summary>
	bool Saved(string file) { return Directory.GetFiles(DataFolder, file, SearchOption.AllDirectories).Length > 0; }

	/// <summary>The game's debug keys: Pause turns them on (one switch for the whole program: a previous game may have left it on),
	/// then F6 freezes the characters' states: without food, fire or care, no one outlives the third night.</summary>
	void FreezeStates()
	{
		Play("key Pause", "key F6");
		// The debug switch is a toggle. If a previous game left it on, the first Pause turned it
		// off and F6 froze nothing, so Bob's states can still change: the second Pause turns the
		// switch back on and F6 freezes the states. Bob alone stands for everyone.
		if (!Character("Bob").Cheat_statesCantChange) Play("key Pause", "key F6");
	}

	[Fact]
	public void NightSendsEveryoneToTheFireSharesTheFoodLogsTheNightThenTheNextDayStartsSaved()
	{
		StartNewGameInCamp();
		// Alejandro searches the wreck, and the two Return presses with their waits carry the day
		// on to nightfall.
		Play("drag Alejandro_Standing(Clone) PlaneEntity/Slot0", "key Return", "wait 22", "key Return", "wait 20");

		Assert.Contains("[DialogPopup]", Screen);
		// At night every character's slot belongs to the fire camp, including Alejandro, who was
		// left at the wreck.
		Assert.All(CharacterEntity.__Characters, c => Assert.Equal("FireCampEntity", c.CurrentSlot.OwnerEntity.name));
		// No fire built: its mask and flicker stay off
		Assert.False(DayManager.Get().FireCampMaskEnabled || DayManager.Get().FireCampFlickerAnim.enabled);
		ClickThroughDialogue();
		Play("click ActionResultPopup/OkBtn", "wait 1");
		Assert.Contains("NameLbl: [FF0000][b]A night without fire", Screen);
		Assert.Contains("CharStateTweeningGauge(Clone)/NameLbl: HUNGER", Screen);

		Play("wait 6");
		Assert.Contains("[ShareTheFoodPopup]", Screen);
		// Read before the drag, so the fed fruit shows up as a lower hunger and as a slot label
		// one fewer. For example, 4 fruit before the drag gives "x3".
		int fruit = Inventory.Get().GetItemQuantity("Fruit");
		float hunger = Character("Jacob").HungerStateValue;
		Play("drag FoodSlot_Fruit Jacob_Standing(Clone)", "wait 2");
		Assert.True(Character("Jacob").HungerStateValue < hunger);
		Assert.Contains("FoodSlot_Fruit/QuantityLbl: x" + (fruit - 1), Screen);

		Play("key Return", "wait 1");
		string nightLog = Screen;
		Assert.DoesNotContain("[ShareTheFoodPopup]", nightLog);
		Assert.Contains("ActionResultPopup/TitleLbl: THE NIGHT", nightLog);
		Assert.Contains("A night without fire: the cold", nightLog);
		Assert.Contains("Water supplies: -5 (5 left)", nightLog);
		Assert.Matches(@"\] is .*\(\d+%\)", nightLog);
		// Fruit may rot overnight, so fruit plus rotten food must equal the count after feeding:
		// the night loses no food any other way.
		Assert.Equal(fruit - 1, Inventory.Get().GetItemQuantity("Fruit") + Inventory.Get().GetItemQuantity("RottenFood"));

		Play("click ActionResultPopup/OkBtn", "wait 6");
		Assert.Contains("DayNumberLbl/FrontLbl: DAY 2", Screen);
		Assert.Equal("PlaneEntity", Character("Alejandro").CurrentSlot.OwnerEntity.name);
		// The start of day 2 leaves the latest save plus a day-2 checkpoint file.
		Assert.True(Saved("SaveInBermuda.sib") && Saved("SaveInBermuda_002.sib"));
	}

	[Fact]
	public void TheDemoEndsOnTheFifthNightThenTheSaveIsDeletedAndTheGameOverButtonLeadsToTheMainMenu()
	{
		StartNewGameInCamp();
		FreezeStates();
		// The wreck's fruit pressed into water, enough for five nights
		Play("drag Alejandro_Standing(Clone) PlaneEntity/Slot0", "key Return", "wait 22", "key W", "wait 1", "click ConvertFruitBtn", "click WaterSuppliesPopup/CloseBtn", "wait 1");
		// Four PlayDay calls take day 1 to day 5.
		for (int day = 1; day < 5; day++)
			PlayDay();
		Assert.Contains("DayNumberLbl/FrontLbl: DAY 5", Screen);
		Assert.True(Saved("SaveInBermuda.sib"));

		string night = PlayDay();

		// PlayDay returns nothing for the fifth night: the demo ends before anything of that night
		// is shown.
		Assert.Equal("", night);
		Assert.Contains("[GameOverPopup]", Screen);
		Assert.Contains("FirstPart/TitleLbl: END OF THE DEMO", Screen);
		Assert.Contains("BuyBtn/Label: Buy the game", Screen);
		Assert.False(Saved("SaveInBermuda.sib"));
		Play("click MainMenuBtn", "wait 5");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void NoWaterLeftEndsTheGameAfterTheNightLog()
	{
		StartNewGameInCamp();
		FreezeStates();
		PlayDay();
		PlayDay();

		// With the states frozen, only the water can end the game, and the third night uses up the
		// last of it.
		string night = PlayDay();

		Assert.Contains("Water supplies: -5 (0 left)\n[b][FF0000]No more water: the survivors die of thirst!", night);
		Assert.Contains("[GameOverPopup]", Screen);
	}

	[Fact]
	public void EveryoneDeadEndsTheGameOnceTheDeathsAreShownAndTheirCausesAreStoredOnSteam()
	{
		// Clears the stats, so the counts read below come from this game alone.
		SteamUserStats.ResetAllStats(true);
		StartNewGameInCamp();

		Play("drag Alejandro_Standing(Clone) PlaneEntity/Slot0", "key Return", "wait 22", "key W", "wait 1", "click ConvertFruitBtn", "click WaterSuppliesPopup/CloseBtn", "wait 1");

		// No FreezeStates here, so the survivors die over these days. The four days' texts are
		// joined, so each death message is found whichever night it came.
		string nights = PlayDay() + PlayDay() + PlayDay() + PlayDay();

		Assert.All(CharacterEntity.__Characters, c => Assert.Contains("TitleLbl: DEATH IS UNAVOIDABLE\nDescScrollView/DescLbl: " + c._Name + " ", nights));
		Assert.Contains("[GameOverPopup]", Screen);
		foreach (string cause in new[] { "Hunger", "Fatigue", "Sickness", "Injury", "Depression" })
		{
			// For each cause, the stat equals the number of characters who died of it, and its
			// achievement is unlocked exactly when that number is above zero. For example, two
			// hunger deaths give HungerDeaths 2 and DeathHunger unlocked.
			int deaths, ofCause = CharacterEntity.__Characters.Count(c => c._DeathCause == cause);
			SteamUserStats.GetStat(cause + "Deaths", out deaths);
			Assert.Equal(new object[] { ofCause, ofCause > 0 }, new object[] { deaths, Achieved("Death" + cause) });
		}
		int total;
		SteamUserStats.GetStat("TotalDeaths", out total);
		// The five characters all died, so five deaths in all.
		Assert.Equal(5, total);
		// The stats are stored before the first achievement is logged as unlocked.
		Assert.Contains("StoreStats - success\nAchievement 'DeathHunger' unlocked!", Output.ToString());
	}
}
