/*
 * Shows one assigned item's sprite and its current inventory count as "x<count>", refreshed each
 * time the object is enabled. It reads the item data and the Inventory singleton but changes
 * neither, and it has no button or drag handling.
 */
using UnityEngine;

public class ItemStock : TPBehavior
{
    #region FIELDS
    /// <summary>
    /// When true, a zero count gets a color tag put in front of the label text.
    /// </summary>
    public bool NegativeIfZero = false;
    [SerializeField]
    protected UISprite ItemSprite;
    [SerializeField]
    protected UILabel QuantityLbl;
    [SerializeField]
    protected string _assignedItemId;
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
        // Example: 0 in stock with NegativeIfZero set gives the tag followed by "x0"; 5 in stock
        // gives "x5".
        string qttText = string.Format("x{0}", qtt.ToString());
        if (qtt == 0 && NegativeIfZero)
        {
            qttText = string.Format("{0}{1}", "[FF0000]", qttText);
        }
        QuantityLbl.text = qttText;
    }
    #endregion
}
