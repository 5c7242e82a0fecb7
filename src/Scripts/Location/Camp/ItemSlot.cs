/*
 * A selectable grid cell that shows one item's sprite and a quantity label, backed by a UIToggle
 * on the same object. A popup creates the slot, calls Fill with an item id and a quantity, and
 * sets OnSelectedMessageTarget. When the toggle is on, OnSelected sends ItemSlotSelected with this
 * slot to that target.
 */
using UnityEngine;

public class ItemSlot : TPBehavior
{
    #region FIELDS
    public UISprite ItemSprite;
    public UILabel QuantityLbl;

    [System.Serializable]
    public class ItemSlotDebug
    {
    }
    public ItemSlotDebug CustomDebug;

    [HideInInspector]
    public GameObject OnSelectedMessageTarget;
    private UIToggle _toggle;
    #endregion

    #region ACCESSORS
    public string AssignedItemId
    { get; protected set; }
    #endregion

    #region UNITY_CALLS
    protected override void Awake()
    {
        base.Awake();

        // Cached once here; Select does nothing when no toggle was found.
        _toggle = GetComponent<UIToggle>();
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
    #endregion

    #region METHODS
    /// <summary>
    /// Set this item slot according to a precise ItemId.
    /// </summary>
    /// <param name="itemId"></param>
    public void Fill(string itemId, int quantity)
    {
        // A null or empty id, or an id with no item data, logs an error and returns, leaving the
        // previous id, sprite and label as they were.
        if (string.IsNullOrEmpty(itemId))
        {
            TPDebug.LogError(string.Format("ItemId is null or empty. Aborting."), this);
            return;
        }

        if (DataLookup.GetItem(itemId) == null)
        {
            TPDebug.LogError(string.Format("Item with ID {0} doesn't exist. Aborting.", itemId), this);
            return;
        }

        AssignedItemId = itemId;

        if (_extendedDebug.Logs)
        {
            TPDebug.Log(string.Format("Newly assigned item is {0}", AssignedItemId), this);
        }

        ItemSprite.spriteName = DataLookup.GetItem(AssignedItemId)._SpriteName;

        // The quantity is shown exactly as passed, e.g. 12 gives "x12"; it is not read back from
        // the inventory.
        QuantityLbl.text = string.Format("x{0}", quantity.ToString());
    }

    public void Select()
    {
        if (_toggle == null)
        {
            return;
        }

        _toggle.value = true;
    }
    public void OnSelected()
    {
        // Only a toggle in the on state is reported, so turning a slot off sends nothing;
        // DontRequireReceiver stops a target without the method from raising an error.
        if (_toggle.value)
        {
            OnSelectedMessageTarget.SendMessage("ItemSlotSelected", this, SendMessageOptions.DontRequireReceiver);
        }
    }
    #endregion

    #region CALLBACKS
    #endregion

    #region DEBUG
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    #endregion
}
