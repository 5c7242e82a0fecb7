/*
 * Each test starts a new game with the tutorials skipped and the first dialogue clicked through,
 * then plays host commands (drag, click, key, wait) and checks the result both on the game's
 * objects and in the Screen text, which lists labels as "object/label: text" lines. Assignments
 * are checked through EntityOf, which names the camp entity that owns a character's current slot.
 * The "wait" after each move lets frames run before anything is read.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CampTests : HostTest
{
	/// <summary>
	/// Goes from the character to its current slot and then to that slot's owning entity, so it
	/// throws when the character has no slot.
	/// </summary>
	static string EntityOf(string character) { return Character(character).CurrentSlot.OwnerEntity.name; }

	[Fact]
	public void DraggingOntoASlotAssignsTheCharacterAndAnOccupiedSlotSwapsThem()
	{
		StartNewGameInCamp();
		// Kept before any move so the swap can be checked by identity: the character pushed out of
		// the plane slot must land in this exact slot.
		CampEntitySlot wintersSlot = Character("Winters").CurrentSlot;

		Play("drag Alejandro_Standing(Clone) PlaneEntity/Slot0", "wait 1");
		Assert.Equal("PlaneEntity", EntityOf("Alejandro"));
		// The entity's HUD has to show the action and skill that the new occupant takes on.
		Assert.Contains("PlaneEntityHud/ActionNameLbl: Search the wreck\nSkill/SkillNameLbl: SCAVENGING", Screen);

		// The target slot is already taken, so this drag exchanges the two characters rather than
		// stacking them.
		Play("drag Winters_Standing(Clone) PlaneEntity/Slot0", "wait 1");
		Assert.Equal("PlaneEntity", EntityOf("Winters"));
		Assert.Same(wintersSlot, Character("Alejandro").CurrentSlot);
	}

	[Fact]
	public void RightClickPicksUpAndAClickOnASlotDrops()
	{
		StartNewGameInCamp();

		// A right click picks the character up and a left click on a slot drops it, with no drag
		// involved.
		Play("click Julia_Standing(Clone) right", "wait 1", "click LibraryEntity/Slot0", "wait 1");

		Assert.Equal("LibraryEntity", EntityOf("Julia"));
	}

	[Fact]
	public void SendBackActionAndBackspaceReturnCharactersToTheFire()
	{
		StartNewGameInCamp();
		Play("drag Alejandro_Standing(Clone) PlaneEntity/Slot0", "wait 1", "drag Julia_Standing(Clone) LibraryEntity/Slot0", "wait 1");

		Play("click Alejandro_Standing(Clone)", "wait 1");
		Assert.Contains("SEND BACK [CAMPFIRE]", Screen);
		// Action slot 4 is expected to hold the send-back action whose label was just checked on
		// screen.
		Play("click CActionSlot4/CActionButton", "wait 1");
		Assert.Equal("FireCampEntity", EntityOf("Alejandro"));

		Play("key Backspace", "wait 1");
		// Checked over every character, not only the two that were moved, since Backspace returns
		// the whole group.
		Assert.All(CharacterEntity.__Characters, c => Assert.True(Logic.Get().CampRoom.IsCharacterInADefaultSlot(c)));
	}

	[Fact]
	public void AdvancingTimeRunsTheOccupiedCampEntitiesActionsThenMovesToAfternoon()
	{
		StartNewGameInCamp();
		Play("drag Alejandro_Standing(Clone) PlaneEntity/Slot0", "drag Winters_Standing(Clone) PlaneEntity/Slot1", "drag Julia_Standing(Clone) LibraryEntity/Slot0",
			"drag Jacob_Standing(Clone) WorkshopEntity/Slot0", "wait 1");
		// With no recipe picked, the manned workshop has nothing to run, so the warning must name
		// its character along with the one left unassigned.
		Assert.False(Logic.Get().CampRoom.GetCampEntity("WorkshopEntity")._NeedsToExecuteAction);

		Play("key Return", "wait 1");
		Assert.Contains("[WarningPopup]", Screen);
		Assert.Contains("nothing to do: Jacob, Bob.", Screen);
		Play("click WarningPopup/ConfirmBtn", "wait 3");
		Assert.Contains("GenericTweeningInfo(Clone)/NameLbl: +", Screen);
		Assert.Contains("HUD/ClickToSkipLbl: Click to skip", Screen);
		// Any click while the log plays turns on skip mode; a click on a character is enough, and
		// the skip prompt then disappears.
		Play("click Bob_Standing(Clone)");
		Assert.True(EffectsLog.Get()._DynamicLogSkipMode);
		Assert.DoesNotContain("Click to skip", Screen);
		Play("wait 20");

		Assert.Contains("TimeOfDayLbl/FrontLbl: PM", Screen);
		Assert.True(Inventory.Get().GetItemQuantity("Stone") > 0);
		// Two characters sat on the plane entity, so its action is expected to count two uses.
		Assert.Equal(2, Logic.Get().CampRoom.GetCampEntity("PlaneEntity")._Action.NbUses);
		// Accepts either sign of research progress: a value above zero, or an index past the
		// starting recipe.
		Assert.True(Crafting.Get()._CurrentResearchValue > 0f || Crafting.Get()._CurrentResearchIndex > DataLookup.__CRAFTING_RESEARCH_START_INDEX);
	}

	[Fact]
	public void ActionWheelListsTheCharactersActionsAndUsingAnItemGoesThroughTheItemChoice()
	{
		StartNewGameInCamp();
		// One advance with a character searching the wreck runs first, and the cup count is read
		// after it, so the later check measures exactly the one cup that gets used.
		Play("drag Alejandro_Standing(Clone) PlaneEntity/Slot0", "wait 1", "key Return", "wait 1", "click WarningPopup/ConfirmBtn", "wait 20");
		int cups = Inventory.Get().GetItemQuantity("Coffee Cup");

		Play("click Winters_Standing(Clone)", "wait 1");
		Assert.Contains("[CActionsPopup]", Screen);
		Assert.Contains("CActionButton/Lbl: Talk", Screen);
		// This action must run without opening the popup for choosing other actors.
		Play("click CActionSlot2/CActionButton", "wait 1");
		Assert.DoesNotContain("[ActionActorsChoicePopup]", Screen);

		Play("click CActionSlot1/CActionButton", "wait 1");
		Assert.Contains("[UseItemPopup]", Screen);
		// The cup's slot is found by its assigned item id and clicked as a GameObject, because the
		// popup's slots carry no item name in their path.
		ItemSlot cup = Object.FindObjectsOfType<ItemSlot>().First(s => s.AssignedItemId == "Coffee Cup");
		Host.Click(cup.gameObject);
		Play("click UseItemPopup/OkBtn", "wait 3");

		Assert.Contains("[ActionResultPopup]", Screen);
		Assert.Equal(cups - 1, Inventory.Get().GetItemQuantity("Coffee Cup"));
	}
}
