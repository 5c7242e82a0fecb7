/*
 * Tracks two kinds of progress over the craftable-item table in DataLookup: a single research
 * track that unlocks entries one index at a time, and a per-item crafting value that fills up to
 * each item's difficulty. Every property setter also writes the new value into _SavedData when one
 * exists, so the save object stays in step with live state. Init, run from Start, either builds
 * fresh save data or restores the fields from an object given earlier through Load, so Load has to
 * happen before Init to take effect. Research and Craft post log entries through EffectsLog and
 * return whether a step completed.
 */
using UnityEngine;
using System;
using System.Linq;

public class Crafting : TPSingleton<Crafting>
{
	/// <summary>
	/// Inspector-editable values holding a craft id and a value to apply to it.
	/// </summary>
	[Serializable]
	public class CraftingDebug
	{
		public string CraftId = "CampFire";
		public float NewCraftValue = 100.0f;
	}


	#region Exposed
	#endregion


	#region Fetched

	#endregion


	#region Internal
	/// <summary>
	/// Index of the next entry in DataLookup._craftableItems to research; reaching the table length
	/// means all research is done.
	/// </summary>
	int _currentResearchIndex;
	float _currentResearchValue;
	
	/// <summary>
	/// -1 means no recipe is selected.
	/// </summary>
	protected int _currentlySelectedCraftableElementIndex;
	
	/// <summary>
	/// Progress of each craftable entry, indexed like DataLookup._craftableItems; a value of 0
	/// means the craft has not been started.
	/// </summary>
	public float[] _craftingValues;
	
	protected int _nbRadioUses;


	#endregion


	#region Debug
	public CraftingDebug CustomDebug;
	#endregion


	#region Properties
	public int _CurrentResearchIndex
	{
		get { return _currentResearchIndex; }
		protected set
		{
			_currentResearchIndex = value;
			if (_SavedData != null)
			{
				_SavedData.CurrentResearchIndex = _currentResearchIndex;
			}
		}
	}


	public float _CurrentResearchValue
	{
		get { return _currentResearchValue; }
		protected set
		{
			_currentResearchValue = value;
			if (_SavedData != null)
			{
				_SavedData.CurrentResearchValue = _currentResearchValue;
			}
		}
	}


	/// <summary>
	/// Returns 0 once research is complete, so callers need not check the index against the table.
	/// </summary>
	public float _CurrentResearchNeededValue { get { return _CurrentResearchIndex >= DataLookup._craftableItems.Length ? 0.0f : DataLookup._craftableItems[_CurrentResearchIndex]._ResearchDifficulty; } }
	public float _CurrentResearchValuePercentage
	{
		// When research is complete this returns 100 before the table is indexed, so the
		// past-the-end index is never read.
		get { return _IsResearchComplete ? 100.0f : _CurrentResearchValue / (float)DataLookup._craftableItems[_CurrentResearchIndex]._ResearchDifficulty * 100.0f; }
	}
	
	
	public int CurrentlySelectedCraftableElementIndex
	{
		get { return _currentlySelectedCraftableElementIndex; }
		set
		{
			// The value is clamped to the range -1 to the table length before being stored and
			// mirrored into the save data.
			_currentlySelectedCraftableElementIndex = Mathf.Clamp(value, -1, DataLookup._craftableItems.Length);
			if (_SavedData != null)
			{
				_SavedData.CurrentCraftIndex = _currentlySelectedCraftableElementIndex;
			}
		}
	}
	
	public float[] _CraftingValues
	{
		get { return _craftingValues; }
		protected set
		{
			_craftingValues = value;
			if (_SavedData != null)
			{
				_SavedData.CraftValues = _craftingValues;
			}
		}
	}


	public SavedData_Craft _SavedData
	{
		get;
		protected set;
	}


	public int _NbRadioUses
	{
		get { return _nbRadioUses; }
		protected set
		{
			_nbRadioUses = value;
			if (_SavedData != null)
			{
				_SavedData.NbRadioUses = _nbRadioUses;
			}
		}
	}
	#endregion


	#region Methods
	protected override void Awake()
    {
		base.Awake();
    }


