/*
 * Builds the world's prefabs and registers each under its resource path. Scenes.RoomPrefabs only
 * forwards to GameRooms.Register, which registers the camp template, three jungle room templates
 * sharing one content prefab, four room entities, two fighting monsters, an event sprite, the
 * minimap tile and five dynamic log prefabs. The camp is driven by the __CAMP_ENTITIES table:
 * CampPrefab builds each spec through CampEntityOf, which adds the entity, its flag, slots, camp
 * action, wheel actions and HUD. The camp's default slots and execution order are then looked up
 * by entity name. Shared helpers (SpriteOf, EntityParts, WheelAction, Gauge) give entities and
 * HUDs the same child layout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The Resources prefabs of the world: room templates (camp and jungle), room entities, map tile, monsters, dynamic log entries.</summary>
	static void RoomPrefabs()
	{
		// All the world's registration happens in GameRooms.Register; this method adds nothing of
		// its own.
		GameRooms.Register();
	}
}

/// <summary>What the world's prefab files would hold (Scenes.RoomPrefabs), in their plainest form.</summary>
public static class GameRooms
{
	// The camp spreads along x, the camera scrolls over it.
	const float __CAMP_SCROLL_RANGE = 20f;
	/// <summary>
	/// Shared height of the camp entities and of the jungle content's entity slots.
	/// </summary>
	const float __ENTITIES_Y = -3f;

	/// <summary>A camp entity of the camp prefab: its GameObject name (as the code looks it up), class, flag (crafted camp element),
	/// camp action's effects list, number of slots, place, the skill and states its slots' HUDs show, the tutorial quest pointing at it.</summary>
	class CampEntitySpec
	{
		/// <summary>
		/// A null Flag adds no FlaggedEntity, and a null ArrowQuest sets no tutorial quest and
		/// gives the slots an empty arrow quest list. The infirmary leaves EffectsListId null
		/// because it builds its own two camp actions instead.
		/// </summary>
		public string Name, Flag, EffectsListId, Skill, State, OtherState, ArrowQuest;
		/// <summary>
		/// Most specs keep these defaults. Both types are later passed to AddComponent(Type) and
		/// cast, so they must derive from CampEntity and AutoRefreshingHud_CampEntity.
		/// </summary>
		public Type EntityType = typeof(CampEntity), HudType = typeof(AutoRefreshingHud_CampEntity);
		/// <summary>
		/// Sets both the number of slots and the number of slot HUD pairs. The infirmary indexes
		/// Slots[0] to Slots[2], so it needs at least 3.
		/// </summary>
		public int NbSlots;
		/// <summary>
		/// Local x in the camp. The values run from -20 to 20, the same span as
		/// __CAMP_SCROLL_RANGE.
		/// </summary>
		public float X;
	}

	/// <summary>
	/// The entities are built in this order and keyed by Name, so a duplicate name would replace
	/// the earlier entity in the lookup. Each of the 14 names in __CAMP_EXECUTION_ORDER appears
	/// here exactly once; a name missing from this table would make the execution order lookup
	/// throw.
	/// </summary>
	static readonly CampEntitySpec[] __CAMP_ENTITIES =
	{
		new CampEntitySpec { Name = "PlaneEntity", EffectsListId = "CAMP_Plane", NbSlots = 2, X = -20f, Skill = "Scavenging", State = "Hunger", OtherState = "Fatigue", ArrowQuest = "TUTO_PLANE" },
		new CampEntitySpec { Name = "WorkshopEntity", EffectsListId = "CAMP_Workshop", NbSlots = 2, X = -16f, Skill = "Crafting", State = "Fatigue", OtherState = "Injury", ArrowQuest = "TUTO_WORKSHOP", EntityType = typeof(WorkshopCampEntity), HudType = typeof(ARH_WorkshopEntity) },
		new CampEntitySpec { Name = "LibraryEntity", EffectsListId = "CAMP_Library", NbSlots = 1, X = -12f, Skill = "Knowledge", State = "Fatigue", OtherState = "Depression", ArrowQuest = "TUTO_LIBRARY" },
		new CampEntitySpec { Name = "RadioEntity", Flag = "Radio", EffectsListId = "CAMP_Radio", NbSlots = 1, X = -9f, Skill = "Intelligence", State = "Fatigue", OtherState = "Depression" },
		new CampEntitySpec { Name = "InfirmaryEntity", Flag = "Infirmary", NbSlots = 3, X = -6f, Skill = "Medecine", State = "Injury", OtherState = "Sickness", EntityType = typeof(InfirmaryCampEntity), HudType = typeof(ARH_InfirmaryEntity) },
		new CampEntitySpec { Name = "SleepingAreaEntity", Flag = "SleepingArea", EffectsListId = "CAMP_SleepingArea", NbSlots = 3, X = -3f, Skill = "Constitution", State = "Fatigue", OtherState = "Depression" },
		new CampEntitySpec { Name = "FireCampEntity", Flag = "FireCamp", EffectsListId = "CAMP_FireCamp", NbSlots = 5, X = 0f, Skill = "Discussion", State = "Depression", OtherState = "Fatigue", ArrowQuest = "TUTO_FIRECAMP", EntityType = typeof(FireCampEntity) },
		new CampEntitySpec { Name = "GatheringToolsEntity", Flag = "GatheringTools", EffectsListId = "CAMP_GatheringTools", NbSlots = 3, X = 3f, Skill = "Scavenging", State = "Fatigue", OtherState = "Hunger", EntityType = typeof(GatheringToolsCampEntity), HudType = typeof(ARH_GatheringToolsEntity) },
		new CampEntitySpec { Name = "FruitBasketEntity", Flag = "FruitBasket", EffectsListId = "CAMP_FruitBasket", NbSlots = 2, X = 6f, Skill = "Harvesting", State = "Hunger", OtherState = "Fatigue" },
		new CampEntitySpec { Name = "FishingRodEntity", Flag = "FishingRod", EffectsListId = "CAMP_FishingRod", NbSlots = 2, X = 9f, Skill = "Fishing", State = "Hunger", OtherState = "Fatigue" },
		new CampEntitySpec { Name = "HuntingBowEntity", Flag = "HuntingBow", EffectsListId = "CAMP_HuntingBow", NbSlots = 2, X = 12f, Skill = "Hunting", State = "Injury", OtherState = "Fatigue" },
		new CampEntitySpec { Name = "CookingPotEntity", Flag = "CookingPot", EffectsListId = "CAMP_CookingPot", NbSlots = 1, X = 15f, Skill = "Cooking", State = "Hunger", OtherState = "Fatigue" },
		new CampEntitySpec { Name = "MeatDryerEntity", Flag = "MeatDryer", EffectsListId = "CAMP_MeatDryer", NbSlots = 1, X = 18f, Skill = "Cooking", State = "Hunger", OtherState = "Fatigue" },
		new CampEntitySpec { Name = "JungleEntity", EffectsListId = "CAMP_Jungle", NbSlots = 3, X = 20f, Skill = "Exploration", State = "Fatigue", OtherState = "Injury", ArrowQuest = "TUTO_EXPLORATION", HudType = typeof(ARH_JungleEntity) },
	};

	// Order of the camp actions at each time advance: gathering first, then what uses the gathered items, the fire last.
	static readonly string[] __CAMP_EXECUTION_ORDER =
	{
		"PlaneEntity", "GatheringToolsEntity", "FruitBasketEntity", "FishingRodEntity", "HuntingBowEntity", "CookingPotEntity", "MeatDryerEntity",
		"WorkshopEntity", "LibraryEntity", "InfirmaryEntity", "JungleEntity", "RadioEntity", "SleepingAreaEntity", "FireCampEntity"
	};

	/// <summary>
	/// The camp template is built and registered first, before the jungle rooms.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterResource("Prefabs/RoomsTemplates/Room_Camp_1", CampPrefab());
		// One content prefab serves all three jungle severities: a scroll range of ±10 plus three
		// entity slots.
		GameObject jungleContent = Ui.Prefab("JungleContent", go => RoomContentOf(go, 10f, true));
		for (int severity = 1; severity <= 3; severity++)
		{
			// A copy per iteration, so each builder lambda sees its own severity even if it runs
			// after the loop has moved on.
			int s = severity;
			Engine.RegisterResource("Prefabs/RoomsTemplates/Room_Jungle_" + s, Ui.Prefab("Room_Jungle_" + s, go =>
			{
				Room room = go.AddComponent<Room>();
				room.RoomType = E_RoomType.Jungle;
				room.Severity = s;
				// Matches the Slot1 to Slot3 children that RoomContentOf adds to the shared jungle
				// content.
				room.NbEntitySlots = 3;
				room.PossibleRoomContent = new List<GameObject> { jungleContent };
				// Pairs of (value threshold, monster id); the ids match the monster prefabs
				// registered below.
				Ui.Set(room, "_monstersDistributionTable", GameAssets.StringTable(60, "Boar", 100, "Panther"));
			}));
		}

		// Each room entity's lambda gets the entity's CActions transform and fills its action
		// wheel.
		RoomEntity("WoodPile", e =>
		{
			// The wheel's first action: no popup and no skill check, and only one use.
			CA_PickupItem a = WheelAction<CA_PickupItem>(e, 0, "actionWheel_wood", E_CActionIntermediaryPopup.None, null, 1);
			a.ItemId = "Wood";
			a.Quantity = 3;
		});
		RoomEntity("FruitBush", e =>
		{
			// A Harvesting check with two uses. The quantity given is drawn from the range 2 to 4.
			CA_GiveItemRange a = WheelAction<CA_GiveItemRange>(e, 0, "actionWheel_fruit", E_CActionIntermediaryPopup.ActorsChoice, "Harvesting", 2);
			a.ItemId = "Fruit";
			a.QuantityRange = new Vector2(2f, 4f);
			// WheelAction does not set MaxActors, so actor-choice actions set it themselves.
			a.MaxActors = 2;
		});
		RoomEntity("Boulder", e =>
		{
			// Its effects list's event (CA027_Talk3_EVENT) hijacks the action
			WheelAction<CA_ApplyEffectsList>(e, 0, "actionWheel_search", E_CActionIntermediaryPopup.ActorsChoice, "Strength", 1).EffectsListId = "CA027_Talk3";
		});
		// -1 uses, with a Hunting check.
		RoomEntity("WildBoar", e =>
		{
			// Its effects list kills it
			WheelAction<CA_ApplyEffectsList>(e, 0, "actionWheel_hunt", E_CActionIntermediaryPopup.ActorsChoice, "Hunting", -1).EffectsListId = "RE_WildBoar_Hunt";
		});

		// Fighting monsters: the fight lasts until the animation's event calls Finish
		foreach (string monster in new[] { "Boar", "Panther" })
			Engine.RegisterResource("Prefabs/Monsters/" + monster, Ui.Prefab(monster, go =>
			{
				// The events below are attached to the clip named "Test".
				Animator animator = go.AddComponent<Animator>();
				// The events fall half a second apart, so Finish at 1.5 s comes after both sounds.
				animator.AddClipEvent("Test", 0.5f, "PlayFightSfx");
				animator.AddClipEvent("Test", 1f, "PlayFightHitSfx");
				animator.AddClipEvent("Test", 1.5f, "Finish");
				go.AddComponent<MonsterAnim>();
				// The monster's look is a Visual child holding the blank sprite.
				SpriteOf(go.transform, "Visual");
			}));

		// Event illustrations (the boulder's event)
		Engine.RegisterResource(Constants.__PREFABPATH_EVENTS_2DSPRITES + "artemis", GameAssets.BlankSprite);

		// The UISprite and the BoxCollider sit on the tile's root, while the label and the two
		// extra sprites are its children.
		Engine.RegisterResource(Constants.__PREFABPATH_MINIMAP_TILE, Ui.Prefab("Tile", go =>
		{
			MapTile tile = go.AddComponent<MapTile>();
			tile.TileSprt = go.AddComponent<UISprite>();
			go.AddComponent<BoxCollider>();
			tile.ExplorationStatusLbl = Ui.Label(go.transform, "ExplorationStatusLbl");
			tile.UnexplorableSprt = Ui.Add<UISprite>("UnexplorableSprt", go.transform);
			tile.OptionalInfoSprt = Ui.Add<UISprite>("OptionalInfoSprt", go.transform);
		}));

		// Every dynamic log prefab is registered under this common path prefix.
		string logs = Constants.__PREFABPATH_DYNAMIC_LOGS;
		// With a null name, Gauge builds the gauge on the prefab root itself instead of on a
		// child.
		Engine.RegisterResource(logs + "GenericTweeningGauge", Ui.Prefab("GenericTweeningGauge", go => Gauge<GenericTweeningGauge>(go.transform, null)));
		// A state gauge showing Hunger, built by the Scenes part shared with the slot HUDs.
		Engine.RegisterResource(logs + "CharStateTweeningGauge", Ui.Prefab("CharStateTweeningGauge", go => Scenes.StateGauge(go.transform, null, "Hunger")));
		// The info's name label and icon are passed to it under the names "NameLbl" and
		// "IconSprt".
		Engine.RegisterResource(logs + "GenericTweeningInfo", Ui.Prefab("GenericTweeningInfo", go =>
		{
			GenericTweeningInfo info = go.AddComponent<GenericTweeningInfo>();
			Ui.Set(info, "NameLbl", Ui.Label(go.transform, "NameLbl"));
			Ui.Set(info, "IconSprt", Ui.Add<UISprite>("IconSprt", go.transform));
		}));
		// Only a value label, passed to the display under "ValueLbl".
		Engine.RegisterResource(logs + "CharacterLevelUpDisplay", Ui.Prefab("CharacterLevelUpDisplay", go =>
			Ui.Set(go.AddComponent<CharacterLevelUpDisplay>(), "ValueLbl", Ui.Label(go.transform, "ValueLbl"))));
		// A bare component with no children.
		Engine.RegisterResource(logs + "ContaminationDisplay", Ui.Prefab("ContaminationDisplay", go => go.AddComponent<ContaminationDisplay>()));
	}

	#region Rooms
	/// <summary>
	/// Adds a child SpriteRenderer showing the blank sprite and returns it, so callers can hand it
	/// to a component.
	/// </summary>
	static SpriteRenderer SpriteOf(Transform parent, string name)
	{
		SpriteRenderer sprite = Ui.Add<SpriteRenderer>(name, parent);
		sprite.sprite = GameAssets.BlankSprite;
		return sprite;
	}

	/// <summary>A room's visual content: scroll range, one LUT per time of day, ambient loop, and the room entities' slots.</summary>
	static RoomContent RoomContentOf(GameObject go, float scrollRange, bool entitiesSlots)
	{
		// The room's ambient sound source on the content root, set to loop.
		go.AddComponent<AudioSource>().loop = true;
		RoomContent content = go.AddComponent<RoomContent>();
		// The scroll range is symmetric around zero: 10 gives (-10, 10), and the camp's 20 gives
		// (-20, 20).
		content.CamScrollRange = new Vector2(-scrollRange, scrollRange);
		// One 16x16 texture per division of the day, named LUT_0, LUT_1 and so on.
		content.DayTimeLUTs = new Texture2D[DayManager.DAYTIME_DIVISION];
		for (int i = 0; i < content.DayTimeLUTs.Length; i++)
			content.DayTimeLUTs[i] = new Texture2D(16, 16) { name = "LUT_" + i };
		// The camp passes false because its entities are placed by CampEntityOf instead of in
		// slots.
		if (!entitiesSlots) return content;
		Transform slots = Ui.Go("RoomEntities", go.transform).transform;
		// Slot i sits at x = -12 + 6i: Slot1 at -6, Slot2 at 0 and Slot3 at 6, all at the
		// entities' height.
		for (int i = 1; i <= 3; i++)
			Ui.Go("Slot" + i, slots).transform.localPosition = new Vector3(-12f + 6f * i, __ENTITIES_Y, 0f);
		return content;
	}

	/// <summary>An entity's parts as Entity finds them: Visual (its sprite), CActions (its action wheel), Colliders (clicks and hovers).</summary>
	static Transform EntityParts(GameObject go)
	{
		// Visual, CActions and Colliders are added in that order. Only CActions is returned, for
		// the wheel actions.
		SpriteOf(go.transform, "Visual");
		Transform cActions = Ui.Go("CActions", go.transform).transform;
		GameObject colliders = Ui.Go("Colliders", go.transform);
		colliders.AddComponent<BoxCollider2D>();
		colliders.AddComponent<UIEventTrigger>();
		return cActions;
	}

	static void RoomEntity(string id, Action<Transform> actions)
	{
		Engine.RegisterResource(Constants.__PREFABPATH_ROOM_ENTITIES + id, Ui.Prefab(id, go =>
		{
			// The entity's Name is the same id that ends its resource path.
			go.AddComponent<Entity>().Name = id;
			// The actions are added only after the parts exist, because WheelAction reads the
			// entity's name from the CActions parent.
			actions(EntityParts(go));
		}));
	}

	/// <summary>A CAction of an entity's wheel: its name and description keys ("Entity_{owner}_CAction_Name_{index}", as CAction._Name reads them).</summary>
	static T WheelAction<T>(Transform cActions, int index, string icon, E_CActionIntermediaryPopup popup, string skill, int nbUses) where T : CAction
	{
		T action = cActions.gameObject.AddComponent<T>();
		// The owner is the entity GameObject's name. For example, WoodPile at index 0 gives
		// "Entity_WoodPile_CAction_Name_0", and the fire camp's second action gives
		// "Entity_FireCampEntity_CAction_Name_1".
		string owner = cActions.parent.name;
		action.Index = index;
		action.Name = string.Format("Entity_{0}_CAction_Name_{1}", owner, index);
		action.Description = string.Format("Entity_{0}_CAction_Desc_{1}", owner, index);
		action.IconSpriteName = icon;
		action.IntermediaryPopup = popup;
		action.NbUses = nbUses;
		// A null skill means no check, and the result display type is left unset.
		if (skill != null)
		{
			action.SkillToCheck = GameAssets.Skill(skill);
			action.ResultDisplayType = E_CActionResultDisplayType.NumericResult;
		}
		// Opening a popup shows no result
		action.DoDisplayActionResult = popup != E_CActionIntermediaryPopup.Crafting;
		return action;
	}

	/// <summary>
	/// Adds one condition of the given type on the given id, in the same way ActorsAction adds its
	/// state condition.
	/// </summary>
	static void Condition(CAction action, E_CActionConditionType type, string id)
	{
		action.Conditions.Add(new CAction.CActionsCondition { ConditionType = type, idToCheck = id });
	}
	#endregion

	#region Camp
	static GameObject CampPrefab()
	{
		return Ui.Prefab("Room_Camp_1", go =>
		{
			// The camp is a CampRoom with severity 1 that starts out explored.
			CampRoom camp = go.AddComponent<CampRoom>();
			camp.RoomType = E_RoomType.Camp;
			camp.Severity = 1;
			camp.StartExplored = true;
			// Only boars can appear in the camp; the table holds a single threshold.
			Ui.Set(camp, "_monstersDistributionTable", GameAssets.StringTable(100, "Boar"));
			// Auto-scroll stops at both ends and at the center: -20, 0 and 20.
			Ui.Set(camp, "_AutoScrollSpots", new[] { -__CAMP_SCROLL_RANGE, 0f, __CAMP_SCROLL_RANGE });
			// The camp's content has no entity slots; the entities are added below as direct
			// children.
			RoomContentOf(Ui.Go("CampContent", go.transform), __CAMP_SCROLL_RANGE, false);

			// Clicking the ground drops what the player holds
			GameObject background = Ui.Go("CampBackground", go.transform);
			background.AddComponent<BoxCollider2D>();
			UIEventTrigger trigger = background.AddComponent<UIEventTrigger>();
			// Both handlers are bound by method name on the CampRoom.
			trigger.onClick.Add(new EventDelegate(camp, "OnBgClicked"));
			trigger.onDrag.Add(new EventDelegate(camp, "OnBgDragged"));

			// All HUDs go under one container rather than under their entities.
			Transform huds = Ui.Go("CampEntitiesHuds", go.transform).transform;
			var entities = new Dictionary<string, CampEntity>();
			foreach (CampEntitySpec spec in __CAMP_ENTITIES)
				entities[spec.Name] = CampEntityOf(spec, go.transform, huds);

			// The fire camp's five slots are copied into an array and become the camp's default
			// slots.
			camp.DefaultSlots = entities["FireCampEntity"].Slots.ToArray();
			// Maps each name in the execution order to its built entity.
			camp.CampEntitiesExecutionOrder = Array.ConvertAll(__CAMP_EXECUTION_ORDER, name => entities[name]);
		});
	}

	static CampEntity CampEntityOf(CampEntitySpec spec, Transform camp, Transform huds)
	{
		// The GameObject is named after the spec, so later lookups by name, such as the
		// WheelAction keys, find it.
		GameObject go = Ui.Go(spec.Name, camp);
		go.transform.localPosition = new Vector3(spec.X, __ENTITIES_Y, 0f);
		// Adds the spec's entity class and casts it to CampEntity so the shared setup below
		// applies.
		CampEntity entity = (CampEntity)go.AddComponent(spec.EntityType);
		entity.Name = spec.Name;
		// The tutorial its characters validate (the fire camp validates its own)
		if (spec.ArrowQuest != null && spec.EntityType != typeof(FireCampEntity)) Ui.Set(entity, "_tutoQuestId", spec.ArrowQuest);
		// A flag makes the entity a crafted camp element shown according to its flag.
		if (spec.Flag != null)
		{
			FlaggedEntity flagged = go.AddComponent<FlaggedEntity>();
			flagged.FlagName = spec.Flag;
			// The fire stays, out, when its flag goes down
			flagged.KeepEntityWhenFlaggedOut = spec.EntityType == typeof(FireCampEntity);
		}
		// Added after the flag and before the slots; the returned CActions receives the wheel
		// actions in the switch below.
		Transform cActions = EntityParts(go);

		// Slot i is placed at x = 1.2i - 0.6. The fire camp's five slots land at -0.6, 0.6, 1.8,
		// 3.0 and 4.2.
		for (int i = 0; i < spec.NbSlots; i++)
			entity.Slots.Add(SlotOf(go.transform, i, spec.ArrowQuest));

		// The infirmary gets two camp actions and three named slots instead of the single action
		// that every other entity gets.
		if (spec.EntityType == typeof(InfirmaryCampEntity))
		{
			// Slots: the medic, the sick patient, the injured patient (in the order of ARH_InfirmaryEntity's slot HUDs)
			Ui.Set(entity, "_injuryAction", CampAction(go, spec.Name, "CAMP_Infirmary_Injury"));
			// Both actions add a child named "CampAction", so the infirmary has two such children.
			Ui.Set(entity, "_sicknessAction", CampAction(go, spec.Name, "CAMP_Infirmary_Sickness"));
			// Both treatments need the same item.
			Ui.Set(entity, "_injuryNeededItem", "MedicinalPlants");
			Ui.Set(entity, "_sicknessNeededItem", "MedicinalPlants");
			string[] slotNames = { "_medicSlot", "_sicknessSlot", "_injurySlot" };
			string[] slotLocIds = { "CampSlot_Medic", "CampSlot_Sickness", "CampSlot_Injury" };
			for (int i = 0; i < slotNames.Length; i++)
			{
				// Slot order fixes each slot's role: 0 is the medic, 1 the sickness patient and 2
				// the injury patient.
				Ui.Set(entity, slotNames[i], entity.Slots[i]);
				Ui.Set(entity.Slots[i], "_locId", slotLocIds[i]);
			}
		}
		else
		{
			// For the other entities there is one camp action on the spec's effects list. For the
			// radio, for example, that is "CAMP_Radio".
			CampEntityAction action = CampAction(go, spec.Name, spec.EffectsListId);
			if (spec.Name == "PlaneEntity" || spec.Name == "LibraryEntity")
			{
				// The wreck is searched a few times; the library's action ends with the research
				action.NbUses = spec.Name == "PlaneEntity" ? 3 : -1;
				// For example, "CampAction_Removed_Title_PlaneEntity".
				action.TitleOnActionRemoved = "CampAction_Removed_Title_" + spec.Name;
				action.DescriptionOnActionRemoved = "CampAction_Removed_Desc_" + spec.Name;
				action.EffectOnActionRemoved = "CampAction_Removed_Log_" + spec.Name;
			}
		}

		switch (spec.Name)
		{
			// The FireVisuals child is created first so that Find can reach it by name for its
			// Flame sprite.
			case "FireCampEntity":
				Ui.Set(entity, "FireVisualsGO", Ui.Go("FireVisuals", go.transform));
				((FireCampEntity)entity).FlameSprite = SpriteOf(go.transform.Find("FireVisuals"), "Flame");
				Ui.Set(entity, "FireOffVisualsGO", Ui.Go("FireOffVisuals", go.transform, false));
				SpriteOf(go.transform.Find("FireOffVisuals"), "Ashes");
				// Index 0 opens the intensity popup. Index 1 adds wood to this same entity.
				WheelAction<CA_OpenFireIntensityPopup>(cActions, 0, "actionWheel_fire", E_CActionIntermediaryPopup.None, null, -1).DoDisplayActionResult = false;
				CA_AddToEntityIntensity addWood = WheelAction<CA_AddToEntityIntensity>(cActions, 1, "actionWheel_wood", E_CActionIntermediaryPopup.None, null, -1);
				addWood.Target = entity;
				// Adding wood needs both the FireCamp flag and wood in the inventory.
				Condition(addWood, E_CActionConditionType.Flag, "FireCamp");
				Condition(addWood, E_CActionConditionType.ItemInInventory, "Wood");
				break;
			case "PlaneEntity":
				WheelAction<CA_OpenInventory>(cActions, 0, "actionWheel_inventory", E_CActionIntermediaryPopup.None, null, -1).DoDisplayActionResult = false;
				WheelAction<CA_OpenWaterSupplies>(cActions, 1, "actionWheel_water", E_CActionIntermediaryPopup.None, null, -1).DoDisplayActionResult = false;
				break;
			case "WorkshopEntity":
			case "LibraryEntity":
				// The workshop and the library share the crafting action. Its Crafting popup makes
				// WheelAction turn off the result display.
				WheelAction<CA_Craft>(cActions, 0, "actionWheel_craft", E_CActionIntermediaryPopup.Crafting, null, -1);
				break;
			case "JungleEntity":
				WheelAction<CA_OpenMapInExplorationMode>(cActions, 0, "actionWheel_map", E_CActionIntermediaryPopup.None, null, -1).DoDisplayActionResult = false;
				break;
			case "GatheringToolsEntity":
				// Five actions at indexes 0 to 4, on the effects lists "CAMP_Focus_Wood" through
				// "CAMP_Focus_All".
				string[] modes = { "Wood", "Stone", "Rope", "MedicinalPlants", "All" };
				for (int i = 0; i < modes.Length; i++)
				{
					CA_ApplyEffectsList focus = WheelAction<CA_ApplyEffectsList>(cActions, i, "actionWheel_gather", E_CActionIntermediaryPopup.None, null, -1);
					focus.EffectsListId = "CAMP_Focus_" + modes[i];
					// The HUD shows the chosen mode
					focus.DoDisplayActionResult = false;
				}
				break;
		}

		// The HUD is built last, once the slots and their count exist.
		Ui.Set(entity, "_hud", HudOf(spec, entity, huds));
		return entity;
	}

	static CampEntityAction CampAction(GameObject go, string entityName, string effectsListId)
	{
		// The action is a child named "CampAction". Its name is the camp action prefix followed by
		// the entity's name.
		CampEntityAction action = Ui.Add<CampEntityAction>("CampAction", go.transform);
		action.Name = Constants.__ENTITY_CAMP_ACTION_PREFIX + entityName;
		action.EffectsListId = effectsListId;
		// Working together shifts the actors' opinions of each other
		Ui.Set(action, "OpinionOffsetRange", new Vector2(2f, 5f));
		return action;
	}

	/// <summary>A slot: its sprite and collider (on while a character is dragged or picked up), its halo, circle and tutorial arrow.</summary>
	static CampEntitySlot SlotOf(Transform entity, int index, string arrowQuest)
	{
		GameObject go = Ui.Go("Slot" + index, entity);
		// The slot's position within its entity, with x = 1.2 × index - 0.6.
		go.transform.localPosition = new Vector3(1.2f * index - 0.6f, 0f, 0f);
		go.AddComponent<SpriteRenderer>().sprite = GameAssets.BlankSprite;
		go.AddComponent<BoxCollider2D>();
		CampEntitySlot slot = go.AddComponent<CampEntitySlot>();
		// For example, "FireCampEntity_Slot0".
		slot.Name = entity.name + "_Slot" + index;
		// The arrow renderer is created but not stored in any field, unlike the halo and the
		// circle.
		SpriteOf(go.transform, "Arrow");
		Ui.Set(slot, "_haloRenderer", SpriteOf(go.transform, "Halo"));
		Ui.Set(slot, "_circleRenderer", SpriteOf(go.transform, "Circle"));
		Ui.Set(slot, "_contentDisplayLayer", 1);
		// An entity with no tutorial quest gets an empty array rather than null.
		Ui.Set(slot, "_activateArrowOnQuestIds", arrowQuest != null ? new[] { arrowQuest } : new string[0]);
		return slot;
	}
	#endregion

	#region Camp entities' HUDs
	/// <summary>A camp entity's HUD, above it: its action's name, and per slot the assigned character's skill and states
	/// (and the dragged character's, over a hovered slot).</summary>
	static AutoRefreshingHud_CampEntity HudOf(CampEntitySpec spec, CampEntity entity, Transform huds)
	{
		GameObject go = Ui.Go(spec.Name + "Hud", huds, false);
		go.AddComponent<FollowEntity>();
		// The spec's HudType is added and cast to the base HUD class.
		var hud = (AutoRefreshingHud_CampEntity)go.AddComponent(spec.HudType);
		Ui.Set(hud, "_actionNameLbl", Ui.Label(go.transform, "ActionNameLbl"));
		GameObject slotsHuds = Ui.Go("SlotsHuds", go.transform);
		Ui.Set(hud, "_slotsHudsContainerGO", slotsHuds);
		// Each slot gets two HUDs at the same index: its assigned character's HUD and a dragged
		// character's HUD.
		var slotHuds = new AutoRefreshingHud_CampEntitySlot[spec.NbSlots];
		var draggedHuds = new AutoRefreshingHud_CampEntitySlot[spec.NbSlots];
		for (int i = 0; i < spec.NbSlots; i++)
		{
			// Named by index, such as SlotHud0 and DraggedCharInfo0.
			slotHuds[i] = SlotHudOf(slotsHuds.transform, "SlotHud" + i, false, spec);
			draggedHuds[i] = SlotHudOf(slotsHuds.transform, "DraggedCharInfo" + i, true, spec);
		}
		Ui.Set(hud, "_slotsHuds", slotHuds);
		Ui.Set(hud, "_slotsDraggedCharInfoHuds", draggedHuds);

		// Only the four HUD subclasses get extra parts. The base HUD keeps just its action label
		// and slot HUDs.
		if (hud is ARH_WorkshopEntity)
		{
			Ui.Set(hud, "_noRecipeLbl", Ui.Label(go.transform, "NoRecipeLbl", "Hud_NoRecipe"));
			Ui.Set(hud, "_craftGauge", Gauge<GenericTweeningGauge>(Ui.Go("CraftGauge", go.transform).transform, null));
			Ui.Set(hud, "_actionPowerLbl", Ui.Label(go.transform, "ActionPowerLbl"));
		}
		else if (hud is ARH_JungleEntity)
		{
			Ui.Set(hud, "_noRoomLbl", Ui.Label(go.transform, "NoRoomLbl", "Hud_NoRoom"));
			Ui.Set(hud, "_gauge", Gauge<GenericTweeningGauge>(Ui.Go("ExplorationGauge", go.transform).transform, null));
			Ui.Set(hud, "_actionPowerLbl", Ui.Label(go.transform, "ActionPowerLbl"));
		}
		else if (hud is ARH_InfirmaryEntity)
		{
			Ui.Set(hud, "_noMedicLbl", Ui.Label(go.transform, "NoMedicLbl", "Hud_NoMedic"));
			Ui.Set(hud, "_noPatientLbl", Ui.Label(go.transform, "NoPatientLbl", "Hud_NoPatient"));
			Ui.Set(hud, "_actionPowerLbl", Ui.Label(go.transform, "ActionPowerLbl"));
		}
		else if (hud is ARH_GatheringToolsEntity)
		{
			Ui.Set(hud, "_noFocusDisplay", Ui.Label(go.transform, "NoFocusDisplay", "Hud_NoFocus").gameObject);
			Ui.Set(hud, "_everythingDisplay", Ui.Label(go.transform, "EverythingDisplay", "Hud_GatherAll").gameObject);
			// Parallel arrays: an item id and the field stem used for it, so that
			// "MedicinalPlants" fills "_medicineDisplay" and "_medicineEstimatedResultLbl".
			string[] items = { "Wood", "Stone", "Rope", "MedicinalPlants" };
			string[] fields = { "wood", "stone", "rope", "medicine" };
			for (int i = 0; i < items.Length; i++)
			{
				GameObject display = Ui.Go(items[i] + "Display", go.transform);
				// The label shows the item's name key, the item name prefix followed by the item
				// id.
				Ui.Label(display.transform, "ItemLbl", Constants.__ITEM_NAME_PREFIX + items[i]);
				Ui.Set(hud, "_" + fields[i] + "Display", display);
				Ui.Set(hud, "_" + fields[i] + "EstimatedResultLbl", Ui.Label(display.transform, "EstimatedResultLbl"));
			}
		}
		return hud;
	}

	static AutoRefreshingHud_CampEntitySlot SlotHudOf(Transform parent, string name, bool draggedCharInfo, CampEntitySpec spec)
	{
		GameObject go = Ui.Go(name, parent, false);
		// The dragged character's info follows the hovered camp slot, while the slot's own HUD
		// follows the entity.
		if (draggedCharInfo) go.AddComponent<FollowCampSlot>();
		else go.AddComponent<FollowEntity>();
		ARH_OneSkillTwoStatesSlot hud = go.AddComponent<ARH_OneSkillTwoStatesSlot>();
		Ui.Set(hud, "_isDraggedCharInfo", draggedCharInfo);

		// Every slot HUD of an entity shows the same skill and two states, taken from its spec.
		Ui.Set(hud, "_skillDisplay", Scenes.SkillDisplay(go.transform, "Skill", GameAssets.Skill(spec.Skill)));
		Ui.Set(hud, "_stateDisplay", Scenes.StateGauge(go.transform, "State", spec.State));
		Ui.Set(hud, "_otherStateDisplay", Scenes.StateGauge(go.transform, "OtherState", spec.OtherState));
		return hud;
	}

	/// <summary>A gauge (on the given object, or a new child when named): its progress bar, name and value labels.</summary>
	static T Gauge<T>(Transform parent, string name) where T : GenericTweeningGauge
	{
		// With a null name the gauge goes on the parent itself, as for the dynamic log prefab;
		// otherwise it goes on a new child of that name.
		T gauge = name == null ? parent.gameObject.AddComponent<T>() : Ui.Add<T>(name, parent);
		// The progress bar child and its foreground sprite, passed to the gauge as "Gauge".
		UIProgressBar bar = Ui.Add<UIProgressBar>("Gauge", gauge.transform);
		bar.foregroundWidget = Ui.Add<UISprite>("Foreground", bar.transform);
		Ui.Set(gauge, "Gauge", bar);
		Ui.Set(gauge, "NameLbl", Ui.Label(gauge.transform, "NameLbl"));
		Ui.Set(gauge, "ValueLbl", Ui.Label(gauge.transform, "ValueLbl"));
		return gauge;
	}
	#endregion
}
