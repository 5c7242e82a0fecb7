/*
 * These tests drive exploration and area travel from end to end through HostTest's input driver.
 * Play sends keys, clicks, drags and waits, and the asserts read the Screen text, the Output log
 * and the game's singletons. Each test starts a new game in camp. GoTo travels through the map,
 * and the debug helper opens every area at once. Where a skill check is random, the test reads the
 * logged FAIL or SUCCESS first and then asserts the matching outcome, so both branches pass.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : HostTest
{
	static Room AreaWith(params string[] entities)
	{
		// _Rooms holds null cells, so they are skipped. The result is the first room whose entity
		// names include every requested name, and First throws if no room matches.
		return LevelData.Get()._Rooms.Cast<Room>().First(r => r != null && entities.All(e => r._Entities.Any(x => x.name == e)));
	}

	/// <summary>The game's debug keys: Pause turns them on (one switch for the whole program: a previous game may have left it on), then F5 explores every area.</summary>
	void ExploreAllAreas()
	{
		Play("key Pause", "key F5");
		// If explorable areas still remain, the switch was already on and the first Pause turned
		// it off, so the pair is pressed again.
		if (LevelData.Get().GetAllExplorableRooms(false).Count > 0) Play("key Pause", "key F5");
	}

	/// <summary>
	/// M opens the map and a click on the room's tile starts travel; the three-second wait lets the
	/// travel finish before the caller asserts.
	/// </summary>
	void GoTo(Room room) { Play("key M", "wait 1", "click " + TileOf(room), "wait 3"); }

	[Fact]
	public void ExplorationModeChoosesAnAreaTimeAdvancesExploreItThenTheMapTravelsThereAndBackToCampReturns()
	{
		StartNewGameInCamp();
		// An area with another one behind it
		Room jungle = LevelData.Get().GetAllExplorableRooms(false).First(r => LevelData.Get()._Rooms.Cast<Room>().Any(n => n != null && !n._IsExplorable && !n._IsExplored
			&& Vector2.Distance(n.MapPosition, r.MapPosition) == 1f));
		// This uses the same condition that chose jungle: a closed, unexplored room exactly one
		// map unit away. So a match exists.
		Room beyond = LevelData.Get()._Rooms.Cast<Room>().First(n => n != null && !n._IsExplorable && !n._IsExplored && Vector2.Distance(n.MapPosition, jungle.MapPosition) == 1f);

		Play("key J", "wait 1", "click " + TileOf(jungle), "click Map/CloseBtn", "wait 1");
		// Before any time passes, the gauge shows the area's name, its map coordinates and 0%.
		Assert.Contains(string.Format("ExplorationGauge/NameLbl: JUNGLE [{0},{1}]\nExplorationGauge/ValueLbl: 0%", jungle.MapPosition.x, jungle.MapPosition.y), Screen);
		Play("drag Alejandro_Standing(Clone) JungleEntity/Slot0", "drag Winters_Standing(Clone) JungleEntity/Slot1", "drag Julia_Standing(Clone) JungleEntity/Slot2", "wait 1");
		AdvanceTime();
		Play("key M", "wait 1");
		// The tile label shows the floored percentage, so 37.8 appears as 37%.
		Assert.Contains(TileOf(jungle) + "/ExplorationStatusLbl: " + Mathf.FloorToInt(jungle._ExploredValuePercentage) + "%", Screen);
		Play("click Map/CloseBtn", "wait 1");

		// Up to four more time steps are allowed; if the area is still unexplored, the next assert
		// fails.
		for (int i = 0; i < 4 && !jungle._IsExplored; i++)
			AdvanceTime();
		Assert.True(jungle._IsExplored);
		// The area behind it opens to exploration
		Play("key J", "wait 1", "click " + TileOf(beyond), "click Map/CloseBtn", "wait 1");
		// beyond could only be chosen because exploring jungle made it explorable.
		Assert.Same(beyond, Logic.Get().CurrentlyExploredRoom);

		GoTo(jungle);
		Assert.Same(jungle, Logic.Get().CurrentRoom);
		// The time button is hidden away from camp.
		Assert.False(Logic.Get().AdvanceTimeBtn.gameObject.activeSelf);
		// Generated with its entities (every jungle holds a wood pile and a fruit bush), shown there; the map marks the current area
		Assert.NotEmpty(jungle._Entities);
		Assert.All(jungle._Entities, e => Assert.NotNull(Host.Find(e.name + "/Colliders")));
		Play("key M", "wait 1");
		// The current-area overlay is parented to that area's tile.
		Assert.Same(Host.Find(TileOf(jungle)).transform, Logic.Get().Map.CurrentTileOverlay.transform.parent);
		Play("click Map/CloseBtn", "wait 1", "click BackToCampBtn", "wait 3");
		Assert.Same(Logic.Get().CampRoom, Logic.Get().CurrentRoom);
		Assert.False(Logic.Get().BackToCampBtn.gameObject.activeSelf);
	}

	[Fact]
	public void AnAreasWoodIsPickedUpAndTheBouldersEventFollowsItsSkillCheckedChoiceToItsResults()
	{
		StartNewGameInCamp();
		ExploreAllAreas();
		Room jungle = AreaWith("WoodPile", "Boulder");
		GoTo(jungle);
		int wood = Inventory.Get().GetItemQuantity("Wood");

		Play("click WoodPile/Colliders", "wait 1", "click CActionSlot0/CActionButton", "wait 1");
		Assert.Contains("ActionResultPopup/TitleLbl: Pick up the wood", Screen);
		Assert.Contains("+3 Wood", Screen);
		Assert.Equal(wood + 3, Inventory.Get().GetItemQuantity("Wood"));
		Play("click ActionResultPopup/OkBtn", "wait 2");
		// The pile is removed from the area once it is picked up.
		Assert.Null(jungle.GetEntity("WoodPile"));

		// Julia, the weakest: a few % of chances to push it
		Play("click Boulder/Colliders", "wait 1", "click CActionSlot0/CActionButton", "wait 1", "click Actor2", "click ActionActorsChoicePopup/OkBtn", "wait 1");
		Assert.Contains("[EventPopup]", Screen);
		Assert.Contains("EventPopup/TitleLbl: The boulder\nEventPopup/DescLbl: A huge boulder blocks a small cave.", Screen);
		Assert.Matches(@"Choice1Btn/Label: Push the boulder \(Strength: \d+% chance\)", Screen);
		Play("click EventPopup/Choice1Btn", "wait 1");
		// The follow-up event is captured here, because it is only on screen until OK is clicked.
		string outcome = Screen;
		Play("click EventPopup/OkBtn", "wait 2");

		// The check's result, as the log shows it, picks the next event: its effects are the results
		string results = Screen;
		Assert.Contains("ActionResultPopup/TitleLbl: Event results", results);
		bool failed = results.Contains("Julia's Strength check: FAIL");
		Assert.True(failed || results.Contains("Julia's Strength check: SUCCESS"));
		// A failed check leads to "Too heavy", and a success leads to "The cave".
		Assert.Contains(failed ? "EventPopup/TitleLbl: Too heavy" : "EventPopup/TitleLbl: The cave", outcome);
		Assert.Contains(failed ? "Julia's Injury goes from" : "Stone", results);
	}

	[Fact]
	public void ExplorationModeOffersOnlyTheAreasNextToExploredOnesAndTheMapTravelsOnlyToExploredOnes()
	{
		StartNewGameInCamp();
		Room[] rooms = LevelData.Get()._Rooms.Cast<Room>().Where(r => r != null).ToArray();
		Room explorable = rooms.First(r => r._IsExplorable), beyond = rooms.First(r => !r._IsExplorable && !r._IsExplored);

		// In exploration mode, a closed area and the camp select nothing; only the explorable tile
		// does.
		Play("key J", "wait 1", "click " + TileOf(beyond), "click " + TileOf(Logic.Get().CampRoom));
		Assert.Null(Logic.Get().CurrentlyExploredRoom);
		Play("click " + TileOf(explorable));
		Assert.Same(explorable, Logic.Get().CurrentlyExploredRoom);
		Play("click Map/CloseBtn", "wait 1");

		Play("key M", "wait 1", "click " + TileOf(explorable), "click " + TileOf(beyond), "wait 3");
		// Map travel to an unexplored tile is refused and logged, and the party stays in camp.
		Assert.Contains(TileOf(explorable) + " can't be clicked", Output.ToString());
		Assert.Same(Logic.Get().CampRoom, Logic.Get().CurrentRoom);
		Assert.False(explorable._IsExplored);
	}

	[Fact]
	public void AFailedStealthCheckBringsTheAreasMonsterWhoseFightEndsWithItsAnimationAndInjuresTheActorAsTheLogShows()
	{
		StartNewGameInCamp();
		ExploreAllAreas();
		GoTo(AreaWith("FruitBush"));
		float injury = Character("Bob").InjuryStateValue;

		// Bob, the least stealthy
		Play("click FruitBush/Colliders", "wait 1", "click CActionSlot0/CActionButton", "wait 1", "click Actor4", "click ActionActorsChoicePopup/OkBtn");
		float fightStart = -1f, fightEnd = -1f;
		string shown = "";
		// This polls for up to ten seconds. It records when a MonsterAnim first appears and first
		// disappears, and it appends every screen so the short-lived injury gauge is kept.
		for (int i = 0; i < 100; i++)
		{
			Play("wait 0.1");
			shown += Screen;
			bool fighting = Object.FindObjectOfType<MonsterAnim>() != null;
			if (fighting && fightStart < 0f) fightStart = Time.time;
			if (!fighting && fightStart >= 0f && fightEnd < 0f) fightEnd = Time.time;
			if (Screen.Contains("[SequencedActionResultPopup]")) break;
		}
		Play("wait 5");
		string result = Screen;
		Assert.Contains("SequencedActionResultPopup/TitleLbl: Harvest fruits", result);

		bool spotted = result.Contains("Bob's Stealth check: FAIL");
		Assert.True(spotted || result.Contains("Bob's Stealth check: SUCCESS"));
		// A fight happens exactly when the check failed.
		Assert.Equal(spotted, fightStart >= 0f);
		Assert.Equal(spotted, Character("Bob").InjuryStateValue > injury);
		// The fight's injury shows in the dynamic log before the result, then in its log
		Assert.Equal(spotted, shown.Contains("CharStateTweeningGauge(Clone)/NameLbl: INJURY"));
		Assert.Equal(spotted, result.Contains("Bob's Injury goes from"));
		// The monster's animation ends the fight (its "Finish" event), well before the 3.5 s safety stop
		if (spotted) Assert.InRange(fightEnd - fightStart, 1f, 2.5f);
	}
}
