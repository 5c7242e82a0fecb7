/*
 * Persists and restores one game session as tagged sections in a per-profile file, plus optional
 * per-day checkpoint files. Awake reads the profile and checkpoint indices from PlayerPrefs and
 * decides whether this session is a loaded game; Start then loads it, and later Save calls write
 * it. Every file path is rebuilt on each access from the shared _profileId and _saveId fields, so
 * SetSaveId or a profile query must run before any section is read or written, and the section
 * methods reuse whatever pair was set last. Loading mostly parks raw data on Logic, LevelData and
 * other singletons instead of applying it here.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SaveManager : TPSingleton<SaveManager>
{
	#region Checkpoints
	/// <summary>
	/// With a value of 1, DayNumber % 1 is 0 for every day, so each save that allows checkpoints
	/// also writes one for the current day.
	/// </summary>
	private const int __CHECKPOINTS_FREQUENCY = 1;

	#endregion Checkpoints

	#region Profiles
	/// <summary>
	/// Selects the profile folder; ProfileExist, IsProfileEmpty and DeleteProfile overwrite it as a
	/// side effect, so querying another profile also redirects later saves to that profile.
	/// </summary>
	int _profileId = 0;

	/// <summary>
	/// File name suffix: empty for the main save, "_NNN" for a checkpoint; while still null it
	/// formats the same as empty.
	/// </summary>
	string _saveId = null;
	#endregion Profiles

	/// <summary>
	/// Checkpoint index read from PlayerPrefs; -2 marks a new game, and Start maps it to -1 (the
	/// main save) only when the debug Load setting forces loading.
	/// </summary>
	int loadId = 0;

	/// <summary>
	/// When set, the Steam user ID becomes the top folder in _profileFolder, so each Steam account
	/// gets its own profiles.
	/// </summary>
	protected bool _isSteamVersion = false;

	public SaveManagerDebug CustomDebug;
	[System.Serializable] public class SaveManagerDebug
	{
		public enum E_LoadType { UsePlayerPrefs, DontLoad, Load }
		public E_LoadType LoadType = E_LoadType.UsePlayerPrefs;

		public enum E_SaveType { Save, DontSave }
		public E_SaveType AutoSaveType = E_SaveType.Save;

		public int LoadCheckpoint = -1;
		public int LoadProfile = -1;
	}

	public bool _IsLoadedGame { get; protected set; }

	protected override void Awake()
	{
		base.Awake();

		_isSteamVersion = (SteamChecker.Get(true) != null);
		if (_extendedDebug.Logs)
		{
			TPDebug.LogWarning("Is this STEAM build? " + _isSteamVersion, this);
			
			if (_isSteamVersion)
			{
				if (SteamManager.Initialized) TPDebug.Log("Steam user ID is " + Steamworks.SteamUser.GetSteamID(),null);
				else TPDebug.LogError("It is supposed to be Steam version but SteamManager isn't initialized! This may really be dangerous towards save files...",null);
			}
		}

		// Both keys default to 0 when absent, so with no PlayerPrefs set the game loads checkpoint
		// 0 (suffix "_000") of profile 0.
		_profileId = PlayerPrefs.GetInt("LoadProfileIndex",0);
		// The DontLoad debug setting suppresses loading even for a saved index, and Load forces it
		// even for -2; e.g. loadId -2 with UsePlayerPrefs gives a fresh game.
		loadId = PlayerPrefs.GetInt("LoadCheckpointIndex",0);
		
		// used for spawn pos on load and to tell other entities not to save
		_IsLoadedGame = ((loadId != -2) && (CustomDebug.LoadType != SaveManagerDebug.E_LoadType.DontLoad)) || CustomDebug.LoadType == SaveManagerDebug.E_LoadType.Load;
	}

	protected override void Start()
	{
		base.Start();
		// _IsLoadedGame stays true even when Load finds no file and returns early.
		if (_IsLoadedGame) Load(loadId == -2 ? -1 : loadId);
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

	#region Save and Load methods
	/// <summary>
	/// Guarded entry point for autosaves: nothing is written after game over, at night, while time
	/// advances unless checkpoints are allowed, or when debug saving is off. The main file is
	/// rewritten first; with allowCheckpoints on day 7 a second copy goes to the "_007" file.
	/// </summary>
	public void Save(bool allowCheckpoints = false)
	{
		if (Logic.Get(false).GameIsOver ||
			DayManager.Get(false)._IsNight || 
			(DayManager.Get(false)._AdvancingTime && !allowCheckpoints) ||
			CustomDebug.AutoSaveType == SaveManagerDebug.E_SaveType.DontSave) return;
		Save(-1);
		
		if (allowCheckpoints && DayManager.Get(false)._DayNumber % __CHECKPOINTS_FREQUENCY == 0) Save(DayManager.Get(false)._DayNumber);
	}

	/// <summary>
	/// SetSaveId must come first because every section writes under _savePrefix; sections are
	/// written in the same order Load reads them, and _saveId stays pointing at this file
	/// afterwards.
	/// </summary>
	private void Save(int checkpointNb)
	{
		SetSaveId(checkpointNb);
		SaveRooms();
		SaveGameFlags();
		SaveCharacters();
		SaveInventory();
		SaveDialogues();
		SaveCraft();
		SaveMisc();
	}
	/// <summary>
	/// The public section writers use the current _saveId without setting it, so a direct call
	/// writes into whichever file was selected last.
	/// </summary>
	public void SaveGameFlags()
	{
		if (_extendedDebug.Logs) TPDebug.Log("________ Saving Game Flags ________",this);

		GameFlag[] flags = GameFlags.Get(false).Flags;
		Dictionary<string, bool> savedList = new Dictionary<string, bool>();
		for (int i = 0; i < flags.Length; i++)
		{
			// Null slots are skipped; two flags with the same Name make Dictionary.Add throw,
			// which aborts this and all later sections of the save.
			if (flags[i] != null) savedList.Add(flags[i].Name, flags[i].value);
		}
		ES2.Save(savedList, _savePrefix + "GameFlags");
	}

	public void SaveInventory()
	{
		if (_extendedDebug.Logs) TPDebug.Log("________ Saving Inventory ________",this);

		ES2.Save(Inventory.Get(false)._Entries, _savePrefix + "Inventory");
	}

	public void SaveMisc()
	{
		if (_extendedDebug.Logs) TPDebug.Log("________ Saving Misc Stuff ________",this);

		ES2.Save(QuestManager.Get(false)._CurrentQuestIndex, _savePrefix + "CurrentQuestIndex");
		ES2.Save(DayManager.Get(false)._DayNumber, _savePrefix + "CurrentDay");
		ES2.Save(DayManager.Get(false)._TimeOfDay, _savePrefix + "CurrentTimeOfDay");
		ES2.Save(WaterSupplies.Get(false).Value,_savePrefix+"WaterSupplies");

		// plane uses
		CampEntity _planeEntity = Logic.Get(false).CampRoom.GetCampEntity("PlaneEntity");
		// A missing plane entity and a missing action both store 0, so LoadMisc always finds this
		// tag.
		if (_planeEntity != null)
		{
			CampEntityAction _planeCampEntityAction = _planeEntity._Action;
			ES2.Save(_planeCampEntityAction != null ? _planeCampEntityAction.NbUses : 0,_savePrefix+"RemainingPlaneUses");
		}
		else ES2.Save(0,_savePrefix+"RemainingPlaneUses");

		// fire intensity
		FireCampEntity _fireCampEntity = Logic.Get(false).CampRoom.GetCampEntity("FireCampEntity") as FireCampEntity;
		// The as-cast yields null when the entity isn't a FireCampEntity, which also stores 0.
		ES2.Save(_fireCampEntity != null ? _fireCampEntity.Intensity : 0f,_savePrefix+"FireIntensity");

		// remaining survivors
		ES2.Save(CharacterEntity.__NbCharactersAlive, _savePrefix + "Nb_Survivors");

		// current quest Id
		ES2.Save(QuestManager.Get(false)._CurrentQuestId,_savePrefix+"QuestId");

		// time
		DateTime date = DateTime.Now;
		// Short date and time strings follow the current culture, so the stored text differs
		// between system locales.
		string dateFormat = string.Format("{0} {1}", date.ToShortDateString(), date.ToShortTimeString());
		ES2.Save(dateFormat, _savePrefix + "Timestamp");
	}

	public void SaveRooms()
	{
		if (_extendedDebug.Logs) TPDebug.Log("________ Saving Rooms ________",this);

		int lengthX = LevelData.Get(false)._Rooms.GetLength(0);
		int lengthZ = LevelData.Get(false)._Rooms.GetLength(1);
		// Mirror grid with the same dimensions as the level's room array; empty cells stay null so
		// Load2DArray restores the same shape.
		SavedData_Room[,] savedRooms = new SavedData_Room[lengthX, lengthZ];

		for (int x = 0; x < lengthX; x++)
		{
			for (int y = 0; y < lengthZ; y++)
			{
				Room room = LevelData.Get(false)._Rooms[x, y];
				if (room != null) savedRooms[x, y] = room._SavedData;
				else savedRooms[x, y] = null;
			}
		}
		// With no explored room the old CurrentlyExploredRoom tag is deleted, so the Exists check
		// in LoadRooms won't restore a stale position.
		ES2.Save2DArray(savedRooms, _savePrefix + "Rooms");

		// saving last room position
		if (Logic.Get(false).CurrentlyExploredRoom != null) ES2.Save(Logic.Get(false).CurrentlyExploredRoom.MapPosition, _savePrefix + "CurrentlyExploredRoom");
		else if (ES2.Exists(_savePrefix + "CurrentlyExploredRoom") ) ES2.Delete(_savePrefix + "CurrentlyExploredRoom");
	}

	public void SaveDialogues()
	{
		if (_extendedDebug.Logs) TPDebug.Log("________ Saving Dialogues ________",this);

		Dictionary<int,bool> list = DataLookup.GetAlreadyPlayedDialoguesIds();

		ES2.Save(list, _savePrefix + "Dialogues");
	}

	public void SaveCraft()
	{
		if (_extendedDebug.Logs) TPDebug.Log("________ Saving Craft ________",this);

		ES2.Save(Crafting.Get(false)._SavedData, _savePrefix+"Craft");
	}

	public void SaveCharacters()
	{
		if (_extendedDebug.Logs) TPDebug.Log("________ Saving Characters ________",this);

		Dictionary<string, SavedData_Character> list = new Dictionary<string, SavedData_Character>();
		for (int i = 0; i < CharacterEntity.__Characters.Count; i++)
		{
			// Characters are keyed by Name, so two characters sharing a name make Add throw; null
			// entries are skipped.
			if (CharacterEntity.__Characters[i] != null) list.Add(CharacterEntity.__Characters[i].Name, CharacterEntity.__Characters[i]._SavedData);
		}
		ES2.Save(list, _savePrefix + "Characters");
	}

	/// <summary>
	/// Selects the file, then returns silently if it doesn't exist, leaving every singleton
	/// untouched. Sections are read in the order they were saved, rooms first and misc last.
	/// </summary>
	private void Load(int checkpointNb)
	{
		SetSaveId(checkpointNb);

		if (!ES2.Exists(_saveFile)) return;

		LoadRooms();
		LoadGameFlags();
		LoadCharacters();
		LoadInventory();
		LoadDialogues();
		LoadCraft();
		LoadMisc();
	}

	private void LoadGameFlags()
	{
		if (_extendedDebug.Logs) TPDebug.Log("________ Loading Game Flags ________",this);

		// If GameFlags is already initialised, saved values are applied through flag.Load;
		// otherwise they are stored in ValueOnStart instead. Saved names with no matching flag are
		// ignored in both branches.
		if (GameFlags.Get(false)._IsInited)
		{
			if (_extendedDebug.Logs) TPDebug.Log("(with GameFlags already inited)",this);

			Dictionary<string,bool> savedFlags = ES2.LoadDictionary<string,bool>(_savePrefix + "GameFlags");
			
			GameFlag flag;
			foreach (KeyValuePair<string,bool> kpv in savedFlags)
			{
				flag = GameFlags.Get(false).GetFlag(kpv.Key);
				if (flag != null) flag.Load(kpv.Value);
			}
		}
		else
		{
			if (_extendedDebug.Logs) TPDebug.Log("(with GameFlags NOT inited)",this);

			Dictionary<string,bool> savedFlags = ES2.LoadDictionary<string,bool>(_savePrefix + "GameFlags");
			
			GameFlag flag;
			foreach (KeyValuePair<string,bool> kpv in savedFlags)
			{
				flag = GameFlags.Get(false).GetFlag(kpv.Key);
				if (flag != null) flag.ValueOnStart = kpv.Value;
			}
		}
	}

	private void LoadInventory()
	{
		if (_extendedDebug.Logs) TPDebug.Log("________ Loading Inventory ________",this);

		Inventory.Get(false).Load(ES2.LoadList<DataInventoryEntry>(_savePrefix + "Inventory"));
	}

	private void LoadMisc()
	{
		if (_extendedDebug.Logs) TPDebug.Log("________ Loading Misc Stuff ________",this);

		// Each value is read back with the type it was saved as, under the same tag names SaveMisc
		// used.
		QuestManager.Get(false).Load(ES2.Load<int>(_savePrefix + "CurrentQuestIndex"));
		DayManager.Get(false).Load(ES2.Load<int>(_savePrefix + "CurrentDay"), ES2.Load<int>(_savePrefix + "CurrentTimeOfDay"));
		WaterSupplies.Get(false).Load(ES2.Load<int>(_savePrefix + "WaterSupplies"));

		// plane uses count is stored in Logic since it must be set after everybody been initialized
		Logic.Get(false).PlaneUsesOnLoad = ES2.Load<int>(_savePrefix + "RemainingPlaneUses");
		// Fire intensity is parked on Logic like the plane uses, read as float to match the 0f
		// default written by SaveMisc.
		Logic.Get(false).FireCampIntensityOnLoad = ES2.Load<float>(_savePrefix + "FireIntensity");
	}

	/// <summary>
	/// Only stores the room grid and the optional start position on LevelData and Logic; no Room
	/// object is touched here.
	/// </summary>
	private void LoadRooms()
	{
		if (_extendedDebug.Logs) TPDebug.Log("________ Loading Rooms ________",this);

		// loading rooms data
		LevelData.Get(false).LoadedDataRooms = ES2.Load2DArray<SavedData_Room>(_savePrefix + "Rooms");

		// loading last room position
		if (ES2.Exists(_savePrefix + "CurrentlyExploredRoom")) Logic.Get(false).CurrentlyExploredRoomAtStartupPos = ES2.Load<Vector2>(_savePrefix + "CurrentlyExploredRoom");
	}

	private void LoadDialogues()
	{
		if (_extendedDebug.Logs) TPDebug.Log("________ Loading Dialogues ________",this);

		Logic.Get(false).LoadedDialoguesStates = ES2.LoadDictionary<int, bool>(_savePrefix + "Dialogues");
	}

	private void LoadCraft()
	{
		if (_extendedDebug.Logs) TPDebug.Log("________ Loading Craft ________",this);

		Crafting.Get(false).Load(ES2.Load<SavedData_Craft>(_savePrefix+"Craft"));
	}

	private void LoadCharacters()
	{
		if (_extendedDebug.Logs) TPDebug.Log("________ Loading Characters ________",this);

		Logic.Get(false).LoadedDataCharacters = ES2.LoadDictionary<string, SavedData_Character>(_savePrefix + "Characters");
	}
	#endregion Save and Load methods

	/// <summary>
	/// -1 clears the suffix for the main file; any other number is zero-padded to at least three
	/// digits, e.g. 7 gives "_007" and 1234 gives "_1234".
	/// </summary>
	private void SetSaveId(int checkpointNumber = -1)
	{
		_saveId = checkpointNumber != -1 ?
							string.Format("_{0:000}",checkpointNumber) :
							string.Empty;
	}

	/// <summary>
	/// Deletes one save file of the current profile, then removes the profile folder if it exists
	/// and holds no files; does nothing at all when debug saving is off.
	/// </summary>
	public void Delete(int checkpointNumber = -1)
	{
		if (CustomDebug.AutoSaveType == SaveManagerDebug.E_SaveType.DontSave) return;

		SetSaveId(checkpointNumber);

		if (ES2.Exists(_saveFile)) ES2.Delete(_saveFile);

		if (ProfileExist(_profileId) && IsProfileEmpty(_profileId)) DeleteProfile(_profileId);
	}

	/// <summary>
	/// Sets _profileId as a side effect before checking that the folder exists.
	/// </summary>
	public bool ProfileExist(int profile = 0)
	{
		_profileId = profile;
		return ES2.Exists(_profileFolder);
	}

	private bool IsProfileEmpty(int profile = 0)
	{
		_profileId = profile;
		return (_ProfileSavesIds.Length == 0);
	}

	public void DeleteProfile(int profile = 0)
	{
		_profileId = profile;
		if (ES2.Exists(_profileFolder)) ES2.Delete(_profileFolder);
	}

	// FILENAMES
	#region Filenames
	private string _savePrefix { get { return _saveFile + "?tag="; } }

	/// <summary>
	/// For non-Steam profile 2, checkpoint 7, this yields "Profile2/" + base name + "_007.sib";
	/// _savePrefix appends "?tag=" so each section is a separate tag inside this one file.
	/// </summary>
	private string _saveFile { get { return string.Format("{0}/SaveInBermuda{1}.sib", _profileFolder, _saveId); } }
    private string _profileFolder
    {
        get
        {
            // The Steam user ID is read again on every path access.
            string steamFolder = _isSteamVersion ? 
                Steamworks.SteamUser.GetSteamID().ToString() + "/" :
                string.Empty;

            string folder = steamFolder + "Profile" + _profileId;

            return folder;
        }
    }

	/// <summary>
	/// Lists the files in the current profile folder; an empty array is what IsProfileEmpty treats
	/// as an empty profile.
	/// </summary>
	public string[] _ProfileSavesIds { get { return ES2.GetFiles(_profileFolder); } }
	#endregion Filenames

	protected override void OnApplicationQuit()
	{
		// Goes through the guarded Save, so quitting at night or after game over writes nothing,
		// and no checkpoint is written.
		Save(false);
	}

	protected override void DebugInputs()
	{
		base.DebugInputs();		

		// Debug hotkey running the same guarded save as quitting.
		if (Input.GetKeyDown(KeyCode.S)) Save(false);
	}



	
	// DEBUG

	[ContextMenu("Save GameFlags")]
	private void DebugSaveGameFlags()
	{
		// These editor context-menu commands each rewrite one section into whichever file _saveId
		// last selected, bypassing the guards in Save.
		TPDebug.Log("--Debug Command-- DebugSaveGameFlags",this);

		SaveGameFlags();
	}

	[ContextMenu("Save Inventory")]
	private void DebugSaveInventory()
	{
		TPDebug.Log("--Debug Command-- DebugSaveInventory",this);

		SaveInventory();
	}

	[ContextMenu("Save Misc")]
	private void DebugSaveMisc()
	{
		TPDebug.Log("--Debug Command-- DebugSaveMisc",this);

		SaveMisc();
	}

	[ContextMenu("Save Rooms")]
	private void DebugSaveRooms()
	{
		TPDebug.Log("--Debug Command-- DebugSaveRooms",this);

		SaveRooms();
	}

	[ContextMenu("Save Dialogues")]
	private void DebugSaveDialogues()
	{
		TPDebug.Log("--Debug Command-- DebugSaveDialogues", this);

		SaveDialogues();
	}

	[ContextMenu("Save Craft")]
	private void DebugSaveCraft()
	{
		TPDebug.Log("--Debug Command-- DebugSaveCraft", this);

		SaveCraft();
	}

	[ContextMenu("Save Characters")]
	private void DebugSaveCharacters()
	{
		TPDebug.Log("--Debug Command-- DebugSaveCharacters",this);

		SaveCharacters();
	}
	
}
