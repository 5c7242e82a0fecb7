/*
 * The constructor starts MainMenu and waits a second, so each test begins on the main screen.
 * Scene changes are read through Engine.LoadedSceneName, with waits equal to the intro or credits
 * duration plus a margin. PlayerPrefs set beforehand stand for what a completed game records.
 */
using UnityEngine;
using Xunit;

public class MenuTests : HostTest
{
	public MenuTests()
	{
		Host.Start("MainMenu");
		Play("wait 1");
	}

	[Fact]
	public void NewGameOnAnEmptySlotPlaysTheIntroThenLoadsTheGame()
	{
		Play("click NewGameBtn", "wait 1");
		Assert.Contains("Profile 1\nEmpty", Screen);

		Play("click Slot0", "wait 2");

		Assert.Equal("Intro", Scene);
		Assert.Equal(0, PlayerPrefs.GetInt("LoadProfileIndex"));
		// -2 is the checkpoint index recorded for a new game on an empty slot, as opposed to a
		// loaded save.
		Assert.Equal(-2, PlayerPrefs.GetInt("LoadCheckpointIndex"));
		Play("wait " + (Scenes.__INTRO_MOVIE_DURATION + 3f));
		Assert.Equal("Game", Scene);
		Assert.False(SaveManager.Get()._IsLoadedGame);
	}

	[Fact]
	public void OptionsPanelOpensThenEscapeGoesBackToTheMainMenu()
	{
		Play("click OptionsBtn", "wait 1");
		Assert.Contains("OPTIONS", Screen);
		Assert.DoesNotContain("New game", Screen);

		Play("key Escape", "wait 1");

		Assert.DoesNotContain("OPTIONS", Screen);
		Assert.Contains("New game", Screen);
	}

	[Fact]
	public void CreditsScrollToTheirEndThenReturnToTheMainMenu()
	{
		Play("click CreditsBtn", "wait 2");
		Assert.Equal("Credits", Scene);
		Assert.DoesNotContain("You saved the castaways!", Screen);

		Play("wait " + (Scenes.__CREDITS_SCROLL_DURATION + 2f));

		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void AfterACompletedGameTheOutroLeadsToTheUpgradedCreditsWhichCantBeSkipped()
	{
		// The values a completed game writes; they make the outro lead to the upgraded credits.
		PlayerPrefs.SetInt("ComingFromMenu", 0);
		PlayerPrefs.SetInt("CreditsUpg", 1);
		Host.Start("Outro");
		Play("wait " + (Scenes.__INTRO_MOVIE_DURATION + 3f));

		Assert.Equal("Credits", Scene);
		Assert.Contains("You saved the castaways!", Screen);
		// Unlike the plain credits in the next test, the upgraded ones ignore Escape.
		Play("key Escape", "wait 2");
		Assert.Equal("Credits", Scene);
	}

	[Fact]
	public void EscapeSkipsTheCredits()
	{
		Play("click CreditsBtn", "wait 2", "key Escape", "wait 2");

		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void QuitButtonEndsTheProgram()
	{
		Play("click QuitBtn");

		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void EscapeOnTheMainScreenEndsTheProgram()
	{
		Play("key Escape");

		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void EscapeSkipsTheIntroMovie()
	{
		Host.Start("Intro");
		Play("wait 0.5", "key Escape", "wait 2");

		// Escape ends the intro early and leaves Game as the next scene to load.
		Assert.Equal("Game", PlayerPrefs.GetString("SceneToLoad"));
	}
}
