/*
 * Popup that lists every inventory entry as an item slot in a grid and shows the name,
 * description, effects and sprite of the selected one. Each display clears the grid, rebuilds it
 * from the Inventory singleton and selects the first slot. Slots report a selection back through
 * ItemSlotSelected, which feeds the SelectedItemSlot setter that fills the detail labels. Manual
 * camera scrolling is off while the popup is shown.
 */
using UnityEngine;

public class InventoryPopup : ScalingPopup
{
    #region FIELDS
    public GameObject ItemSlotRefGO;
    public UIGrid Grid;
    public UIScrollView ScrollView;
    public UILabel SelectedItemNameLbl;
    public UILabel SelectedItemDescLbl;
    public UILabel SelectedItemEffectsLbl;
    public UISprite SelectedItemSprite;
    private ItemSlot _selectedItemSlot;

    [System.Serializable]
    public class InventoryPopupDebug
    {
        /// <summary>
        /// When set, displaying the popup keeps the existing slots instead of clearing and
        /// rebuilding them.
        /// </summary>
        public bool DontRegenerateContent;
    }
    public InventoryPopupDebug CustomDebug;

    /// <summary>
    /// Forces the first SelectedItemSlot assignment to run even when it equals the current value,
    /// so the first null assignment still clears the detail labels and hides the sprite.
    /// </summary>
    private bool _firstInit = true;
    #endregion

    #region ACCESSORS
    public ItemSlot SelectedItemSlot
    {
        get
        {
            return _selectedItemSlot;
        }
        set
        {
            // After the first set, assigning the slot that is already selected returns early
            // without touching the labels.
            if (value == _selectedItemSlot && !_firstInit)
            {
                return;
            }
            else if (_firstInit)
            {
                _firstInit = false;
            }

            _selectedItemSlot = value;

            if (_selectedItemSlot == null)
            {
                SelectedItemNameLbl.text = string.Empty;
                SelectedItemDescLbl.text = string.Empty;
                SelectedItemEffectsLbl.text = string.Empty;
                SelectedItemSprite.enabled = false;
            }
            else
            {
                // The detail panel is filled from the item data looked up by the slot's id, not
                // from the slot's own widgets.
                DataItem itemData = DataLookup.GetItem(_selectedItemSlot.AssignedItemId);

                SelectedItemNameLbl.text = itemData._Name;
                SelectedItemDescLbl.text = itemData._Description;
                SelectedItemEffectsLbl.text = itemData._Effects;
                SelectedItemSprite.spriteName = itemData._SpriteName;
                SelectedItemSprite.enabled = true;
            }
        }
    }
    #endregion

    #region UNITY_CALLS
    protected override void Awake()
    {
        base.Awake();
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
    public override void OnPopupDisplay()
    {
        base.OnPopupDisplay();

        TPSingleton<ParallaxScrollingCam>.Get().EnableManualScrolling(false, false);

        if (!CustomDebug.DontRegenerateContent)
        {
            ClearContent();
            GenerateContent();
        }

        // GetChild gives null for an empty grid, and then the selection is cleared instead. Select
        // only sets the slot's toggle; SelectedItemSlot changes when the slot forwards itself
        // through ItemSlotSelected.
        Transform firstSlot = Grid.GetChild(0);
        if (firstSlot != null)
        {
            firstSlot.GetComponent<ItemSlot>().Select();
        }
        else
        {
            SelectedItemSlot = null;
        }

        // Lays out the new slots and puts the scroll view back at its starting position.
        Grid.Reposition();
        ScrollView.ResetPosition();
    }
    public override void OnPopupHide()
    {
        base.OnPopupHide();

        TPSingleton<ParallaxScrollingCam>.Get().EnableManualScrolling(true, false);
    }

    private void ClearContent()
    {
        // The loop depends on NGUITools.Destroy detaching each child at once; a deferred destroy
        // would leave childCount unchanged and the loop would not end.
        while (Grid.transform.childCount > 0)
        {
            NGUITools.Destroy(Grid.transform.GetChild(0).gameObject);
        }
    }
    private void GenerateContent()
    {
        ItemSlot itemSlot;
        // Creates one slot per inventory entry, in the inventory's order, each showing that
        // entry's quantity.
        for (int i = 0; i < TPSingleton<Inventory>.Get()._Entries.Count; ++i)
        {
            itemSlot = NGUITools.AddChild(Grid.gameObject, ItemSlotRefGO).GetComponent<ItemSlot>();
            itemSlot.Fill(TPSingleton<Inventory>.Get()._Entries[i].ItemId, TPSingleton<Inventory>.Get()._Entries[i].Quantity);
            // Sends the slot's selection message back to this popup's ItemSlotSelected.
            itemSlot.OnSelectedMessageTarget = this.gameObject;
        }
    }
    #endregion

    #region CALLBACKS
    public void ItemSlotSelected(ItemSlot slot)
    {
        SelectedItemSlot = slot;
    }
    #endregion

    #region DEBUG
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    #endregion
}
