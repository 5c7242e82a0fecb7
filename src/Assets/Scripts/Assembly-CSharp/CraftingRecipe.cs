/*
 * Represents one row of the crafting list. Fill reads a craftable element along with Crafting,
 * Inventory and GameFlags state, and decides whether the recipe is still to be researched, done,
 * ongoing or available. It also builds the coloured materials text and records each material's
 * need for the popup's detail panel. Unresearched and done rows are never selectable; other rows
 * are selectable only when every known material is held in the needed quantity or the recipe is
 * ongoing. When the row's toggle turns on, OnSelected hands the row to CraftingPopup.
 */
using UnityEngine;

public class CraftingRecipe : TPBehavior
{
  public UILabel      NameLbl;
  public UILabel      MaterialsLbl;
  public UILabel      DoneLbl;
  public UILabel      ToBeResearchedLbl;
  public UIProgressBar    CompletionGauge;
  public GameObject   CompletionGaugeGO;
  
  /// <summary>
  /// Completion as a fraction from 0 to 1.
  /// </summary>
  private float  _completionValue;
  
  public DataCraftableElem _CraftElem { get; protected set; }
  
  /// <summary>
  /// Decides whether OK can be used for this row; the local isSelectable in Fill only decides
  /// whether the row's button is disabled.
  /// </summary>
  protected bool _isSelectable;
  
  private UIToggle _toggle;
  private UIButton _button;
  
  public struct S_CraftingRecipeEntry
  {
    public string MaterialId;
    public int quantityNeeded;
    public bool HasEnough;
  }

  /// <summary>
  /// Sized to the element's material list; entries whose item lookup fails keep default values
  /// (null id, zero quantity, not enough).
  /// </summary>
  public S_CraftingRecipeEntry[] _Materials { get; protected set; }
  
  public int  _Index  { get; protected set; }
  public bool _IsDone { get; protected set; }
  public bool _IsOngoing  { get; protected set; }

  
  
  [System.Serializable] public class CraftingRecipeDebug
  {
  }
  public CraftingRecipeDebug CustomDebug;
  
  public float CompletionValue
  {
    get
    {
      return _completionValue;
    }
  }
  
  public bool IsSelectable
  {
    get
    {
      return _isSelectable;
    }
  }
  
  
  