    protected override void Start()
    {
		base.Start();

		Init();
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
	
	
	public override void Init()
	{
		base.Init();

		// With no loaded save, fresh state is built; the setters below fill the new save object as
		// they run, because _SavedData is assigned first.
		if (_SavedData == null)
		{
			_SavedData = new SavedData_Craft();

			// Research
			_CurrentResearchIndex = DataLookup.__CRAFTING_RESEARCH_START_INDEX;
			_CurrentResearchValue = 0.0f;

			// Crafts
			CurrentlySelectedCraftableElementIndex = -1;
			_CraftingValues = new float[DataLookup._craftableItems.Length];
			for (int i = 0; i < _CraftingValues.Length; i++)
			{
				_CraftingValues[i] = 0.0f;
			}

			// Extras
			_NbRadioUses = 0;
		}
		else
		{
			// Restores live fields from the loaded save; each setter writes the same value back
			// into _SavedData.
			_CurrentResearchIndex = _SavedData.CurrentResearchIndex;
			_CurrentResearchValue = _SavedData.CurrentResearchValue;
			CurrentlySelectedCraftableElementIndex = _SavedData.CurrentCraftIndex;
			_CraftingValues = _SavedData.CraftValues;
			_NbRadioUses = _SavedData.NbRadioUses;
		}
	}


	/// <summary>
	/// Only stores the object; nothing is restored until Init runs.
	/// </summary>
	public void Load(SavedData_Craft savedData)
	{
		_SavedData = savedData;
	}


	/// <summary>
	/// Sets research progress on the current recipe to an absolute value, not an increment.
	/// Example: difficulty 50, current 30, newValue 80 is clamped to 50, which equals the
	/// difficulty, so the index advances, the value resets to 0 and the method returns true.
	/// </summary>
	public bool Research(float newValue)
	{
		if (_IsResearchComplete) return false;

		bool researchComplete = false;

		DataCraftableElem data = DataLookup._craftableItems[_CurrentResearchIndex];

		newValue = Mathf.Clamp(newValue, 0.0f, (float)data._ResearchDifficulty);

		// Same value, exit.
		if (_CurrentResearchValue == newValue) return false;

		// Create log entry
		TPSingleton<EffectsLog>.Get().AddDynamicLogEntry(new DLE_Research(TPSingleton<Logic>.Get().CampRoom.GetEntity("LibraryEntity"), _CurrentResearchValue, newValue, data._ResearchDifficulty));

		// Set new value
		_CurrentResearchValue = newValue;

		// Recipe completed.
		if (_CurrentResearchValue == data._ResearchDifficulty)
		{
			researchComplete = true;

			// Set recipe as crafted
			_CurrentResearchIndex++;
			_CurrentResearchValue = 0.0f;
			
			// Achievement
			if (_IsResearchComplete && TPSingleton<SteamStatsAndAchievements>.Get(true) && !TPSingleton<DayManager>.Get()._AdvancingTime)
			{
				TPSingleton<SteamStatsAndAchievements>.Get().OnCraftingResearchComplete();
			}
		}

		return researchComplete;
	}


	/// <summary>
	/// Returns -1 when a craft starts from 0, 1 when it completes and 0 otherwise. Example:
	/// difficulty 10, stored 0, newValue 10: materials are removed and the result is -1, then the
	/// value equals the difficulty, so the result becomes 1 and the stored value returns to 0.
	/// </summary>
	public int Craft(int index, float newValue)
	{
		if (index < 0 || index >= _CraftingValues.Length)
		{
			TPDebug.LogError("Craft() given index is outside _CraftingValues array bounds. Aborting..", this);
			return 0;
		}

		int result = 0;

		DataCraftableElem data = DataLookup._craftableItems[index];

		if (_extendedDebug.Logs) TPDebug.Log(string.Format("Crafting value for element \"{0}\" from {1} -> {2}", data._Name, _CraftingValues[index], newValue), this);
		// Materials are taken from the inventory only on the first step from 0, so later steps on
		// the same craft cost nothing more.
		if (_CraftingValues[index] == 0.0f)
		{
			result = -1;
			for (int i = 0; i < data._CraftMaterials.Length; i++)
			{
				TPSingleton<Inventory>.Get().AddItem(data._CraftMaterials[i].ItemId, -data._CraftMaterials[i].Quantity);
			}
		}

		// Only the upper bound is capped, unlike Research, which clamps both ends.
		newValue = Mathf.Min((float)data._CraftDifficulty, newValue);

		// Create log entry
		TPSingleton<EffectsLog>.Get().AddDynamicLogEntry(new DLE_Crafting(TPSingleton<Logic>.Get().CampRoom.GetEntity("WorkshopEntity"), index, _CraftingValues[index], newValue, data._CraftDifficulty));

		_CraftingValues[index] = newValue;

		// Recipe completed.
		if (_CraftingValues[index] == data._CraftDifficulty)
		{
			result = 1;

			if (data._Type == E_CraftTargetType.Flag)
			{
				TPSingleton<EffectsLog>.Get().AddEntry(string.Format("[b]{0}[/b] {1}", data._Name, Localization.Get("AddedToTheCamp")));
				CActionEffect.SetFlag(data._TargetId, true);

				// Prevent player from creating another fire immediately after reset
				TPSingleton<Crafting>.Get().CurrentlySelectedCraftableElementIndex = -1;
			}
			else if (data._Type == E_CraftTargetType.Item)
			{
				CActionEffect.GiveItem(data._TargetId, 1);
			}

			// Resetting to 0 lets the same recipe be crafted again, with materials charged again.
			_CraftingValues[index] = 0.0f;
		}

		return result;
	}


	/// <summary>
	/// Returns 1 if newCraft, -1 if it has been started and 0 if nothing new has been crafted.
	/// </summary>
	/// <param name="id">The id of the element to craft.</param>
	/// <param name="newValue">The new value to apply to the craft (capped at the craft difficulty)</param>
	/// <returns></returns>
	public int Craft(string id, float newValue)
	{
		int index = DataLookup.GetCraftableElemIndexFromString(id);
		if (index == -1)
		{
			TPDebug.LogError(string.Format("Craft() given id({0}) not found in _CraftingValues array bounds. Aborting..", id), this);
			return 0;
		}
		else
		{
			return Craft(index, newValue);
		}
	}


	public float GetCraftingValueAsPercentage(int index)
	{
		if (index < 0 | index >= _CraftingValues.Length)
		{
			return -1.0f;
		}

		return _CraftingValues[index] / (float)DataLookup._craftableItems[index]._CraftDifficulty * 100.0f;
	}


	/// <summary>
	/// A craft already in progress counts as craftable because its materials were paid when it
	/// started; otherwise every material must be present in the needed quantity.
	/// </summary>
	public bool IsRecipeCraftable(int index)
	{
		if (index < 0 | index >= _CraftingValues.Length)
		{
			return false;
		}

		if (GetCraftingValueAsPercentage(index) > 0) return true;

		DataInventoryEntry[] materials = DataLookup._craftableItems[index]._CraftMaterials;
		for (int i = 0; i < materials.Length; i++)
		{
			if (TPSingleton<Inventory>.Get().GetItemQuantity(materials[i].ItemId) < materials[i].Quantity)
			{
				return false;
			}
		}

		return true;
	}


	/// <summary>
	/// The pre-increment makes the entry go from the old count times 100 to the new count times 100
	/// while also bumping the saved count.
	/// </summary>
	public void UseRadio()
	{
		// Add a call entry.
		TPSingleton<EffectsLog>.Get().AddDynamicLogEntry(new DLE_Radio(TPSingleton<Logic>.Get().CampRoom.GetEntity("RadioEntity"), _NbRadioUses * 100, (++_NbRadioUses) * 100, 300));
	}


	#region Getters/Setters
	public bool _IsCurrentlySelectedRecipeCraftable
	{
		get { return IsRecipeCraftable(CurrentlySelectedCraftableElementIndex); }
	}


	public bool _IsResearchComplete
	{
		get { return _CurrentResearchIndex >= DataLookup._craftableItems.Length; }
	}
	#endregion


	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion
}
