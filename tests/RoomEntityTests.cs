using System.Linq;
using UnityEngine;
using Xunit;

public class RoomEntityTests : HostTest
{
	/// <summary>Enter (through the warning), then clicks through what the time advance shows (results, night dialogue, food sharing, night log) to its end.</summary>
	void AdvanceTime()
	{
		Play("key Return", "wait 1");
		if (Screen.Contains("[WarningPopup]")) Play("click WarningPopup/ConfirmBtn");
		for (int i = 0; i < 60 && DayManager.Get()._AdvancingTime; i++)
		{
			string screen = Screen;
			if (screen.Contains("[ActionResultPopup]")) Play("click ActionResultPopup/OkBtn");
			else if (screen.Contains("[DialogPopup]")) Play("click Overlay");
			else if (screen.Contains("[ShareTheFoodPopup]")) Play("key Return");
			Play("wait 1");
		}
		Play("wait 2");
	}

	[Fact]
	public void AnExploredJunglesBushIsHarvestedByChosenActorsShowsItsUsesLeftAndGoesAwayAfterTheLast()
	{
		StartNewGameInCamp();
		// The nearest jungle with a fruit bush (two uses, actors to choose)
		Room jungle = LevelData.Get().GetAllExplorableRooms(false).OrderBy(r => r._ExplorationNeededValue).First(r => r._Entities.Any(e => e.name == "FruitBush"));
		string tile = string.Format("Tile_{0},{1}", jungle.MapPosition.x, jungle.MapPosition.y);
		Play("key J", "wait 1", "click " + tile, "click Map/CloseBtn", "wait 1", "drag Alejandro_Standing(Clone) JungleEntity/Slot0",
			"drag Winters_Standing(Clone) JungleEntity/Slot1", "drag Julia_Standing(Clone) JungleEntity/Slot2", "wait 1");
		for (int i = 0; i < 4 && !jungle._IsExplored; i++)
			AdvanceTime();
		Play("key M", "wait 1", "click " + tile, "wait 3");
		Assert.Same(jungle, Logic.Get().CurrentRoom);

		int fruits = Inventory.Get().GetItemQuantity("Fruit");
		Play("click FruitBush/Colliders", "wait 1");
		Assert.Contains("CActionButton/NbUsesLbl: (x2)", Screen);
		Play("click CActionSlot0/CActionButton", "wait 1");
		Assert.Contains("[ActionActorsChoicePopup]", Screen);
		// The stealth check, a fight maybe, the dynamic log, then the result
		Play("click Actor0", "click ActionActorsChoicePopup/OkBtn", "wait 10");
		Assert.Contains("SequencedActionResultPopup/TitleLbl: Harvest fruits", Screen);
		Play("click SequencedActionResultPopup/OkBtn", "wait 5");
		Assert.True(Inventory.Get().GetItemQuantity("Fruit") > fruits);

		Play("click FruitBush/Colliders", "wait 1");
		Assert.Contains("CActionButton/NbUsesLbl: (x1)", Screen);
		Play("click CActionSlot0/CActionButton", "wait 1", "click Actor1", "click ActionActorsChoicePopup/OkBtn", "wait 10", "click SequencedActionResultPopup/OkBtn", "wait 5");
		Assert.Null(jungle.GetEntity("FruitBush"));
		Assert.Null(GameObject.Find("FruitBush"));
	}
}