  protected override void Awake()
  {
    base.Awake();
    _toggle = GetComponent<UIToggle>();
    _button = GetComponent<UIButton>();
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
  
  
  
  //--------------------------------------
  // Filling
  //--------------------------------------
  
  public void Fill(DataCraftableElem craftElem, int index)
  {
    // A null element is logged and the row is left as it was.
    if (null == craftElem)
    {
      TPDebug.LogError(string.Format("craftElem null. Aborting."), this);
      return;
    }
    _CraftElem = craftElem;
    _Index = index;
    bool isSelectable = true;
    _isSelectable = true;
    
    // Reset
    _IsDone = false;
    _IsOngoing = false;
    
    // A recipe counts as researched when its index is below the current research index: with
    // research index 4, index 3 is researched and index 4 is not.
    if (TPSingleton<Crafting>.Get(false)._CurrentResearchIndex > index)
    {
      ToBeResearchedLbl.gameObject.SetActive(false);
      NameLbl.gameObject.SetActive(true);
      
      // The percentage is divided by 100, so 45 becomes 0.45.
      _completionValue = TPSingleton<Crafting>.Get(false).GetCraftingValueAsPercentage(index) / 100.0f;
      // A flag-type element whose flag is set is done; otherwise any progress makes it ongoing, so
      // done wins over ongoing.
      if (_CraftElem._Type == E_CraftTargetType.Flag && TPSingleton<GameFlags>.Get(false).GetFlag(_CraftElem._TargetId).value)
      {
        _IsDone = true;
      }
      else if (_completionValue > 0.0f)
      {
        _IsOngoing = true;
      }
      
      string materialsStr = string.Empty;
      _Materials = new S_CraftingRecipeEntry[_CraftElem._CraftMaterials.Length];
      string matStr;
      string materialId;
      DataItem relMaterial;
      DataInventoryEntry materialEntry;
      int materialQuantityNeeded;
      for (int recipeItemIndex = 0; recipeItemIndex < _CraftElem._CraftMaterials.Length; ++recipeItemIndex)
      {
        materialId = _CraftElem._CraftMaterials[recipeItemIndex].ItemId;
        relMaterial = DataLookup.GetItem(materialId);
        if (relMaterial != null)
        {
          // " + " goes only between entries, never before the first.
          if (!string.IsNullOrEmpty(materialsStr))
          {
            materialsStr += string.Format(" + ");
          }
          materialQuantityNeeded = _CraftElem._CraftMaterials[recipeItemIndex].Quantity;
          _Materials[recipeItemIndex] = new S_CraftingRecipeEntry();
          _Materials[recipeItemIndex].MaterialId = materialId;
          _Materials[recipeItemIndex].quantityNeeded = materialQuantityNeeded;
          // Enough means an inventory entry exists and its quantity is at least the amount needed.
          _Materials[recipeItemIndex].HasEnough = TPSingleton<Inventory>.Get(false).TryGetEntry(materialId, out materialEntry) && materialEntry.Quantity >= materialQuantityNeeded;
          
          // Missing materials are shown in red and block selection only for a recipe that is
          // neither ongoing nor done.
          if (_Materials[recipeItemIndex].HasEnough || _IsOngoing || _IsDone)
          {
            matStr = string.Format("{0}x {1}", materialQuantityNeeded, relMaterial._Name);
          }
          else
          {
            // Wraps the entry in an NGUI colour tag and its closing [-], giving "[FF0000]2x
            // Name[-]" for a need of 2.
            matStr = string.Format("{2}{0}x {1}[-]", materialQuantityNeeded, relMaterial._Name, "[FF0000]");
            _isSelectable = false;
          }
          materialsStr += matStr;
        }
      }
      
      if (_IsDone)
      {
        NameLbl.text = string.Format("{0}{1}", "[9E393A]", _CraftElem._Name);
        MaterialsLbl.text = string.Format("{0}{1}", "[9E393A]", materialsStr);
        DoneLbl.gameObject.SetActive(true);
        CompletionGaugeGO.gameObject.SetActive(false);
        // Done rows cannot be selected and their button is disabled as well.
        _isSelectable = isSelectable = false;
      }
      else
      {
        DoneLbl.gameObject.SetActive(false);
        _completionValue = TPSingleton<Crafting>.Get(false).GetCraftingValueAsPercentage(index) / 100.0f;
        CompletionGauge.value = _completionValue;
        // A row that lacks materials keeps its button enabled and can still be toggled, but the OK
        // button stays disabled because _isSelectable is false.
        isSelectable = true;
        if (_IsOngoing)
        {
          NameLbl.text = _CraftElem._Name;
          MaterialsLbl.text = string.Format("{0}{1}", "[119000]", materialsStr);
          CompletionGaugeGO.gameObject.SetActive(true);
        }
        else
        {
          NameLbl.text = _CraftElem._Name;
          MaterialsLbl.text = materialsStr;
          CompletionGaugeGO.gameObject.SetActive(false);
        }
      }
    }
    else
    {
      // An unresearched row hides its name, shows the to-be-researched label and is never
      // selectable.
      _isSelectable = isSelectable = false;
      ToBeResearchedLbl.gameObject.SetActive(true);
      NameLbl.gameObject.SetActive(false);
      NameLbl.text = string.Format("{0}{1}", "[9E393A]", "???");
      MaterialsLbl.text = string.Format("{0}{1}", "[9E393A]", "???");
      CompletionGaugeGO.gameObject.SetActive(false);
      DoneLbl.gameObject.SetActive(false);
    }
    
    if (!isSelectable)
    {
      _button.isEnabled = false;
    }
  }
  
  //--------------------------------------
  // Selection
  //--------------------------------------
  
  public void Select()
  {
    // Without a toggle the row cannot be selected.
    if (_toggle == null)
    {
      return;
    }
    _toggle.value = true;
  }
  
  public void OnSelected()
  {
    // The toggle also reports when it turns off; only the change to on updates the popup's
    // selection.
    if (_toggle.value)
    {
      TPSingleton<Logic>.Get(false).CraftingPopup.SelectedCraftingRecipe = this;
    }
  }
  
  void OnTooltip(bool show)
  {
    if (show)
    {
      UITooltip.ShowText(_CraftElem._ResearchDesc);
    }
    else
    {
      UITooltip.ShowText(null);
    }
  }
  
  
  //--------------------------------------
  // Debug
  //--------------------------------------
  
  protected override void DebugInputs()
  {
    base.DebugInputs();
  }
}
