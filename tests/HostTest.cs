using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>A test that plays the game from the host, as a player would.</summary>
public abstract class HostTest : EngineTest
{
	/// <summary>
	/// Collects what the host writes (refused clicks, Steam calls) for the tests to search.
	/// </summary>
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
		// Escape skips the intro movie; the eight seconds cover loading the game scene.
		Play("wait 1", "click NewGameBtn", "wait 1", "click Slot0", "wait 2", "key Escape", "wait 8");
	}

	/// <summary>A new game with the tutorials skipped (the player's SkipTuto setting), in the camp after the first dialogue.</summary>
	protected void StartNewGameInCamp()
	{
		// Set before the main menu starts, since a new game reads it when it begins.
		PlayerPrefs.SetInt("SkipTuto", 1);
		StartNewGame();
		ClickThroughDialogue();
	}

	protected static bool Achieved(string id)
	{
		bool achieved;
		Steamworks.SteamUserStats.GetAchievement(id, out achieved);
		return achieved;
	}

	protected static CharacterEntity Character(string name) { return CharacterEntity.GetCharacter(name); }

	protected static string TileOf(Room room) { return string.Format("Tile_{0},{1}", room.MapPosition.x, room.MapPosition.y); }

	/// <summary>Enter (the warning confirmed), then what the time advance shows clicked through to its end, as a player would:
	/// results, trait discoveries, the night's dialogue, food sharing (Enter), the night log. Returns what the popups showed.</summary>
	protected string AdvanceTime()
	{
		var shown = new StringWriter();
		Play("key Return", "wait 1");
		// The warning only shows in some states, so it is confirmed only when present.
		if (Screen.Contains("[WarningPopup]")) Play("click WarningPopup/ConfirmBtn");
		// At most 80 steps, so a popup that never closes fails the test instead of hanging it. The
		// advance also stops once the scene leaves Game, as the radio's last call does.
		for (int i = 0; i < 80 && Scene == "Game" && DayManager.Get()._AdvancingTime; i++)
		{
			string screen = Screen;
			// Only trait and result popups are recorded; dialogues and food sharing are just
			// passed.
			if (screen.Contains("[TraitDiscoveredPopup]")) { shown.Write(screen); Play("click TraitDiscoveredPopup/OkBtn"); }
			else if (screen.Contains("[ActionResultPopup]")) { shown.Write(screen); Play("click ActionResultPopup/OkBtn"); }
			else if (screen.Contains("[DialogPopup]")) Play("click Overlay");
			else if (screen.Contains("[ShareTheFoodPopup]")) Play("key Return");
			Play("wait 1");
		}
		Play("wait 2");
		return shown.ToString();
	}

	/// <summary>Plays the day through as it stands: Enter at AM and PM (the warning confirmed), the night's dialogue clicked
	/// through, the food sharing ended with Enter, the popups and tutorials closed; up to the next day or the game over. Returns what the popups showed.</summary>
	protected string PlayDay()
	{
		var shown = new StringWriter();
		int day = DayManager.Get()._DayNumber;
		// At most 300 steps; it ends when the day number changes or a game over shows.
		for (int i = 0; i < 300 && DayManager.Get()._DayNumber == day; i++)
		{
			string screen = Screen;
			if (screen.Contains("[GameOverPopup]")) break;
			if (screen.Contains("[WarningPopup]")) Play("click WarningPopup/ConfirmBtn");
			else if (screen.Contains("[DialogPopup]")) { shown.Write(screen); Play("click Overlay"); }
			else if (screen.Contains("[TutoPopup]")) { shown.Write(screen); Play("click TutoPopup/OkBtn"); }
			else if (screen.Contains("[ShareTheFoodPopup]")) Play("key Return");
			else if (screen.Contains("[ActionResultPopup]")) { shown.Write(screen); Play("click ActionResultPopup/OkBtn"); }
			else Play("key Return");
			Play("wait 0.5");
		}
		Play("wait 3");
		return shown.ToString();
	}

	/// <summary>The nearest jungle holding that entity, chosen for exploration (J) and explored by three survivors.</summary>
	protected Room ExploreTheNearestJungleWith(string entity)
	{
		// The room with the least exploration needed counts as the nearest; First throws if no
		// jungle holds that entity.
		Room jungle = LevelData.Get().GetAllExplorableRooms(false).OrderBy(r => r._ExplorationNeededValue).First(r => r._Entities.Any(e => e.name == entity));
		Play("key J", "wait 1", "click " + TileOf(jungle), "click Map/CloseBtn", "wait 1", "drag Winters_Standing(Clone) JungleEntity/Slot0",
			"drag Julia_Standing(Clone) JungleEntity/Slot1", "drag Jacob_Standing(Clone) JungleEntity/Slot2", "wait 1");
		// Three survivors explore it within four advances at most.
		for (int i = 0; i < 4 && !jungle._IsExplored; i++)
			AdvanceTime();
		return jungle;
	}

	/// <summary>Clicks through the dialogue on screen to its end.</summary>
	protected void ClickThroughDialogue()
	{
		// At most 30 clicks, so a dialogue that never ends can't hang the test.
		for (int i = 0; i < 30 && Screen.Contains("[DialogPopup]"); i++)
			Play("click Overlay", "wait 0.5");
		Play("wait 2");
	}
	protected string Scene { get { return Engine.LoadedSceneName; } }
}
