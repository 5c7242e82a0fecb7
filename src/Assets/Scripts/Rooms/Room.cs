/*
 * Base class for map rooms. CreateRoom instantiates a cached template keyed by type and severity,
 * sets MapPosition, then calls Init. Init loads or creates the saved state and picks the
 * exploration threshold. Raising ExploredValue logs progress and unveils the map; reaching the
 * threshold calls Generate, which builds visual content and places entity instances into named
 * slots. Open and Close toggle the GameObject, camera range and ambient sound. Visits,
 * exploration, template choice and entity order are all mirrored into _SavedData.
 */
using UnityEngine;
using System.Collections.Generic;

public class Room : TPBehavior
{
	#region <Variables>
	#region Properties
	public E_RoomType RoomType;
	/// <summary>
	/// Init clamps this to DataLookup.__MAX_SEVERITY; _SeverityAsIndex maps 1 to 0.
	/// </summary>
	public int Severity = 1; // [1, 9]
	/// <summary>
	/// Capacity checked by _HasFreeEntitySlot against _Entities.Count.
	/// </summary>
	public int NbEntitySlots = 3;
	public bool StartExplored;

	/// <summary>
	/// Candidate content templates. The saved RoomContentTemplateIndex points into this list, so
	/// its order must not change between saves; null entries are skipped by the random pick.
	/// </summary>
	public List<GameObject> PossibleRoomContent = new List<GameObject>();

	/// <summary>
	/// Maps a roll from 0 to 100 to a monster name in _RandomMonster.
	/// </summary>
	[SerializeField] protected DataValueToStringTable _monstersDistributionTable;
	#endregion

	#region Data
	protected float _exploredValue;
	bool _hasBeenVisitedOnce;

	protected RoomContent _roomContent;
	#endregion
	/// <summary>
	/// Static template cache keyed "Room_{type}_{severity}", shared by every room and emptied by
	/// LoadResourcesCleanup.
	/// </summary>
	protected static Dictionary<string, Room> __roomsTemplates;

	public RoomDebug CustomDebug;
	[System.Serializable]
	public class RoomDebug
	{

	}
	#endregion

	#region <Properties>
	#region Position
	/// <summary>
	/// getter only, (x; y) is the same as a [y][x] index for easy look ups.
	/// </summary>
	public Vector2 MapPosition { get; protected set; }
	#endregion

	#region Properties
	public int _SeverityAsIndex { get { return Severity - 1; } }
	#endregion

	#region Explored values
	public float _ExplorationNeededValue { get; protected set; }
	/// <summary>
	/// Example: 15 explored out of 60 needed gives 25.
	/// </summary>
	public float _ExploredValuePercentage { get { return _exploredValue / _ExplorationNeededValue * 100f; } }
	public float ExploredValue
	{
		get
		{
			return _exploredValue;
		}
		set
		{
			// Clamped to [0, needed], e.g. a needed value of 40 and a set of 55 store 40. An
			// unchanged value returns early, so there is no log entry, map update or regeneration.
			value = Mathf.Clamp(value, 0, _ExplorationNeededValue);
			if (_exploredValue == value)
			{
				return;
			}

			float oldExploredValue = _exploredValue;

			_exploredValue = value;
			
			if(TPSingleton<Logic>.Get().CampRoom != null)
			{
				// Logged only once a camp room is registered, and credited to whichever camp
				// entity is acting, null outside camp actions.
				TPSingleton<EffectsLog>.Get().AddDynamicLogEntry(new DLE_Exploration(TPSingleton<Logic>.Get().CampRoom._CurrentlyActingCampEntity, oldExploredValue, _exploredValue, Mathf.FloorToInt(_ExplorationNeededValue)));
			}

			// Unveil map around last discovered pos
			TPSingleton<Logic>.Get().Map.UpdateTilesInfo(MapPosition);

			
			// If exploration is completed, let's spawn the content!
			if (_exploredValue == _ExplorationNeededValue)
			{
				// Runs each time the value is set to exactly the threshold.
				Generate();

				if(TPSingleton<SteamStatsAndAchievements>.Get(true) != null && TPSingleton<Logic>.Get()._IsInited)
				{
					TPSingleton<SteamStatsAndAchievements>.Get().MapExplored = TPSingleton<LevelData>.Get().GetExploredRoomsPercentage();
				}
			}

			// Written last on purpose: GenerateEntitiesContent, called through Generate above,
			// sees the old saved value, detects a fresh exploration and shuffles entities.
			_SavedData.ExploredValue = _exploredValue;
		}
	}
	/// <summary>
	/// Exact float equality holds because both the clamp and the direct assignments store the
	/// threshold value itself.
	/// </summary>
	public bool _IsExplored { get { return ExploredValue == _ExplorationNeededValue; } }
	/// <summary>
	/// Becomes true once a RoomContent exists, whether from Generate or, in CampRoom, from a child
	/// found in the hierarchy.
	/// </summary>
	public bool _IsExploredAndGenerated { get { return _roomContent != null; } }
	#endregion

