/*
 * Singleton inventory kept as a list of item entries. AddItem checks the id against DataLookup,
 * adds to an existing entry or creates a new one, and drops entries that fall to zero. By default
 * it also writes each change to the effects log. SpoilFood applies DataLookup's daily
 * transformation rates: it moves part of each listed stock into its transformed item through
 * AddItem with logging suppressed, then writes one combined log entry instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Inventory : TPSingleton<Inventory>
{	
	//-- Properties
	public List<DataInventoryEntry> _Entries { get; protected set; }
	
	//-- Debug
	[System.Serializable]
	public class InventoryDebug
	{
		public DataInventoryEntry ItemToAdd = new DataInventoryEntry("Wood", 1);
	}
	public InventoryDebug CustomDebug;

	
	
	//--------------------------------------------------
	// Unity Callbacks
	//--------------------------------------------------

	protected override void Awake()
	{
		base.Awake();
		
		_Entries = new List<DataInventoryEntry>();
	}

	protected override void Start()
	{
		base.Start();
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
	
	//--------------------------------------------------
	// Public methods
	//--------------------------------------------------
	public void Load(List<DataInventoryEntry> entries)
	{
		// Stores the given list itself rather than a copy. A null list makes TryGetEntry report
		// that nothing is held.
		_Entries = entries;
	}
	
	public void AddItem(string itemId, int quantity = 1, bool dontLog = false)
	{
		DataItem item = DataLookup.GetItem(itemId);
			
		if (item == null)
		{
			TPDebug.LogError(string.Format("Item with ID {0} doesn't exist. Aborting.", itemId), this);
			return;
		}
			
		DataInventoryEntry entry;
		
		// Do we already have an entry in the inventory for this item?
		if (TryGetEntry(itemId, out entry))
		{
			if (_extendedDebug.Logs)
			{
				TPDebug.Log(string.Format("Entry with ID \"{0}\" found, adding {1} quantity to it.", itemId, quantity), this);
			}
			
			// A negative quantity removes stock. For example, 3 Wood plus -5 leaves -2, so the
			// entry is removed.
			entry.Quantity += quantity;
			
			// The quantity of our item is <= 0 now - It technically doesn't exist anymore in the inventory, so let's remove the entry from the list
			if (entry.Quantity <= 0)
			{
				_Entries.Remove(entry);
				
				if (_extendedDebug.Logs)
				{
					TPDebug.Log(string.Format("-- Entry is now empty => Removing it."), this);
				}
			}
		}
		else if (quantity > 0) // No entry in the inventory, let's add one
		{
			if (_extendedDebug.Logs)
			{
				TPDebug.Log(string.Format("Entry with ID \"{0}\" doesn't exist yet, adding it with {1} quantity.", itemId, quantity), this);
			}
			
			// A removal for an item that is not held creates nothing, but the log below still
			// records it unless dontLog is set.
			entry = new DataInventoryEntry(itemId, quantity);
			_Entries.Add(entry);
		}
		
		if (!dontLog)
		{
			// The plus sign is added only for zero or positive amounts, because negative numbers
			// already carry a minus, giving "+2 Wood" or "-3 Wood".
			EffectsLog.Get().AddEntry(string.Format("{0}{1} {2}", quantity >= 0 ? "+" : string.Empty, quantity, item._Name));
			
			// Also records the change as a dynamic log entry tied to the camp entity that is
			// currently acting.
			EffectsLog.Get().AddDynamicLogEntry(new DLE_GiveItem(Logic.Get().CampRoom._CurrentlyActingCampEntity, itemId, quantity));
		}
	}
	
	public int GetItemQuantity(string itemId)
	{
		DataItem item = DataLookup.GetItem(itemId);
		
		if (item == null)
		{
			TPDebug.LogError(string.Format("Item with ID {0} doesn't exist. Aborting.", itemId), this);
			return 0;
		}
		
		DataInventoryEntry entry;
		
		// Do we already have an entry in the inventory for this item?
		if (TryGetEntry(itemId, out entry))
		{
			return entry.Quantity;
		}
		
		return 0;
	}
	
	public bool IsItemInInventory(string itemId)
	{
		return _Entries.Find((DataInventoryEntry entry) => { return entry.ItemId == itemId; }) != null;
	}
	
	public bool TryGetEntry(string itemId, out DataInventoryEntry entry)
	{
		if (_Entries == null) {
			entry = null;
			return false;
		}
		
		// Returns the first entry with this id. AddItem never creates a second entry for an id
		// already held.
		entry = _Entries.Find((DataInventoryEntry ent) => { return ent.ItemId == itemId; });
		return entry != null;
	}
	
	public bool SpoilFood()
	{
        bool spoiled = false;

        DataInventoryEntry entry;
        DataItem item, transformedItem;
        string content = string.Empty;

		for (int i = 0; i < DataLookup._DailyTransformedItems.Length; i++)
		{
			if (DataLookup._DailyTransformedItems[i] == null) {
				continue;
			}
			
			if (TryGetEntry(DataLookup._DailyTransformedItems[i]._ItemId, out entry)) 
			{
                // The amount to convert is the stock times the rate, rounded. For example, 7 units
                // at 0.25 gives 1.75, which rounds to 2. One unit at 0.25 rounds to 0 and is
                // skipped.
                int nb = Mathf.RoundToInt(entry.Quantity * DataLookup._DailyTransformedItems[i]._Percentage);
                
                if (nb == 0)
                {
                    continue;
                }

                item = DataLookup.GetItem(DataLookup._DailyTransformedItems[i]._ItemId);
                transformedItem = DataLookup.GetItem(DataLookup._DailyTransformedItems[i]._TransformedItemId);
                // Puts each new line before the text gathered so far, adding a newline only when
                // earlier text exists, so the last item processed appears first.
                content = string.Format("{1}{2}{0}", content, Localization.Format("LOG_FoodDeteriorationContent", nb, entry.Quantity, item._Name, transformedItem._Name), string.IsNullOrEmpty(content) ? string.Empty : "\n");

                // Logging is suppressed on both calls so the whole spoilage shows up only as the
                // combined entry below.
                AddItem(entry.ItemId, -nb, true);
                AddItem(DataLookup._DailyTransformedItems[i]._TransformedItemId, nb, true);
                spoiled = true;
			}
        }
        
        if (!string.IsNullOrEmpty(content))
        {
            EffectsLog.Get().AddEntry(content);
            EffectsLog.Get().AddEmptyLine();
        }

		return spoiled;
	}

    //--------------------------------------------------
	// Debug Functions
	//--------------------------------------------------
	protected override void DebugInputs()
	{
		base.DebugInputs();
		
	}
	
}
