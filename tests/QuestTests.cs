using System.Linq;
using UnityEngine;
using Xunit;

public class QuestTests : HostTest
{
	static string Quest { get { return QuestManager.Get()._CurrentQuestId; } }

	/// <summary>Checks the tutorial popup on screen, then closes it: the quest changes.</summary>
	void ReadTuto(string title)
	{
		Assert.Contains("TutoPopup/TitleLbl: " + title, Screen);
		Play("click TutoPopup/OkBtn", "wait 3");
	}

	[Fact]
	public void ANewGamesTutorialsFollowOneAnotherAsTheSurvivorsDoWhatTheyAsk()
	{
		StartNewGame();
		ClickThroughDialogue();
		// Sent elsewhere than the tutorial's camp element: the quest stays
		ReadTuto("The wreck");
		// Sent elsewhere than the tutorial's element, the quest doesn't move on.
		Play("drag Julia_Standing(Clone) JungleEntity/Slot0", "wait 1");
		Assert.Equal("TUTO_PLANE", Quest);

		Play("drag Alejandro_Standing(Clone) PlaneEntity/Slot0", "wait 1");
		ReadTuto("Research");
		Play("drag Winters_Standing(Clone) LibraryEntity/Slot0", "wait 1");
		ReadTuto("Exploration");
		// The jungle needing the least exploration, with no entity required.
		Room jungle = LevelData.Get().GetAllExplorableRooms(false).OrderBy(r => r._ExplorationNeededValue).First();
		Play("key J", "wait 1", "click " + TileOf(jungle), "click Map/CloseBtn", "wait 1", "drag Jacob_Standing(Clone) JungleEntity/Slot1", "wait 1");
		ReadTuto("Time goes by");
		Assert.Contains("QuestLbl: Advance time", Screen);

		AdvanceTime();
		ReadTuto("Crafting");
		// The fire camp's wood searched in the wreck; choosing it sends to the workshop, whose first craftsman asks for a new recipe
		for (int i = 0; i < 3 && Inventory.Get().GetItemQuantity("Wood") < 3; i++)
			AdvanceTime();
		Play("key C", "wait 1");
		// Clicked by the object found through its index, not by a name on screen.
		Host.Click(Object.FindObjectsOfType<CraftingRecipe>().First(r => r._Index == 0).gameObject);
		Play("click CraftingPopup/OkBtn", "wait 3");
		ReadTuto("The workshop");
		Play("drag Julia_Standing(Clone) WorkshopEntity/Slot0", "wait 1");
		ReadTuto("A new recipe");
		Play("key C", "wait 1", "click CraftingPopup/CloseBtn", "wait 3");
		ReadTuto("Water");
		Play("key W", "wait 1", "click WaterSuppliesPopup/CloseBtn", "wait 3");
		ReadTuto("Around the fire");
		Play("drag Jacob_Standing(Clone) FireCampEntity/Slot0", "drag Bob_Standing(Clone) FireCampEntity/Slot1", "wait 1");
		ReadTuto("Items");
		Play("click Winters_Standing(Clone)", "wait 1", "click CActionSlot1/CActionButton", "wait 1");
		// The slot is found by its item id.
		Host.Click(Object.FindObjectsOfType<ItemSlot>().First(s => s.AssignedItemId == "Coffee Cup").gameObject);
		Play("click UseItemPopup/OkBtn", "wait 3", "click ActionResultPopup/OkBtn", "wait 1");
		ReadTuto("The map");
		// The explored jungle, another area than the camp
		Play("key M", "wait 1", "click " + TileOf(jungle), "wait 3");
		ReadTuto("The night");
		Play("click BackToCampBtn", "wait 3");

		// The food shared at night, then the next day
		Assert.Contains("TutoPopup/TitleLbl: Sharing the food", PlayDay());
		ReadTuto("The fire's intensity");
		Play("key F", "wait 1", "click FireCampPopup/CloseBtn", "wait 3");
		ReadTuto("The jungle");
		// The first story quest, no tutorial: its change plays the quest animation alone
		Play("key M", "wait 1", "click " + TileOf(jungle), "wait 3");
		Assert.Equal("Q001_b", Quest);
		Assert.DoesNotContain("[TutoPopup]", Screen);
		Assert.Contains("QuestLbl: Find the other survivors' traces", Screen);
	}