	#region Actions
	public CA_ExploreRoom _ExploreRoomAction { get; protected set; }
	#endregion

	#region Visited
	public bool _HasBeenVisitedOnce
	{
		get
		{
			return _hasBeenVisitedOnce;
		}
		protected set
		{
			_hasBeenVisitedOnce = value;
			_SavedData.HasBeenVisitedOnce = value;
		}
	}
	#endregion

	#region Data
	public SavedData_Room _SavedData { get; protected set; }
	#endregion

	#region Characters
	public List<Entity> _Entities { get; protected set; }
	public bool _HasFreeEntitySlot { get { return _Entities.Count < NbEntitySlots; } }
	public bool _HasEntities { get { return _Entities.Count > 0; } }
	#endregion
	#endregion

	#region <Events>
	protected override void Awake()
	{
		base.Awake();

		// CreateRoom also creates the cache, because it is static and can run before any room's
		// Awake.
		if (__roomsTemplates == null) { __roomsTemplates = new Dictionary<string, Room>(); }
	}
	protected override void Start()
	{
		base.Start();

		// If "Explored" is true in the inspector, generate content when built
		if (StartExplored
			|| _IsExplored)
		{
			// Sets the field directly, bypassing the ExploredValue setter, so no log entry, map
			// update or save write happens here.
			if (_roomContent == null)
			{
				_exploredValue = _ExplorationNeededValue;
				Generate();
			}
		}

		// If this is not the start room, close it by default
		if(TPSingleton<Logic>.Get().StartRoom != this)
		{
			// Every room except the start room starts inactive; Open reactivates it.
			gameObject.SetActive(false);
		}

		// Get optional components
		_ExploreRoomAction = GetComponent<CA_ExploreRoom>();
		if (_ExploreRoomAction != null)
		{
			_ExploreRoomAction.Target = this;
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
	public string _RandomMonster
	{
		get
		{
			if(_monstersDistributionTable == null)
			{
				TPDebug.LogError("_monstersDistributionTable should NEVER be null, but it is... Aborting!", this);
				return null;
			}

			// Random.Range with ints excludes the maximum, so the roll is 0 to 100 inclusive.
			return _monstersDistributionTable.GetStringForValue(Random.Range(0, 101));
		}
	}
	public virtual void Open()
	{
		if(_extendedDebug.Logs) { TPDebug.Log("Opening", this); }

		// The first visit decrements the map button's notification count by one and marks the room
		// visited in the save.
		if (!_HasBeenVisitedOnce)
		{
			_HasBeenVisitedOnce = true;
			TPSingleton<Logic>.Get().MapButtonNotif.Setup(TPSingleton<Logic>.Get().MapButtonNotif._Value - 1, false);
		}

		// Enable room game object
		gameObject.SetActive(true);

		// Open assumes content was generated; _roomContent must be non-null here.
		TPSingleton<ParallaxScrollingCam>.Get().Reinit(_roomContent.CamScrollRange);

		// Play ambient
		_roomContent.PlayAmbient(true);

		// Adjust Music atenuation (caves for instance)
		TPSingleton<SoundManager>.Get().FadeMusicAttenuation(0.0f, 2.0f);

		// TUTO_MAP is validated on entering any room other than the start room, and Q001 on
		// entering a severity-1 jungle room.
		if (TPSingleton<QuestManager>.Get()._CurrentQuestId == "TUTO_MAP")
		{
			// Player reaching "other" room than the start one
			if (this != TPSingleton<Logic>.Get().StartRoom)
			{
				TPSingleton<QuestManager>.Get().ValidateCurrentQuestFlag();
			}
		}
		else
		if(TPSingleton<QuestManager>.Get()._CurrentQuestId == "Q001"
			&& RoomType == E_RoomType.Jungle
			&& Severity == 1)
		{
			TPSingleton<QuestManager>.Get().ValidateCurrentQuestFlag();
		}
	}
	public virtual void Close()
	{
		if(_extendedDebug.Logs) { TPDebug.Log("Closing", this); }

		_roomContent.PlayAmbient(false);

		// Disable room game object
		gameObject.SetActive(false);
	}
	/// <summary>
	/// An unexplored room is forced explored through the setter, which generates its content,
	/// before it becomes the current room.
	/// </summary>
	public void GoToThisRoom()
	{
		if (!_IsExplored)
		{
			if(_extendedDebug.Logs) { TPDebug.LogWarning("Can't \"GoToThisRoom\" if unexplored! Auto-exploring it.", this); }
			ExploredValue = _ExplorationNeededValue;
		}

		TPSingleton<Logic>.Get().CurrentRoom = this;
	}

	public static Room GetRoomAtPos(Vector2 pos)
	{
		return TPSingleton<LevelData>.Get().GetRoomAtPos(pos);
	}
	public static bool IsExplorable(Room room)
	{
		return TPSingleton<LevelData>.Get().IsExplorable(room);
	}
	public bool _IsExplorable { get { return IsExplorable(this); } }

	public void RemoveEntity(Entity entity)
	{
		for (int i = 0; i < _Entities.Count; i++)
		{
			if (_Entities[i] == entity)
			{
				// The same index is removed from _SavedData.EntitiesNames, so this relies on both
				// lists keeping the same order, as Init and RandomEntitiesSlots do. Only the first
				// match is removed.
				_Entities.RemoveAt(i);
				StartCoroutine(entity.FadeOutAndDestroy());

				_SavedData.EntitiesNames.RemoveAt(i);

				return;
			}
		}
	}

	public Entity GetEntity(string nameToFind)
	{
		for(int i = 0; i < _Entities.Count; i++)
		{
			if(_Entities[i].name == nameToFind)
			{
				return _Entities[i];
			}
		}
		return null;
	}
	public void ExecutePendingKills()
	{
		// Avoid "Collection was modified; enumeration operation may not execute" when removing entities instantly, so list them first
		List<Entity> entitiesToRemove = new List<Entity>();
		for (int i = 0; i < _Entities.Count; i++)
		{
			if (_Entities[i]._PendingKill)
			{
				entitiesToRemove.Add(_Entities[i]);
			}
		}
		for (int i = 0; i < entitiesToRemove.Count; i++)
		{
			RemoveEntity(entitiesToRemove[i]);
		}
	}
	/// <summary>
	/// An index outside the content's LUT array returns null rather than throwing.
	/// </summary>
	public Texture2D GetDayTimeLUT(int index)
	{
		if (index < 0
			|| index >= _roomContent.DayTimeLUTs.Length)
		{
			return null;
		}
		return _roomContent.DayTimeLUTs[index];
	}

	public void UpdateMyDayTimeAffectedContent()
	{
		_roomContent.UpdateMyDayTimeAffectedContent();
	}
	#endregion

	#region <Statics>
	/// <summary>
	/// Expects MapPosition to be set already, as CreateRoom does, because the saved data is looked
	/// up by it.
	/// </summary>
	public override void Init()
	{
		base.Init();

		// NB: we assume there are at most 9 severity levels by design
		if(Severity > DataLookup.__MAX_SEVERITY)
		{
			Severity = DataLookup.__MAX_SEVERITY;
		}

		if (TPSingleton<LevelData>.Get().LoadedDataRooms == null)
		{
			_SavedData = new SavedData_Room();
		}
		else
		{
			// Loaded data is indexed [x, y] by MapPosition; without loaded data a fresh
			// SavedData_Room is used.
			_SavedData = TPSingleton<LevelData>.Get().LoadedDataRooms[(int)MapPosition.x, (int)MapPosition.y];
		}

		// These entries are prefab components, not scene objects; GenerateEntitiesContent later
		// replaces each with an instance.
		_Entities = new List<Entity>();

		// Entities

		// If the saved room has entities, load them and add them to this
		if (_SavedData.EntitiesNames.Count > 0)
		{
			GameObject entityPrefab;
			for (int i = 0; i < _SavedData.EntitiesNames.Count; i++)
			{
				// RemoveAt(i--) keeps the scan on the element that slid down. With names ["A", "",
				// "B"], removing "" at 1 sets i to 0, and the increment moves to "B" at 1.
				if (string.IsNullOrEmpty(_SavedData.EntitiesNames[i])) { _SavedData.EntitiesNames.RemoveAt(i--); continue; }

				if ((entityPrefab = Resources.Load("Prefabs/RoomEntities/" + _SavedData.EntitiesNames[i]) as GameObject) == null)
				{
					TPDebug.LogWarning(string.Format("Init => loading entities from save: entity \"{0}\" not found in Resources. Aborting its instantiation.", _SavedData.EntitiesNames[i]), this);
					_SavedData.EntitiesNames.RemoveAt(i--);
					continue;
				}

				_Entities.Add(entityPrefab.GetComponent<Entity>());
			}
		}

		// Explored value
		if(_SavedData.ExplorationNeededValue == -1) // -> NEW
		{
			// A saved ExplorationNeededValue of -1 marks a new room. The +1 makes the integer roll
			// inclusive, e.g. min 20 and max 30 give 20 to 30.
			DataRoomSeverityEffect data = DataLookup.GetRoomSeverityEffect(Severity);
			_ExplorationNeededValue = Random.Range((int)data._ExplorationNeededMin, (int)data._ExplorationNeededMax + 1);
			_SavedData.ExplorationNeededValue = _ExplorationNeededValue;
		}
		else // -> Previously saved, use the value from file
		{
			_ExplorationNeededValue = _SavedData.ExplorationNeededValue;
			// A saved ExploredValue of -1 means no progress was saved, so the field keeps its
			// default.
			if (_SavedData.ExploredValue != -1)
			{
				_exploredValue = _SavedData.ExploredValue;
			}
			
		}

		// HasBeenVisitedOnce
		_hasBeenVisitedOnce = _SavedData.HasBeenVisitedOnce;
	}
	/// <summary>
	/// Creates a room as specific prefab and settles its content.
	/// -> LevelData.Create => CreateRoom => Init(), Generate(), etc.
	/// </summary>
	/// <param name="pos"></param>
	/// <param name="roomType"></param>
	/// <param name="roomSeverity">In [1, 9]</param>
	/// <returns></returns>
	public static Room CreateRoom(Vector2 pos, E_RoomType roomType, int roomSeverity)
	{
		// An Error type logs and returns null; a Void type returns null silently, leaving that map
		// cell empty.
		int x = (int)pos.x;
		int y = (int)pos.y;

		if(roomType == E_RoomType.Error)
		{
			TPDebug.LogError(string.Format("Room{0},{1} is of type ERROR!", x, y));
			return null;
		}
		else
		if(roomType == E_RoomType.Void)
		{
			return null;
		}

		// Example: a Jungle room of severity 2 uses the key "Room_Jungle_2", loaded from
		// Resources/Prefabs/RoomsTemplates the first time.
		string roomTypePath = string.Format("Room_{0}_{1}", roomType.ToString(), roomSeverity);
		if (__roomsTemplates == null) { __roomsTemplates = new Dictionary<string, Room>(); }
		Room roomPrefab;
		if (__roomsTemplates.ContainsKey(roomTypePath))
		{
			roomPrefab = __roomsTemplates[roomTypePath];
		}
		else
		{
			GameObject roomGO = Resources.Load("Prefabs/RoomsTemplates/" + roomTypePath) as GameObject;
			if (roomGO == null)
			{
				TPDebug.LogError(string.Format("Room template \"{0}\" not found for Room_{1}_{2}! Aborting its creation.", roomTypePath, x, y));
				return null;
			}
			roomPrefab = roomGO.GetComponent<Room>();
			if(roomPrefab == null)
			{
				TPDebug.LogError(string.Format("Room template \"{0}\" for Room_{1}_{2} is invalid! Aborting its creation.", roomTypePath, x, y));
				return null;
			}

			// Share for future use
			__roomsTemplates.Add(roomTypePath, roomPrefab);
		}
		

		Room roomInstance = Instantiate(roomPrefab) as Room;
		roomInstance.transform.parent = TPSingleton<Logic>.Get().RoomsContainerTR;
		roomInstance.transform.localPosition = Vector3.zero;
		roomInstance.name = string.Format("Room_{0},{1}_{2}_{3}", x, y, roomType, roomSeverity);

		// MapPosition must be assigned before Init, which reads it.
		roomInstance.MapPosition = pos;
		roomInstance.Init();

		// The first Camp room of severity 1 that is created becomes the start room.
		if (TPSingleton<Logic>.Get().StartRoom == null && roomType == E_RoomType.Camp && roomSeverity == 1)
		{
			TPSingleton<Logic>.Get().StartRoom = roomInstance;
		}

		return roomInstance;
	}
	/// <summary>
	/// Visual content comes before entities because entity placement looks up slots inside
	/// _roomContent.
	/// </summary>
	public void Generate()
	{
		// Unveil map around them
		TPSingleton<Logic>.Get().Map.UpdateTilesInfo(MapPosition);

		// Visual content
		GenerateVisualContent();

		// Entities content
		GenerateEntitiesContent();
	}
	public virtual void GenerateVisualContent()
	{
		if(_extendedDebug.Logs) { TPDebug.Log("Generating visual content", this); }
		if (PossibleRoomContent.Count == 0)
		{
			TPDebug.LogError("This room has no possible content! ABORTING...", this);
			return;
		}

		// Get former template or pick a random one
		GameObject whichContent;
		// -1 means no template was chosen yet. The chosen index is saved so a reload rebuilds the
		// same layout.
		if(_SavedData.RoomContentTemplateIndex == -1)
		{
			// Random pick
			int contentIndex;
			do
			{
				contentIndex = Random.Range(0, PossibleRoomContent.Count);
				whichContent = PossibleRoomContent[contentIndex];

			} while (whichContent == null); // Ignore null entities (bypass exclusion chance)

			_SavedData.RoomContentTemplateIndex = contentIndex;
		}
		else
		{
			// Pick from save
			whichContent = PossibleRoomContent[_SavedData.RoomContentTemplateIndex];
		}

		// Content
		if (_extendedDebug.Logs) { TPDebug.Log(string.Format("Template is {0}", whichContent), this); }
		// The template is instantiated as a child of the room, placed at its origin.
		_roomContent = (Instantiate(whichContent) as GameObject).GetComponent<RoomContent>();
		_roomContent.transform.parent = transform;
		_roomContent.transform.localPosition = Vector3.zero;

		// Find Prop container and instantiate one prop in it
		LoadDynamicPropsContent();

		_roomContent.gameObject.SetActive(true);
	}
	/// <summary>
	/// Each call instantiates another copy of PropsGO under the content; nothing happens without
	/// content.
	/// </summary>
	public virtual void LoadDynamicPropsContent()
	{
		if (_roomContent == null)
		{
			return;
		}
		
		// Find Prop container and instantiate one prop in it
		if (_roomContent.PropsGO != null)
		{
			GameObject chosenProp = Instantiate(_roomContent.PropsGO) as GameObject;
			chosenProp.transform.parent = _roomContent._transform;
			chosenProp.transform.localPosition = Vector3.zero;
		}
	}
	public virtual void GenerateEntitiesContent()
	{
		if (_extendedDebug.Logs) { TPDebug.Log("Generating entities content", this); }
		// Entities (randomly place entities in slots
		if (_SavedData.ExploredValue != _exploredValue) // If exploredValue is different from saved data, it means this room is new: let's randomly place the found entities! Otherwise, dont regenerate: it would change the "found" entities..
		{
			RandomEntitiesSlots();
		}
	
		// Entity i goes to the child "RoomEntities/Slot{i+1}", e.g. index 0 to Slot1. An entity
		// with no matching slot stays a prefab reference.
		for (int i = 0, iLen = _Entities.Count; i < iLen; i++)
		{
			if (_Entities[i] != null)
			{
				Transform slot = _roomContent.transform.FindChild("RoomEntities").FindChild(string.Format("Slot{0}", (i + 1)));
				if (slot == null)
				{
					continue;
				}

				_Entities[i] = Instantiate(_Entities[i]) as Entity;

				// Stripping "(Clone)" keeps names equal to prefab names, which GetEntity,
				// GetCampEntity and the saved names rely on.
				_Entities[i].name = _Entities[i].name.RemoveFirstOccurrence("(Clone)");
				_Entities[i].transform.parent = slot;
				_Entities[i].transform.localPosition = Vector3.zero;
				_Entities[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			}
		}
	}

	/// <summary>
	/// After this, Awake or CreateRoom rebuilds the cache on next use.
	/// </summary>
	public static void LoadResourcesCleanup()
	{
		__roomsTemplates.Clear();
		__roomsTemplates = null;
	}

	/// <summary>
	/// Called when room exploration is complete -> reshuffle entities order randomly once, then they're reloaded from save
	/// </summary>
	public void RandomEntitiesSlots()
	{
		// Slot placement follows list order, so the shuffle decides which SlotN each entity lands
		// in; the names are then saved in that order.
		_Entities.Shuffle();

		// Save
		_SavedData.EntitiesNames.Clear();
		for (int i = 0; i < _Entities.Count; i++)
		{
			_SavedData.EntitiesNames.Add(_Entities[i].name);
		}
	}

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion
}
