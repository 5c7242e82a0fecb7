/*
 * Shows one assigned food item as a slot with its sprite and inventory count, and lets the player
 * drag that food onto a character to feed it. The drag state lives on the DayManager singleton as
 * the dragged food id, the dragged slot and the hovered character, so only one slot is dragged at
 * a time. StartDrag writes that state, and EndDrag uses it and then clears it. A drag starts
 * either as a real NGUI drag or as a simulated drag that clicks toggle through the SimulateDrag
 * property. Both routes finish in EndDrag, which feeds the hovered character and refreshes the
 * count.
 */
using UnityEngine;

public class FoodSlot : TPBehavior
{
    #region FIELDS
    [SerializeField]
    protected bool _negativeIfZero = false;
    public UISprite ItemSprite;
    public UILabel QuantityLbl;
    [SerializeField]
    protected string _assignedItemId;
    [SerializeField]
    protected UIButton _btn;
    /// <summary>
    /// True while a simulated drag is active, and LateUpdate calls UpdateDrag every frame while it
    /// stays set; Awake clears it directly, skipping the setter, so no EndDrag runs there.
    /// </summary>
    protected bool _simulateDrag;

    [System.Serializable]
    public class FoodSlotDebug
    {
    }
    public FoodSlotDebug CustomDebug;
    #endregion

    #region UNITY_CALLS
    protected override void Awake()
    {
        base.Awake();

        _simulateDrag = false;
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

        if (_simulateDrag)
        {
            UpdateDrag();
        }
    }
    protected override void OnEnable()
    {
        base.OnEnable();

        RefreshContent();
    }
    protected override void OnDisable()
    {
        base.OnDisable();
    }
    public override void Init()
    {
        base.Init();
    }
    #endregion

    #region METHODS
    /// <summary>
    /// Refreshes the content of the inventory panels (inventory item count, etc.).
    /// </summary>
    public void RefreshContent()
    {
        //Update sprite
        ItemSprite.spriteName = DataLookup.GetItem(_assignedItemId)._SpriteName;

        //Update quantity
        int qtt = TPSingleton<Inventory>.Get().GetItemQuantity(_assignedItemId);
        // Example: a quantity of 3 gives "x3"; with 0 and _negativeIfZero set, the label becomes
        // the tag followed by "x0".
        string qttText = string.Format("x{0}", qtt.ToString());
        if (qtt == 0 && _negativeIfZero)
        {
            qttText = string.Format("{0}{1}", "[FF0000]", qttText);
        }
        QuantityLbl.text = qttText;

        // The button is enabled only while at least one unit is in the inventory.
        _btn.isEnabled = qtt > 0;        
    }

    public bool SimulateDrag
    {
        get
        {
            return _simulateDrag;
        }

        set
        {
            // Only real changes do anything, so StartDrag and EndDrag run once per transition, and
            // clearing an idle slot does nothing.
            if (_simulateDrag == value)
            {
                return;
            }

            _simulateDrag = value;
            if (_simulateDrag)
            {
                StartDrag();
            }
            else
            {
                EndDrag();
            }
        }
    }
    public void StartDrag()
    {
        if (_extendedDebug.Logs)
        {
            TPDebug.Log("OnDragStart", this);
        }

        //Reset other available food slots
        if (TPSingleton<DayManager>.Get().CurrentlyDraggedFoodSlot != null)
        {
            // If another slot has a simulated drag running, setting its flag to false runs its
            // EndDrag, which clears the DayManager fields; this has to happen before the
            // assignments below, or it would wipe them. A slot that was dragged directly never set
            // its flag, so the setter returns early for it.
            TPSingleton<DayManager>.Get().CurrentlyDraggedFoodSlot.SimulateDrag = false;
        }

        TPSingleton<DayManager>.Get().CurrentlyDraggedFoodId = _assignedItemId;
        TPSingleton<DayManager>.Get().CurrentlyDraggedFoodSlot = this;

        TPSingleton<SoundManager>.Get().PlayDragSound();
    }

    public void UpdateDrag()
    {
    }

    public void EndDrag()
    {
        if (_extendedDebug.Logs)
        {
            TPDebug.Log("OnDragEnd", this);
        }

        // The food goes to whichever character DayManager reports as hovered at release; the slot
        // then rereads the inventory so its count and button reflect any change Feed made.
        if (TPSingleton<DayManager>.Get().CurrentlyHoveredCharacter != null)
        {
            TPSingleton<SoundManager>.Get().PlayEatFoodSound();
            TPSingleton<DayManager>.Get().CurrentlyHoveredCharacter.Feed(_assignedItemId);

            RefreshContent();
        }
        else
        {
            Debug.Log(TPSingleton<DayManager>.Get().CurrentlyHoveredCharacter);
            TPSingleton<SoundManager>.Get().PlayDropFailSound();
        }

        // The shared drag state is cleared whether or not the drop landed, so the next drag starts
        // clean.
        TPSingleton<DayManager>.Get().CurrentlyHoveredCharacter = null;
        TPSingleton<DayManager>.Get().CurrentlyDraggedFoodId = null;
        TPSingleton<DayManager>.Get().CurrentlyDraggedFoodSlot = null;
    }
    #endregion

    #region CALLBACKS
    void OnClick()
    {
        if (_extendedDebug.Logs)
        {
            TPDebug.Log("Clicked", this);
        }


        // A click during a simulated drag ends it and drops the food on the hovered character;
        // otherwise a click starts a simulated drag only when the touch ID is -2.
        if (_simulateDrag)
        {
            SimulateDrag = false;
        }
        else if (UICamera.currentTouchID == -2)
        {
            SimulateDrag = true;
        }
    }
    void OnDragStart()
    {
        // With touch ID -1 the drag runs directly without the flag, and OnDragEnd finishes it; any
        // other ID becomes a simulated drag, which a later click must end because OnDragEnd
        // ignores those IDs.
        if (UICamera.currentTouchID == -1)
        {
            StartDrag();
        }
        else
        {
            SimulateDrag = true;
        }
    }
    void OnDragEnd()
    {
        if (UICamera.currentTouchID == -1)
        {
            EndDrag();
        }
    }
    #endregion

    #region DEBUG
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    #endregion
}
