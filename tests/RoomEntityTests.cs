using System.Collections.Generic;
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
		// Selecting the bush shows its action with the number of uses left.
		Play("click FruitBush/Colliders", "wait 1");
		Assert.Contains("CActionButton/NbUsesLbl: (x2)", Screen);
		Play("click CActionSlot0/CActionButton", "wait 1");
		Assert.Contains("[ActionActorsChoicePopup]", Screen);
		// Nobody chosen: OK can't be clicked; a choice shows its estimated result
		Play("click ActionActorsChoicePopup/OkBtn", "click Actor0");
		Assert.Contains("OkBtn can't be clicked", Output.ToString());
		// The expected estimate comes from the bush's own action for Alejandro, formatted with no
		// decimals like the label, so a change in the formula does not break the test.
		CAction harvest = jungle.GetEntity("FruitBush").GetComponentInChildren<CAction>();
		Assert.Contains("ResultText/ActionResultLbl: " + harvest.GetValueAfterAction(new List<CharacterEntity> { Character("Alejandro") }).ToString("f0"), Screen);
		// The stealth check, a fight maybe, the dynamic log, then the result
		Play("click ActionActorsChoicePopup/OkBtn", "wait 10");
		Assert.Contains("SequencedActionResultPopup/TitleLbl: Harvest fruits", Screen);
		Play("click SequencedActionResultPopup/OkBtn", "wait 5");
		Assert.True(Inventory.Get().GetItemQuantity("Fruit") > fruits);

		Play("click FruitBush/Colliders", "wait 1");
		Assert.Contains("CActionButton/NbUsesLbl: (x1)", Screen);
		// The last choice is reset: OK is off again
		Play("click CActionSlot0/CActionButton", "wait 1", "click ActionActorsChoicePopup/OkBtn");
		Assert.Contains("[ActionActorsChoicePopup]", Screen);
		Play("click Actor1", "click ActionActorsChoicePopup/OkBtn", "wait 10", "click SequencedActionResultPopup/OkBtn", "wait 5");
		// After its second and last use the bush is gone from the room's entities and from the
		// scene.
		Assert.Null(jungle.GetEntity("FruitBush"));
		Assert.Null(GameObject.Find("FruitBush"));
	}
}
