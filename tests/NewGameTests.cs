/*
 * Starts new games from the main menu and checks the camp's first state: five characters in their
 * default slots, the camp as the current room, explorable rooms, and the opening dialogue,
 * followed by the first quest tutorial. A second test clears the start dialogue to check that a
 * game without one still takes input.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NewGameTests : HostTest
{
	[Fact]
	public void NewGameOpensTheCampPlaysTheFirstDialogueThenShowsTheFirstQuestAndItsTutorial()
	{
		StartNewGame();

		Assert.Equal("Game", Scene);
		// All five characters have to sit in the camp's default slots when the game opens.
		Assert.Equal(5, CharacterEntity.__Characters.Count(c => c.CurrentSlot != null && Logic.Get().CampRoom.IsCharacterInADefaultSlot(c)));
		Assert.Same(Logic.Get().CampRoom, Logic.Get().CurrentRoom);
		Assert.True(LevelData.Get().GetAllExplorableRooms(false).Count > 0);
		Assert.Contains("[DialogPopup]", Screen);
		Assert.Contains("SpeakerNameLbl: Alejandro", Screen);

		ClickThroughDialogue();

		Assert.Contains("[TutoPopup]", Screen);
		Assert.Contains("TitleLbl: The wreck", Screen);
		Play("click TutoPopup/OkBtn", "wait 3");
		Assert.Contains("QuestLbl: Search the plane's wreck", Screen);
		Play("key I", "wait 1");
		Assert.Contains("[InventoryPopup]", Screen);
	}

	[Fact]
	public void WithoutAStartDialogueTheNewGameStillStartsAndTakesInput()
	{
		PlayerPrefs.SetInt("SkipTuto", 1);
		Host.Start("MainMenu");
		Play("wait 1", "click NewGameBtn", "wait 1", "click Slot0", "wait 2", "key Escape");
		// Runs frames one at a time, at most 400, until the Game scene is loaded, so the start
		// dialogue can be cleared before the remaining waits let the game reach it.
		for (int i = 0; i < 400 && Scene != "Game"; i++)
			Engine.Frame();
		// The Game scene's Logic, as its inspector leaves it by default
		Logic.Get().StartDialogue = DialoguerDialogues.None;
		Play("wait 8");

		Assert.DoesNotContain("[DialogPopup]", Screen);
		Play("key I", "wait 1");
		Assert.Contains("[InventoryPopup]", Screen);
	}
}
