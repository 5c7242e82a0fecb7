using System.Linq;
using UnityEngine;
using Xunit;

public class QuestTests : HostTest
{
	static string Quest { get { return QuestManager.Get()._CurrentQuestId; } }

	[Fact]
	public void ANewGamesTutorialsFollowOneAnotherAsTheSurvivorsAreSentWhereTheyPoint()
	{
		StartNewGame();
		ClickThroughDialogue();
		Assert.Contains("TutoPopup/TitleLbl: The wreck", Screen);
		// Sent elsewhere than the tutorial's camp element: the quest stays
		Play("click TutoPopup/OkBtn", "wait 3", "drag Julia_Standing(Clone) JungleEntity/Slot0", "wait 1");
		Assert.Equal("TUTO_PLANE", Quest);

		Play("drag Alejandro_Standing(Clone) PlaneEntity/Slot0", "wait 1");
		Assert.Contains("TutoPopup/TitleLbl: Research", Screen);
		Play("click TutoPopup/OkBtn", "wait 3", "drag Winters_Standing(Clone) LibraryEntity/Slot0", "wait 1");
		Assert.Contains("TutoPopup/TitleLbl: Exploration", Screen);
		Play("click TutoPopup/OkBtn", "wait 3", "drag Jacob_Standing(Clone) JungleEntity/Slot1", "wait 1");
		Assert.Contains("TutoPopup/TitleLbl: Time goes by", Screen);
		Play("click TutoPopup/OkBtn", "wait 3");
		Assert.Contains("QuestLbl: Advance time", Screen);

		Play("key Return", "wait 1", "click WarningPopup/ConfirmBtn", "wait 25");
		Assert.Contains("TutoPopup/TitleLbl: Crafting", Screen);
		Assert.Equal("TUTO_CRAFT", Quest);
	}

	[Fact]
	public void TheSkipTutoOptionOfTheMainMenuIsSavedAndNewGamesThenStartAtTheFirstQuest()
	{
		Host.Start("MainMenu");
		Play("wait 1", "click OptionsBtn", "wait 1", "hover SkipTutoToggle");
		Assert.Contains("Tooltip/TooltipLbl: New games start after the tutorials, at the first quest.", Screen);

		Play("click SkipTutoToggle", "key Escape", "wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("SkipTuto"));
		Play("click NewGameBtn", "wait 1", "click Slot0", "wait 2", "key Escape", "wait 8");
		ClickThroughDialogue();

		Assert.DoesNotContain("[TutoPopup]", Screen);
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

		// A click shows the whole line, the next one goes on
		Play("click Overlay", "wait 0.2");
		Assert.Contains("DialogPopup/TextLbl: This island is strange. I heard noises in the jungle.\nDialogPopup/ClickToContinueLbl: Click to continue", Screen);
		Play("click Overlay", "wait 0.2");
		Assert.Contains("SpeakerNameLbl: Alejandro", Screen);
		int fruit = Inventory.Get().GetItemQuantity("Fruit");
		ClickThroughDialogue();

		Assert.Contains("ActionResultPopup/TitleLbl: Results of the discussion", Screen);
		Assert.Contains("Jacob's Depression goes from", Screen);
		Assert.InRange(Inventory.Get().GetItemQuantity("Fruit") - fruit, 1, 3);
	}
}
