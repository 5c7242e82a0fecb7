using System.IO;
using UnityEngine;

/// <summary>A test that plays the game from the host, as a player would.</summary>
public abstract class HostTest : EngineTest
{
	protected readonly StringWriter Output = new StringWriter();
	protected readonly Host Host;

	protected HostTest()
	{
		Host = new Host(Output);
	}

	protected void Play(params string[] commands)
	{
		foreach (string command in commands)
			Host.Execute(command);
	}

	protected string Screen { get { return Host.Screen(); } }

	/// <summary>New game on the first slot from the main menu, the intro skipped, up to the first dialogue.</summary>
	protected void StartNewGame()
	{
		Host.Start("MainMenu");
		Play("wait 1", "click NewGameBtn", "wait 1", "click Slot0", "wait 2", "key Escape", "wait 8");
	}

	/// <summary>A new game with the tutorials skipped (the player's SkipTuto setting), in the camp after the first dialogue.</summary>
	protected void StartNewGameInCamp()
	{
		PlayerPrefs.SetInt("SkipTuto", 1);
		StartNewGame();
		ClickThroughDialogue();
	}

	protected static CharacterEntity Character(string name) { return CharacterEntity.GetCharacter(name); }

	/// <summary>Clicks through the dialogue on screen to its end.</summary>
	protected void ClickThroughDialogue()
	{
		for (int i = 0; i < 30 && Screen.Contains("[DialogPopup]"); i++)
			Play("click Overlay", "wait 0.5");
		Play("wait 2");
	}
	protected string Scene { get { return Engine.LoadedSceneName; } }
}
