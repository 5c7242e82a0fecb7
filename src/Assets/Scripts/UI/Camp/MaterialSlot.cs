using UnityEngine;

/// <summary>
/// This component is in charge of a simple slot displaying an item sprite, and its quantity.
/// It also displays a simple interaction label, usually located next to the slot.
/// Its interactive versions will be powered by InteractiveItemSlot, which inherits from this one
/// </summary>
public class MaterialSlot : TPBehavior
{
	#region Debug Params
	[System.Serializable]
	public class MaterialSlotDebug
	{
	}
	public MaterialSlotDebug CustomDebug;
	#endregion

	#region Simple Editor-Set Variables
	// The item sprite managed by this script
	public UISprite ItemSprite;
	// The label displaying how many items we need for building.
	public UILabel QuantityLbl;
	#endregion

	#region Monobehavior Methods
	// Use this for initialization
	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start ()
	{
		base.Start();

	}
	
	// Update is called once per frame
	protected override void Update ()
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

	#region Main Methods
	// Fill the displayed slot with the proper data (sprite, item Id, quantity) and apply a tag if necessary (isOngoing)
	public void Fill(string itemId, int quantity, bool hasEnough, bool isOngoing)
	{
		// On either error the slot keeps whatever it displayed before.
		if (string.IsNullOrEmpty(itemId))
		{
			TPDebug.LogError(string.Format("ItemId is null or empty. Aborting."), this);
			return;
		}

		DataItem item = DataLookup.GetItem(itemId);
		if (item == null)
		{
			TPDebug.LogError(string.Format("Item with ID {0} doesn't exist. Aborting.", itemId), this);
			return;
		}

		// Set the sprite
		ItemSprite.spriteName = DataLookup.GetItem(itemId)._SpriteName;
		
		// If we're in ongoing campsites, we don't display needed/available stuff, just an OK (meaning that it's already built so we have access to its blueprints anyway)
		if(isOngoing)
		{
			QuantityLbl.text = "OK";
			ItemSprite.color = Color.white;
		}
		// Update the label. And the color of the icon, while we're at it.
		else if (!hasEnough)
		{
			// Shows the held count over the needed count, prefixed by the red colour code, for
			// example 3/5. hasEnough alone picks the colour. The counts themselves aren't compared
			// here.
			QuantityLbl.text = string.Format("{2}{0}/{1}", TPSingleton<Inventory>.Get().GetItemQuantity(itemId), quantity.ToString(), "[FF0000]");
			ItemSprite.color = Color.red;
		}
		else
		{
			QuantityLbl.text = string.Format("{0}/{1}", TPSingleton<Inventory>.Get().GetItemQuantity(itemId), quantity.ToString());
			ItemSprite.color = Color.white;
		}
	}
	#endregion

	//===============================================
	#region Debug Methods
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	#endregion
}
