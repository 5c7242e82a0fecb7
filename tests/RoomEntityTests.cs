using UnityEngine;
using Xunit;

public class RoomEntityTests : HostTest
{
	[Fact]
	public void AnExploredJunglesBushIsHarvestedByChosenActorsShowsItsUsesLeftAndGoesAwayAfterTheLast()
	{
		StartNewGameInCamp();
		// The nearest jungle with a fruit bush (two uses, actors to choose)
		Room jungle = ExploreTheNearestJungleWith("FruitBush");
		Play("key M", "wait 1", "click " + TileOf(jungle), "wait 3");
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
