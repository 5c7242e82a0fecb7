/*
 * Popup where one character picks an item for a pending action: usable items for a use action,
 * weapons for an equip action. SetContent must run first. It stores the action, derives the popup
 * type from the action's class and fills the portrait and title, and everything after that reads
 * _actionToPerform. Displaying the popup rebuilds the item grid filtered by that type and then
 * selects a slot. Each selection goes through the SelectedItemSlot setter, which updates the
 * detail labels, the character's gauges and skill preview, and the OK button.
 */
using UnityEngine;
using System.Collections.Generic;

public class UseItemPopup : ScalingPopup
{
    #region FIELDS
    public GameObject ItemSlotRefGO;
    public UILabel TitleLbl;
    public UISprite PortraitSprite;
    public UIGrid Grid;
    public UIScrollView ScrollView;
    public UILabel SelectedItemNameLbl;
    public UILabel SelectedItemDescLbl;
    public UILabel SelectedItemEffectsLbl;
    public UISprite SelectedItemSprite;
    public UIButton OkButton;
    public GameObject SwitchCharsButtonsContainerGO;
    [SerializeField]
    protected GameObject _characterGaugesContainerGO;
    [SerializeField]
    protected UISprite _characterGaugesBgSprt;
    [SerializeField]
    protected UIGrid _characterGaugesGrid;
    [SerializeField]
    protected GameObject _characterSkillContainerGO;
    private ItemSlot _selectedItemSlot;

    [System.Serializable]
    public class UseItemPopupDebug
    {
        public bool DontRegenerateContent;
    }
    public UseItemPopupDebug CustomDebug;

    private bool _firstInit = true;

    #region PRIVATE
    /// <summary>
    /// Gathered once in Awake; the preview shows or hides these existing gauges and never creates
    /// new ones.
    /// </summary>
    protected CharacterStateGauge[] _characterStateGauges;
    protected CharacterSkillDisplay _characterSkillDisplay;
    /// <summary>
    /// Set by SetContent; DisplayCharacterAdditionalInfo and the callbacks read it without a null
    /// check, so SetContent must have run before them.
    /// </summary>
    protected CAction _actionToPerform;
    /// <summary>
    /// Decides which item types the grid lists and which title text is shown.
    /// </summary>
    protected E_ItemPopupType _type;
    #endregion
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
            // _firstInit lets the first set run even when the value is unchanged; after that,
            // assigning the same slot again returns early.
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
                DataItem itemData = DataLookup.GetItem(_selectedItemSlot.AssignedItemId);