	[Fact]
	public void AGameContinuedDuringTheFirstTutorialsShowsTheAdvanceButtonOnceTheQuestAllowsIt()
	{
		StartNewGame();
		ClickThroughDialogue();
		// Back to the main menu, then continued from the latest save while the tutorials are still
		// running.
		Play("click TutoPopup/OkBtn", "wait 3", "key Escape", "wait 1", "click OptionsPopup/MainMenuBtn", "wait 5", "click ContinueBtn", "wait 2", "click LatestSave", "wait 10");
		Assert.Equal("TUTO_PLANE", Quest);
		// The advance button stays hidden as long as the quest is TUTO_PLANE.
		Assert.False(Logic.Get().AdvanceTimeBtn.gameObject.activeInHierarchy);

		Play("drag Alejandro_Standing(Clone) PlaneEntity/Slot0", "wait 1", "click TutoPopup/OkBtn", "wait 3", "drag Winters_Standing(Clone) LibraryEntity/Slot0", "wait 1",
			"click TutoPopup/OkBtn", "wait 3", "drag Jacob_Standing(Clone) JungleEntity/Slot0", "wait 1");

		// The three tutorial steps done, TUTO_NEXT shows the advance button.
		Assert.Equal("TUTO_NEXT", Quest);
		Assert.True(Logic.Get().AdvanceTimeBtn.gameObject.activeInHierarchy);
	}

	[Fact]
	public void TheSkipTutoOptionOfTheMainMenuIsSavedAndNewGamesThenStartAtTheFirstQuest()
	{
		Host.Start("MainMenu");
		Play("wait 1", "click OptionsBtn", "wait 1", "hover SkipTutoToggle");
		Assert.Contains("Tooltip/TooltipLbl: New games start after the tutorials, at the first quest.", Screen);

		Play("click SkipTutoToggle", "key Escape", "wait 1");
		// Escape closes the options with the toggle's value saved.
		Assert.Equal(1, PlayerPrefs.GetInt("SkipTuto"));
		Play("click NewGameBtn", "wait 1", "click Slot0", "wait 2", "key Escape", "wait 8");
		ClickThroughDialogue();

		Assert.DoesNotContain("[TutoPopup]", Screen);
		// With tutorials skipped, the game starts at the first story quest and the advance button
		// shows at once.
		Assert.Contains("QuestLbl: Reach the nearest jungle", Screen);
		Assert.True(Logic.Get().AdvanceTimeBtn.gameObject.activeInHierarchy);
	}

	[Fact]
	public void ANightDialogueShowsItsSpeakersFacesGoesOnClickByClickThenItsResultsApply()
	{
		StartNewGameInCamp();
		// One dialogue a night, each once: the island's one (with results) comes within two nights
		for (int i = 0; i < 300 && !(Screen.Contains("[DialogPopup]") && Screen.Contains("SpeakerNameLbl: Jacob")); i++)
		{
			string screen = Screen;
			if (screen.Contains("[DialogPopup]")) Play("click Overlay");
			else if (screen.Contains("[WarningPopup]")) Play("click WarningPopup/ConfirmBtn");
			else if (screen.Contains("[ActionResultPopup]")) Play("click ActionResultPopup/OkBtn");
			else Play("key Return");
			Play("wait 0.5");
		}
		// Only this dialogue's faces: the speaker's and the listener's
		Assert.Equal(new[] { "Jacob_neutral", "Alejandro_neutral" }, Logic.Get().DialogPopup.GetComponentsInChildren<DialogExpressionAnim>().Select(f => f.name));

		// The line typed out (20 characters a second); a click shows it whole, the next one goes on
		Play("wait 0.2");
		Assert.Contains("DialogPopup/TextLbl: This", Screen);
		Assert.DoesNotContain("TextLbl: This island is strange. I heard noises in the jungle.", Screen);
		Play("click Overlay", "wait 0.2");
		Assert.Contains("DialogPopup/TextLbl: This island is strange. I heard noises in the jungle.\nDialogPopup/ClickToContinueLbl: Click to continue", Screen);
		// A second click moves on to the listener's line.
		Play("click Overlay", "wait 0.2");
		Assert.Contains("SpeakerNameLbl: Alejandro", Screen);
		int fruit = Inventory.Get().GetItemQuantity("Fruit");
		ClickThroughDialogue();

		Assert.Contains("ActionResultPopup/TitleLbl: Results of the discussion", Screen);
		Assert.Contains("Jacob's Depression goes from", Screen);
		// The dialogue's result adds between 1 and 3 fruit.
		Assert.InRange(Inventory.Get().GetItemQuantity("Fruit") - fruit, 1, 3);

		// Each dialogue plays once: the fire's the next night, none the night after
		PlayDay();
		Assert.Contains("SpeakerNameLbl: Winters", PlayDay());
		Assert.DoesNotContain("[DialogPopup]", PlayDay());
	}
}
