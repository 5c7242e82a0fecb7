/*
 * Runs the camp, which is a Room subclass. On Start it registers with Logic, turns on the camp HUD
 * and trims the plane and library entities' actions to match saved progress. Open and Close wrap
 * the base room behaviour with camp-specific HUD and button states. Open can also play a scripted
 * camera move that makes the radio entity appear. ExecuteCampActions is a coroutine that runs each
 * flagged entity's action in CampEntitiesExecutionOrder while advancing the day visuals, then
 * strips the actions flagged for removal. GenerateEntitiesContent collects entities already in the
 * hierarchy and seats characters from saved slot ids or in the first free default slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class CampRoom : Room
{
	#region <Variables>
	#region Data
	private const string __CHARACTERS_CONTAINER_NAME = "Characters";
	#endregion

	/// <summary>
	/// Sets the order in which entities act in ExecuteCampActions. Both Entities… properties skip
	/// null entries here.
	/// </summary>
	public CampEntity[] CampEntitiesExecutionOrder;

	/// <summary>
	/// Camera x positions, indexed by AutoScrollCamToSpot and passed as the target to
	/// ParallaxScrollingCam.AutoScrollTo.
	/// </summary>
	[SerializeField] protected float[] _AutoScrollSpots;

	public CampRoomDebug CustomDebug2;
	[System.Serializable]
	public class CampRoomDebug
	{
		
	}
	
	/// <summary>
	/// Slots for characters not seated on a camp entity, filled in array order by
	/// PlaceCharacterInFirstDefaultSlotAvailable; the initializer gives eight null entries.
	/// </summary>
	public CampEntitySlot[] DefaultSlots = new CampEntitySlot[8];
	#endregion

	#region <Properties>
	/// <summary>
	/// True from the start of ExecuteCampActions until its last step, false otherwise.
	/// </summary>
	public bool _ExecutingCampActions { get; protected set; }
	/// <summary>
	/// Room.ExploredValue reads this to credit exploration log entries; it is null whenever no
	/// action is running.
	/// </summary>
	public CampEntity _CurrentlyActingCampEntity { get; protected set; }
	#endregion

	#region <Events>
	protected override void Awake()
	{
		base.Awake();
	}
	protected override void Start()
	{
		base.Start();

		// Registering here lets Room.ExploredValue and others reach this room through
		// Logic.CampRoom.
		TPSingleton<Logic>.Get().CampRoom = this;
		TPSingleton<Logic>.Get().EnableCampHUD(true);

		// Plane
		if(TPSingleton<Logic>.Get().PlaneUsesOnLoad != -1)
		{
			// A value of -1 leaves the plane action as authored, 0 removes it, and any other value
			// becomes its remaining uses.
			CampEntity planeEntity = GetCampEntity("PlaneEntity");
			if(planeEntity != null)
			{
				if(TPSingleton<Logic>.Get().PlaneUsesOnLoad == 0)
				{
					planeEntity.RemoveCampAction(planeEntity._Action);
				}
				else
				{
					planeEntity._Action.NbUses = TPSingleton<Logic>.Get().PlaneUsesOnLoad;
				}
			}
		}

		// Library
		if(TPSingleton<Crafting>.Get()._IsResearchComplete)
		{
			// When research is complete the library has nothing left to offer, so its action is
			// removed.
			CampEntity libraryEntity = GetCampEntity("LibraryEntity");
			if(libraryEntity != null)
			{
				libraryEntity.RemoveCampAction(libraryEntity._Action);
			}
		}
	}
	protected override void Update()
	{
		base.Update();
	}
	protected override void FixedUpdate()
	{
		base.FixedUpdate();
	}
	protected override void LateUpdate()
	{
		base.LateUpdate();
	}
	protected override void OnEnable()
	{
		base.OnEnable();
	}
	protected override void OnDisable()
	{
		base.OnDisable();
	}
	#endregion

	#region <Methods>
	public override void Open()
	{
		TPSingleton<CampEntitiesSlotsManager>.Get().EnableCharacterSlotPickingMode(null);

		TPSingleton<Logic>.Get().EnableCampHUD(true);

		// The advance-time button shows only when the quest manager has unlocked it; back-to-camp
		// is hidden because the player is already here.
		TPSingleton<Logic>.Get().AdvanceTimeBtn.gameObject.SetActive(TPSingleton<QuestManager>.Get()._ShouldAdvanceTimeBtnBeUnlocked);
		TPSingleton<Logic>.Get().BackToCampBtn.gameObject.SetActive(false);

		base.Open();

		// Must follow base.Open, which fades attenuation to 0; this overrides it back to 1 for the
		// camp.
		TPSingleton<SoundManager>.Get().FadeMusicAttenuation(1.0f, 2.0f);

		// Extraordinary extry, must be first entity
		if(TPSingleton<GameFlags>.Get().GetFlag("Radio").value)
		{
			// The radio appears only once: the flag must be set and the entity must still be
			// waiting to appear.
			CampEntity radioEntity = GetCampEntity("RadioEntity");
			if(radioEntity != null && radioEntity.WaitingToAppear)
			{
				// Started after base.Open has activated the GameObject, since Unity cannot start a
				// coroutine on an inactive object.
				StartCoroutine(ExtraordinaryEntityAppear(radioEntity));
			}
		}
	}
	public override void Close()
	{
		TPSingleton<CampEntitiesSlotsManager>.Get().EnableCharacterSlotPickingMode(null);

		// Close mirrors Open: the camp HUD and advance-time button are hidden and back-to-camp is
		// shown.
		TPSingleton<Logic>.Get().EnableCampHUD(false);

		TPSingleton<Logic>.Get().AdvanceTimeBtn.gameObject.SetActive(false);
		TPSingleton<Logic>.Get().BackToCampBtn.gameObject.SetActive(true);

		base.Close();
	}

	public List<CampEntity> EntitiesNeedingToExecuteAction
	{
		get
		{
			// Builds a new list on every read, in execution order, keeping only non-null entities
			// whose _NeedsToExecuteAction is set.
			List<CampEntity> ret = new List<CampEntity>();
			for(int i = 0; i<CampEntitiesExecutionOrder.Length; i++)
			{
				if(CampEntitiesExecutionOrder[i] == null
					|| !CampEntitiesExecutionOrder[i]._NeedsToExecuteAction) { continue; }
				ret.Add(CampEntitiesExecutionOrder[i]);
			}
			return ret;
		}
	}
	public List<CampEntity> EntitiesNeedingToRemoveAction
	{
		get
		{
			// Same filter as EntitiesNeedingToExecuteAction, but on NeedToRemoveCampAction.
			List<CampEntity> ret = new List<CampEntity>();
			for(int i = 0; i < CampEntitiesExecutionOrder.Length; i++)
			{
				if(CampEntitiesExecutionOrder[i] == null
					|| !CampEntitiesExecutionOrder[i].NeedToRemoveCampAction) { continue; }
				ret.Add(CampEntitiesExecutionOrder[i]);
			}
			return ret;
		}
	}
	public CampEntity GetCampEntity(string nameToFind)
	{
		// Linear search by GameObject name; the first match is cast with "as", so a match that is
		// not a CampEntity returns null, as does no match.
		for(int i = 0; i < _Entities.Count; i++)
		{
			if (_Entities[i].name == nameToFind)
			{
				return (_Entities[i] as CampEntity);
			}
		}
		return null;
	}

	public IEnumerator ExecuteCampActions(float durationPerAction)
	{
		// Other code can poll the flag while this coroutine runs; it is cleared only after the
		// removal pass.
		_ExecutingCampActions = true;

		TPSingleton<EffectsLog>.Get().FlushDynamicLog();

		// The list is taken once, so changes to the flags during the loop do not add or drop
		// actors.
		List<CampEntity> entitiesNeedingToExecuteAction = EntitiesNeedingToExecuteAction;
		// Each action advances an equal share of the time step, e.g. 4 actors give 0.25 each. With
		// no actors the loop never runs, so the value is unused.
		float dayTimeOffset = 1.0f / entitiesNeedingToExecuteAction.Count;
		for (int i = 0; i<entitiesNeedingToExecuteAction.Count; i++)
		{
			if(entitiesNeedingToExecuteAction[i] == null) { continue; }

			if(_extendedDebug.Logs) { TPDebug.Log("Waiting for " + entitiesNeedingToExecuteAction[i]._Name + "'s action to be executed", this); }
			_CurrentlyActingCampEntity = entitiesNeedingToExecuteAction[i];
			// Not yielded, so the time visuals run alongside the entity's action over the same
			// duration.
			StartCoroutine(TPSingleton<DayManager>.Get().AdvanceTimeVisuals(dayTimeOffset, durationPerAction));
			// Waits for this entity to finish moving and acting before the next one starts.
			yield return StartCoroutine(entitiesNeedingToExecuteAction[i].GoToAndExecuteAction(durationPerAction));
		}

		if(_extendedDebug.Logs) { TPDebug.Log("All actions executed!", this); }

		// Read after all actions have run, so removal flags set during the actions are included.
		List<CampEntity> entitiesNeedingToRemoveAction = EntitiesNeedingToRemoveAction;
		for(int i = 0; i < entitiesNeedingToRemoveAction.Count; i++)
		{
			if (entitiesNeedingToRemoveAction[i] == null) { continue; }

			entitiesNeedingToRemoveAction[i].RemoveCampAction();
		}

		_CurrentlyActingCampEntity = null;
		_ExecutingCampActions = false;
	}
	
	public override void GenerateVisualContent()
	{
		// Unlike the base version, no random template is instantiated: the camp uses the
		// RoomContent already placed under it, then adds props.
		_roomContent = GetComponentInChildren<RoomContent>();

		// Props
		LoadDynamicPropsContent();
	}
	public override void GenerateEntitiesContent()
	{
		// Base first, so saved entities are instantiated before the preset ones found below are
		// appended.
		base.GenerateEntitiesContent();

		// Preset entities
		Entity[] presetEntities = GetComponentsInChildren<Entity>();
		for (int i = 0; i < presetEntities.Length; i++)
		{
			_Entities.Add(presetEntities[i]);
		}
		presetEntities = null;

		// Characters
		CharacterEntity character;
		for (int i = 0; i < CharacterEntity.__Characters.Count; i++)
		{
			// A null SlotId means first placement and uses a free default slot. An empty SlotId
			// means the character is not seated. Otherwise the id is resolved by GetSlotById.
			character = CharacterEntity.__Characters[i];
			if (character == null
				|| character.transform.parent != null)
			{
				// already has a parent (e.g., added in a scene like the talking test scene)
				continue;
			}

			// reload previous location
			if (character._SavedData.SlotId == null)
			{
				// first time: place in free slot

				PlaceCharacterInFirstDefaultSlotAvailable(character);
			}
			else
			if (character._SavedData.SlotId == string.Empty)
			{
				// Saved as out (placed on a free slot, and not seated on a campEntity seat)

				character.CurrentSlot = null;
			}
			else
			{
				// already initialized and had a camp entity slot
				
				character.CurrentSlot = GetSlotById(character._SavedData.SlotId);
			}
		}
	}

	public bool IsCharacterInADefaultSlot(CharacterEntity character)
	{
		if (DefaultSlots == null)
		{
			TPDebug.LogError("IsCharacterInADefaultSlot() => DefaultSlots is null. Aborting..", this);
			return false;
		}

		// Compares slot references against each non-null entry in DefaultSlots.
		if(character.CurrentSlot == null) { return false; }

		for (int i = 0; i < DefaultSlots.Length; i++)
		{
			if(DefaultSlots[i] != null && character.CurrentSlot == DefaultSlots[i])
			{
				return true;
			}
		}
		return false;
	}

	public void PlaceCharacterInFirstDefaultSlotAvailable(CharacterEntity character)
	{
		if (DefaultSlots == null)
		{
			TPDebug.LogError("PlaceCharacterInFirstDefaultSlotAvailable() => DefaultSlots is null. Aborting..", this);
			return;
		}

		// Already in a default slot: nothing changes, so repeated calls do not move the character.
		if (IsCharacterInADefaultSlot(character))
		{
			return;
		}

		for (int i = 0; i < DefaultSlots.Length; i++)
		{
			// Takes the first non-null slot with no assigned character and logs an error if all
			// are taken.
			if (DefaultSlots[i] != null && DefaultSlots[i].AssignedCharacter == null)
			{
				character.CurrentSlot = DefaultSlots[i];
				return;
			}
		}

		TPDebug.LogError("PlaceCharacterInFirstDefaultSlotAvailable() => no empty slot found in DefaultSlots.. Aborting..", this);
	}
	public CampEntitySlot GetSlotById(string id)
	{
		// The id has the form "EntityName|index", e.g. "PlaneEntity|2" gives Slots[2] of
		// PlaneEntity. A missing '|' part or a non-integer index throws during parsing.
		string[] ids = id.Split('|');
		string entityName = ids[0];
		CampEntity entity = GetCampEntity(entityName);
		if (entity != null)
		{
			int index = int.Parse(ids[1]);
			// An unknown entity or an index outside [0, Slots.Count) returns null.
			if (index < 0 || index >= entity.Slots.Count)
			{
				TPDebug.LogError(string.Format("GetSlotById() => index '{0}' in id '{1}' is out of bounds. Aborting...", index, id), this);
				return null;
			}

			return entity.Slots[index];
		}
		return null;
	}

	public void ChangeAmbientSfx(AudioClip clip = null)
	{
		_roomContent.SetAmbient(clip, true);
	}

	public IEnumerator ExtraordinaryEntityAppear(CampEntity entity)
	{
		// Hide HUD and block scrolling
		TPSingleton<ParallaxScrollingCam>.Get().EnableManualScrolling(false, true);
		// The HUD is hidden and manual scrolling blocked for the whole sequence, then restored at
		// the end.
		TPSingleton<Logic>.Get().EnableHUD(false);

		// EXTRA COOL
		TPSingleton<SoundManager>.Get().PlayCamSwipeInSound();
		// Both coroutines are hosted on the EffectsLog object, so they follow that object's
		// lifetime rather than this room's.
		yield return TPSingleton<EffectsLog>.Get().StartCoroutine(TPSingleton<ParallaxScrollingCam>.Get().AutoScrollTo(entity._transform.position.x, 2.0f, false, false));
		// Checked again after the two-second scroll, because the entity may have appeared while
		// the camera moved.
		if(entity.WaitingToAppear)
		{
			yield return TPSingleton<EffectsLog>.Get().StartCoroutine(entity.Appear(true));
		}

		// Show HUD and unblock scrolling
		TPSingleton<Logic>.Get().EnableHUD(true);
		TPSingleton<ParallaxScrollingCam>.Get().EnableManualScrolling(true, false);
		// EXTRA COOL
	}

	protected IEnumerator AutoScrollCamToSpotCoroutine(int spotIndex)
	{
		// The bounds are checked again because this coroutine can be started directly, not only
		// through AutoScrollCamToSpot.
		if (spotIndex < 0
		|| spotIndex >= _AutoScrollSpots.Length)
		{
			TPDebug.LogError("Can't AutoScrollCamToSpot if index is out of bounds! Aborting...", this);
			yield break;
		}

		// Silently does nothing while the camera is already auto-scrolling, a popup is open,
		// another room is current, or time is advancing.
		if (TPSingleton<ParallaxScrollingCam>.Get()._IsAutoScrolling
			|| TPSingleton<Logic>.Get().IsAnyPopupVisible
			|| TPSingleton<Logic>.Get().CurrentRoom != this
			|| TPSingleton<DayManager>.Get()._AdvancingTime)
		{
			yield break;
		}

		// The HUD is hidden only for the 0.3-second scroll and shown again once it completes.
		TPSingleton<Logic>.Get().EnableHUD(false);
		TPSingleton<SoundManager>.Get().PlayCamSwipeInSound();
		yield return StartCoroutine(TPSingleton<ParallaxScrollingCam>.Get().AutoScrollTo(_AutoScrollSpots[spotIndex], 0.3f, false, true));
		TPSingleton<Logic>.Get().EnableHUD(true);
	}
	public void AutoScrollCamToSpot(int spotIndex)
	{
		if(spotIndex < 0 
		|| spotIndex >= _AutoScrollSpots.Length)
		{
			TPDebug.LogError("Can't AutoScrollCamToSpot if index is out of bounds! Aborting...", this);
			return;
		}

		// An inactive room cannot host the coroutine, so the request is dropped.
		if (!gameObject.activeInHierarchy) { return; }

		StartCoroutine(AutoScrollCamToSpotCoroutine(spotIndex));
	}
	public void OnBgClicked()
	{
		// Slot picking takes priority: a background click ends the picking character's simulated
		// drag. Otherwise, while food is being shared and dragged, it ends the food slot's drag.
		if (TPSingleton<CampEntitiesSlotsManager>.Get()._SlotPickingMode)
		{
			TPSingleton<CampEntitiesSlotsManager>.Get()._SlotPickingCharacter.SimulateDrag = false;
		}
		else if (TPSingleton<DayManager>.Get()._SharingTheFood
			&& TPSingleton<DayManager>.Get().CurrentlyDraggedFoodId != null)
		{
			TPSingleton<DayManager>.Get().CurrentlyDraggedFoodSlot.SimulateDrag = false;
		}
	}
	public void OnBgDragged()
	{ 
		// A drag on the background is handled exactly like a click.
		OnBgClicked();
	}

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion
}