                SelectedItemNameLbl.text = itemData._Name;
                SelectedItemDescLbl.text = itemData._Description;
                SelectedItemEffectsLbl.text = itemData._Effects;
                SelectedItemSprite.spriteName = itemData._SpriteName;
                SelectedItemSprite.enabled = true;
            }

            // Every real selection change, including a change to null, refreshes the character
            // preview and the OK button.
            DisplayCharacterAdditionalInfo();

            UpdateOkButton();
        }
    }
    #endregion

    #region UNITY_CALLS
    protected override void Awake()
    {
        base.Awake();

        // GetComponentsInChildren without includeInactive skips objects that are inactive at this
        // point, so gauges must be active when Awake runs to be managed here.
        _characterStateGauges = _characterGaugesContainerGO.GetComponentsInChildren<CharacterStateGauge>();
        _characterSkillDisplay = _characterSkillContainerGO.GetComponentInChildren<CharacterSkillDisplay>();
    }
    protected override void Start()
    {
        base.Start();

        // The character switch buttons stay hidden until the popup has finished displaying.
        SwitchCharsButtonsContainerGO.SetActive(false);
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
    /// A null action or a failed SetContent leaves the popup hidden.
    /// </summary>
    public void Display(CAction action)
    {
        if (action == null)
        {
            return;
        }

        if (!SetContent(action))
        {
            return;
        }

        Display();
    }
    public bool SetContent(CAction action)
    {
        if (action == null)
        {
            return false;
        }

        _actionToPerform = action;

        CharacterEntity actorEntity = (_actionToPerform._OwnerEntity as CharacterEntity);
        // The type comes from the runtime class: CA_UseItem gives UseItem, CA_EquipItem gives
        // EquipItem, and any other class gives Error.
        if (_actionToPerform as CA_UseItem != null)
        {
            _type = E_ItemPopupType.UseItem;
        }
        else if (_actionToPerform as CA_EquipItem != null)
        {
            _type = E_ItemPopupType.EquipItem;
        }
        else
        {
            _type = E_ItemPopupType.Error;
        }

        // An owner that is not a CharacterEntity, or an Error type, returns false, and
        // _actionToPerform is still left pointing at the new action.
        if (actorEntity == null || _type == E_ItemPopupType.Error)
        {
            TPDebug.LogError("actor is null OR _type == Error. Anyhow, this won't work... Aborting.", null);
            return false;
        }

        PortraitSprite.spriteName = actorEntity._Portrait;
        // For a use action the title is the actor's name followed by the localized WillUseItem
        // text; for an equip action it is followed by a fixed English phrase.
        TitleLbl.text = string.Format("{0} {1}", actorEntity._Name, _type == E_ItemPopupType.UseItem ? Localization.Get("WillUseItem") : "will equip the weapon...");
        // Uses whatever slot is still selected; the grid is not rebuilt here, so after a character
        // switch the listed items stay the same until RegenerateContent runs.
        DisplayCharacterAdditionalInfo();

        return true;
    }

    public override void OnPopupDisplay()
    {
        base.OnPopupDisplay();

        TPSingleton<ParallaxScrollingCam>.Get().EnableManualScrolling(false, false);

        // Rebuilt each time the popup opens, without keeping the previous selection.
        RegenerateContent();
    }
    public override void OnPopupDisplayed()
    {
        base.OnPopupDisplayed();

        SwitchCharsButtonsContainerGO.SetActive(true);
    }
    public override void OnPopupHide()
    {
        base.OnPopupHide();

        SwitchCharsButtonsContainerGO.SetActive(false);

        TPSingleton<ParallaxScrollingCam>.Get().EnableManualScrolling(true, false);
    }

    private void ClearItemsContent()
    {
        while (Grid.transform.childCount > 0)
        {
            NGUITools.Destroy(Grid.transform.GetChild(0).gameObject);
        }
    }
    /// <summary>
    /// Returns the first new slot whose id equals findSlotForItemId, or null when no id is given or
    /// none matches.
    /// </summary>
    private ItemSlot GenerateItemsContent(string findSlotForItemId = null)
    {
        ItemSlot ret = null;

        ItemSlot itemSlot;
        DataInventoryEntry entry;
        DataItem item;
        for (int i = 0; i < TPSingleton<Inventory>.Get()._Entries.Count; ++i)
        {
            entry = TPSingleton<Inventory>.Get()._Entries[i];
            item = DataLookup.GetItem(entry.ItemId);
            // Entries of other item types are skipped; for example, a weapon entry never appears
            // in a use-item popup.
            if ((item._Type == E_ItemType.Usable && _type == E_ItemPopupType.UseItem) || (item._Type == E_ItemType.Weapon && _type == E_ItemPopupType.EquipItem))
            {
                itemSlot = NGUITools.AddChild(Grid.gameObject, ItemSlotRefGO).GetComponent<ItemSlot>();
                itemSlot.Fill(TPSingleton<Inventory>.Get()._Entries[i].ItemId, TPSingleton<Inventory>.Get()._Entries[i].Quantity);
                itemSlot.OnSelectedMessageTarget = this.gameObject;

                if ((ret == null) && (findSlotForItemId != null) && (itemSlot.AssignedItemId == findSlotForItemId))
                {
                    ret = itemSlot;
                }
            }
        }

        return ret;
    }

    public void RegenerateContent(bool keepSelectedItem = false)
    {
        string keptId = null;
        ItemSlot findSlot = null;
        // The selection is kept only when asked for and when the item is still in stock; if its
        // quantity has dropped to 0, keptId stays null and the first slot is selected instead.
        if (keepSelectedItem && (SelectedItemSlot != null) && (TPSingleton<Inventory>.Get().GetItemQuantity(SelectedItemSlot.AssignedItemId) > 0))
        {
            keptId = SelectedItemSlot.AssignedItemId;
        }

        // With the debug flag set, the old slots stay in place and findSlot stays null, so the
        // first existing slot is picked.
        if (!CustomDebug.DontRegenerateContent)
        {
            ClearItemsContent();
            findSlot = GenerateItemsContent(keptId);
        }

        if (findSlot != null)
        {
            findSlot.Select();
        }
        else
        {
            // An empty grid gives null here, and the selection is cleared, which empties the
            // details and disables OK.
            Transform firstSlot = Grid.GetChild(0);
            if (firstSlot != null)
            {
                firstSlot.GetComponent<ItemSlot>().Select();
            }
            else
            {
                SelectedItemSlot = null;
            }
        }

        Grid.Reposition();
        ScrollView.ResetPosition();
    }

    private void DisplayCharacterAdditionalInfo()
    {
        CharacterEntity actorEntity = (_actionToPerform._OwnerEntity as CharacterEntity);
        DataUsableItemEffectList dataEffectList = (SelectedItemSlot == null) ? null : DataLookup.GetEffectsList(SelectedItemSlot.AssignedItemId);
        // Hides both the gauges and the skill preview when no slot is selected or the item has no
        // effects list.
        if (actorEntity == null || dataEffectList == null)
        {
            _characterGaugesContainerGO.SetActive(false);
            _characterSkillContainerGO.SetActive(false);

            return;
        }

        List<string> modifiedStateIds;
        modifiedStateIds = dataEffectList.GetAssociatedModifiedStatesIds();
        int nbShown = 0;
        for (int i = 0; i < _characterStateGauges.Length; ++i)
        {
            if (_characterStateGauges[i] != null)
            {
                // A gauge is shown only when its StateId is among the states the item's effects
                // modify, and it is initialized for the current actor before being shown.
                if (modifiedStateIds.Contains(_characterStateGauges[i].StateId))
                {
                    _characterStateGauges[i].Init(actorEntity);
                    _characterStateGauges[i].gameObject.SetActive(true);
                    ++nbShown;
                }
                else
                {
                    _characterStateGauges[i].gameObject.SetActive(false);
                }
            }
        }
        if (nbShown > 0)
        {
            _characterGaugesGrid.enabled = true;
            // The background height grows with the number of visible gauges: one gauge gives 40,
            // and three give 40 + 26 * 2 = 92.
            _characterGaugesBgSprt.height = 40 + 26 * (nbShown - 1);
            _characterGaugesContainerGO.SetActive(true);
        }
        else
        {
            _characterGaugesContainerGO.SetActive(false);
        }

        List<string> modifiedSkillIds;
        modifiedSkillIds = dataEffectList.GetAssociatedModifiedSkillsIds();
        if (_characterSkillDisplay != null)
        {
            // The skill preview needs exactly one non-empty skill id; zero ids or several ids hide
            // it.
            if ((modifiedSkillIds.Count == 1) && (!string.IsNullOrEmpty(modifiedSkillIds[0])))
            {
                _characterSkillDisplay.SetValue(actorEntity, modifiedSkillIds[0]);
                _characterSkillContainerGO.SetActive(true);

                // Places the skill preview relative to the gauge container. With the container at
                // y = -100 and two gauges shown, y becomes -100 + 52 + 7 = -41; with no gauges the
                // container is inactive and y equals the container's y.
                float correctY = _characterGaugesContainerGO.transform.localPosition.y + nbShown * 26 + (_characterGaugesContainerGO.activeSelf ? 7 : 0);
                _characterSkillContainerGO.transform.localPosition = new Vector3(_characterSkillContainerGO.transform.localPosition.x, correctY, _characterSkillContainerGO.transform.localPosition.z);
            }
            else
            {
                _characterSkillContainerGO.SetActive(false);
            }
        }
    }

    private void UpdateOkButton()
    {
        // OK can be used only while a slot is selected, and OnClickOK depends on that when it
        // reads SelectedItemSlot.
        OkButton.isEnabled = (_selectedItemSlot != null);
    }
    #endregion

    #region CALLBACKS
    public void OnClickOK()
    {
        // Only the use-item type acts here: it executes the action on the owning character with
        // the selected item's id.
        if (_type == E_ItemPopupType.UseItem)
        {
            (_actionToPerform as CA_UseItem).Execute((_actionToPerform._OwnerEntity as CharacterEntity), SelectedItemSlot.AssignedItemId);

            //If tuto, auto close if effectively using an item that CAN be used:
            if (TPSingleton<QuestManager>.Get()._CurrentQuestId == "TUTO_ITEMS" && SelectedItemSlot.AssignedItemId == "Coffee Cup")
            {
                // During the TUTO_ITEMS quest, using the item with id "Coffee Cup" validates the
                // quest flag and closes the popup.
                TPSingleton<QuestManager>.Get().ValidateCurrentQuestFlag();
                Hide();
            }
        }
    }

    public void ItemSlotSelected(ItemSlot slot)
    {
        SelectedItemSlot = slot;
    }

    public void OnPreviousCharacterButtonClicked()
    {
        CharacterEntity currentActor = (_actionToPerform._OwnerEntity as CharacterEntity);
        // Moves to the previous living character; if there is none, or it is the same character,
        // nothing changes.
        CharacterEntity actor = CharacterEntity.GetPreviousLivingCharacter(currentActor);
        //If currently perform another action => back to "use item" step:
        if ((actor != null) && (actor != currentActor))
        {
            // The new actor's action at index 1 becomes the popup's action; SetContent refreshes
            // the portrait, title and preview but leaves the item grid as it is.
            SetContent(actor.GetActions()[1]);
        }
    }

    public void OnNextCharacterButtonClicked()
    {
        CharacterEntity currentActor = (_actionToPerform._OwnerEntity as CharacterEntity);
        // Works like the previous-character button, but steps to the next living character.
        CharacterEntity actor = CharacterEntity.GetNextLivingCharacter(currentActor);
        //If currently perform another action => back to "use item" step:
        if ((actor != null) && (actor != currentActor))
        {
            SetContent(actor.GetActions()[1]);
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
