/*
 * Checks saving and loading through the menus: quitting to the menu, then Continue; loading an
 * older checkpoint, which deletes the later saves; starting a new game on a profile that already
 * has saves; and an explored area that comes back as its entities left it. Snapshot writes most of
 * the game's state as text, so a loaded game is compared whole with the state it was saved from.
 * SaveFiles gives the .sib file names in a fixed order, so lists of files compare as arrays.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests : HostTest
{
	/// <summary>
	/// Ordinal order puts "SaveInBermuda.sib" before "SaveInBermuda_002.sib", because '.' sorts
	/// before '_'.
	/// </summary>
	string[] SaveFiles() { return Directory.GetFiles(DataFolder, "*.sib", SearchOption.AllDirectories).Select(Path.GetFileName).OrderBy(f => f, System.StringComparer.Ordinal).ToArray(); }

	/// <summary>What a save holds, read from the game: time, water, fire, plane, quest, flags, inventory, crafting, dialogues,
	/// rooms and characters (slots, states, level, skills, opinions, traits).</summary>
	static string Snapshot()
	{
		Logic logic = Logic.Get();
		FireCampEntity fire = (FireCampEntity)logic.CampRoom.GetCampEntity("FireCampEntity");
		CampEntityAction plane = logic.CampRoom.GetCampEntity("PlaneEntity")._Action;
		Crafting craft = Crafting.Get();
		var text = new StringWriter();
		// A plane with no action left writes 0 uses, and no area being explored writes "-", so
		// these cases still compare.
		text.WriteLine("{0} {1} water {2} fire {3} plane {4} quest {5} exploring {6}", DayManager.Get()._DayNumber, DayManager.Get()._TimeOfDay, WaterSupplies.Get().Value,
			fire.Intensity, plane == null ? 0 : plane.NbUses, QuestManager.Get()._CurrentQuestIndex, logic.CurrentlyExploredRoom == null ? "-" : logic.CurrentlyExploredRoom.name);
		// Only the names of the raised flags.
		text.WriteLine(string.Join(",", GameFlags.Get().Flags.Where(f => f.value).Select(f => f.Name)));
		text.WriteLine(string.Join(",", Inventory.Get()._Entries.Select(e => e.ItemId + "x" + e.Quantity)));
		text.WriteLine("research {0}:{1} craft {2}:{3} dialogues {4}", craft._CurrentResearchIndex, craft._CurrentResearchValue, craft.CurrentlySelectedCraftableElementIndex,
			string.Join(",", craft._CraftingValues), string.Join(",", DataLookup.GetAlreadyPlayedDialoguesIds().Keys));
		// Null rooms are skipped. Each room writes its name, explored and needed values, and the
		// names of the entities left in it.
		foreach (Room room in LevelData.Get()._Rooms)
			if (room != null) text.WriteLine("{0} {1}/{2} {3}", room.name, room.ExploredValue, room._ExplorationNeededValue, string.Join(",", room._Entities.Select(e => e.name)));
		foreach (CharacterEntity c in CharacterEntity.__Characters)
			text.WriteLine("{0} {1} dead {2} states {3} lvl {4}:{5}:{6} skills {7} opinions {8} traits {9}", c.Name, c.CurrentSlot == null ? "-" : c.CurrentSlot.Name, c._IsDead,
				string.Join(",", c.HungerStateValue, c.FatigueStateValue, c.SicknessStateValue, c.InjuryStateValue, c.DepressionStateValue), c._Level, c._Xp, c._SkillPointsToDistribute,
				string.Join(",", GameAssets.__Skills.Select(s => c.GetSkillOriginalValue(s))), string.Join(",", GameAssets.__CHARACTERS.Select(o => c.GetOpinionValue(o))), string.Join(",", c._TraitsIds));
		return text.ToString();
	}

	[Fact]
	public void QuittingToTheMenuSavesAndContinueBringsTheCampBackAsItWas()
	{
		StartNewGameInCamp();
		Play("drag Alejandro_Standing(Clone) PlaneEntity/Slot0", "drag Julia_Standing(Clone) LibraryEntity/Slot0", "wait 1");
		PlayDay();
		// Day 2: the fire camp to craft by two craftsmen, an area to explore
		Play("key C", "wait 1");
		Host.Click(Object.FindObjectsOfType<CraftingRecipe>().First(r => r._Index == 0).gameObject);
		Room jungle = LevelData.Get().GetAllExplorableRooms(false).OrderBy(r => r._ExplorationNeededValue).First();
		Play("click CraftingPopup/OkBtn", "wait 1", "drag Jacob_Standing(Clone) WorkshopEntity/Slot0", "drag Bob_Standing(Clone) WorkshopEntity/Slot1", "key J", "wait 1",
			"click " + TileOf(jungle), "click Map/CloseBtn", "wait 1", "drag Winters_Standing(Clone) JungleEntity/Slot0", "wait 1");
		PlayDay();
		// Day 3 PM, after its autosave: what only the save on quit keeps
		AdvanceTime();
		Play("drag Alejandro_Standing(Clone) JungleEntity/Slot1", "wait 1");
		// Taken after the last change, right before quitting, so the comparison covers what the
		// quit save alone holds.
		string played = Snapshot();

		Play("key Escape", "wait 1", "click OptionsPopup/MainMenuBtn", "wait 5");
		Assert.Equal("MainMenu", Scene);
		Play("click ContinueBtn", "wait 2", "click LatestSave", "wait 10");

		Assert.Equal("Game", Scene);
		Assert.True(SaveManager.Get()._IsLoadedGame);
		Assert.Contains("DayNumberLbl/FrontLbl: DAY 3\nDayNumberLbl/BackLbl: DAY 3\nTimeOfDayLbl/FrontLbl: PM", Screen);
		// The reloaded game matches the whole snapshot, line by line.
		Assert.Equal(played, Snapshot());
		Assert.Equal("JungleEntity", Character("Alejandro").CurrentSlot.OwnerEntity.name);
		Assert.Equal(jungle.MapPosition, Logic.Get().CurrentlyExploredRoom.MapPosition);
		// The fire built on day 2 came back lit, burnt down by one night
		float fire = ((FireCampEntity)Logic.Get().CampRoom.GetCampEntity("FireCampEntity")).Intensity;
		Assert.True(GameFlags.Get().GetFlag("FireCamp").value && fire > 0f && fire < FireCampEntity.__MAX_INTENSITY);
		Assert.True(Crafting.Get()._CurrentResearchIndex > DataLookup.__CRAFTING_RESEARCH_START_INDEX);
		// The latest save plus the checkpoints of days 2 and 3: quitting adds no file of its own.
		Assert.Equal(new[] { "SaveInBermuda.sib", "SaveInBermuda_002.sib", "SaveInBermuda_003.sib" }, SaveFiles());
	}

	[Fact]
	public void ContinueListsTheProfilesSavesAndAnOlderCheckpointLoadsOnceConfirmedDeletingTheLaterSaves()
	{
		StartNewGameInCamp();
		Play("drag Alejandro_Standing(Clone) PlaneEntity/Slot0", "wait 1");
		PlayDay();
		string dayTwo = Snapshot();
		// Goes on to day 3, so a checkpoint later than day 2's exists to be deleted.
		PlayDay();

		// The program started again
		Host.Start("MainMenu");
		Play("wait 1", "click ContinueBtn", "wait 2", "click Slot0", "wait 1");
		Assert.Contains("Slot0/Label: Profile 1\nDay 3 - 5 survivors", Screen);
		Assert.Contains("LatestSave/Label: Latest save\nDay 3 - 5 survivors", Screen);
		Assert.Contains("Checkpoint3/Label: Day 3 - 5 survivors", Screen);
		Assert.Contains("Checkpoint2/Label: Day 2 - 5 survivors", Screen);
		Play("click Checkpoint2", "wait 1");
		Assert.Contains("ConfirmationPanel/DescLbl: The saves made after this checkpoint will be deleted. Load it?", Screen);
		Play("click ConfirmationPanel/BackBtn", "wait 1");
		Assert.DoesNotContain("ConfirmationPanel/DescLbl", Screen);
		// Back deletes nothing: all three files remain.
		Assert.Equal(3, SaveFiles().Length);

		Play("click Checkpoint2", "wait 1", "click ConfirmationPanel/OkBtn", "wait 10");

		Assert.Equal("Game", Scene);
		// The chosen checkpoint's number is kept in the prefs for the game scene.
		Assert.Equal(2, PlayerPrefs.GetInt("LoadCheckpointIndex"));
		// Only checkpoint 2's file remains: the latest save and the day-3 checkpoint are gone.
		Assert.Equal(new[] { "SaveInBermuda_002.sib" }, SaveFiles());
		Assert.Equal(dayTwo, Snapshot());
	}

	[Fact]
	public void NewGameOnAUsedSlotAsksFirstThenBackKeepsItsSavesAndOkStartsOverThere()
	{
		StartNewGameInCamp();
		// Closing the program saves the game
		Play("quit");
		Host.Start("MainMenu");
		Play("wait 1", "click NewGameBtn", "wait 1", "click Slot0", "wait 1");
		Assert.Contains("ConfirmationPanel/DescLbl: All the saves of this profile will be deleted. Start a new game?", Screen);

		Play("click ConfirmationPanel/BackBtn", "wait 1");
		Assert.DoesNotContain("ConfirmationPanel/DescLbl", Screen);
		Assert.Contains("Slot0/Label: Profile 1\nDay 1 - 5 survivors", Screen);
		// Quitting on day 1 leaves the latest save alone, with no checkpoint yet.
		Assert.Equal(new[] { "SaveInBermuda.sib" }, SaveFiles());

		Play("click Slot0", "wait 1", "click ConfirmationPanel/OkBtn", "wait 2");

		Assert.Equal("Intro", Scene);
		// A new game stores -2 as the checkpoint index and deletes all of the profile's saves.
		Assert.Equal(-2, PlayerPrefs.GetInt("LoadCheckpointIndex"));
		Assert.Empty(SaveFiles());
	}

	[Fact]
	public void AnExploredAreaComesBackWithWhatItsEntitiesHaveLeft()
	{
		StartNewGameInCamp();
		Room jungle = ExploreTheNearestJungleWith("FruitBush");
		string tile = TileOf(jungle);
		// One of the bush's two harvests
		Play("key M", "wait 1", "click " + tile, "wait 3", "click FruitBush/Colliders", "wait 1", "click CActionSlot0/CActionButton", "wait 1",
			"click Actor0", "click ActionActorsChoicePopup/OkBtn", "wait 10", "click SequencedActionResultPopup/OkBtn", "wait 5");

		Play("quit");
		Host.Start("MainMenu");
		Play("wait 1", "click ContinueBtn", "wait 2", "click LatestSave", "wait 10", "key M", "wait 1", "click " + tile, "wait 3", "click FruitBush/Colliders", "wait 1");

		Assert.Equal(jungle.MapPosition, Logic.Get().CurrentRoom.MapPosition);
		// The reloaded bush keeps one of its two uses.
		Assert.Contains("CActionButton/NbUsesLbl: (x1)", Screen);
	}
}
