/*
 * Lists every craftable element as a CraftingRecipe row in a scrollable grid, tracks the selected
 * row, and shows that row's name, progress, material slots and sprite in a detail panel.
 * OnPopupDisplay rebuilds the rows unless a debug flag says not to, then lays out the grid and
 * resets the scroll. A row that is toggled on assigns itself to SelectedCraftingRecipe, whose
 * setter updates the OK button and the detail panel. OK stores the chosen index in the Crafting
 * singleton, and on close two tutorial quests are validated when an index has been chosen.
 */
using UnityEngine;

public class CraftingPopup : ScalingPopup
{
  public GameObject CraftingRecipeRefGO;
  public UIGrid Grid;
  public UIScrollView ScrollView;
  public UIButton OkButton;
  
  
  public GameObject SelectedRecipeGO;
  public UIProgressBar SelectedRecipeGauge;
  public GameObject SelectedRecipeGaugeGO;
  public UILabel SelectedRecipeNameLbl;
  public GameObject[] SelectedRecipeSlotsContainersGO;
  public UISprite SelectedRecipeSprt;
  
  /// <summary>
  /// Backing field, changed only through the SelectedCraftingRecipe setter so the panel and the OK
  /// button stay in step with it.
  /// </summary>
  private CraftingRecipe _selectedCraftingRecipe;
  
  
  
  [System.Serializable] public class CraftingPopupDebug
  {
    /// <summary>
    /// When set, the rows from an earlier display are kept instead of being rebuilt.
    /// </summary>
    public bool DontRegenerateContent;
  }
  public CraftingPopupDebug CustomDebug;

  
  
  
  public CraftingRecipe SelectedCraftingRecipe
  {
    get
    {
      return _selectedCraftingRecipe;
    }
    set
    {
      _selectedCraftingRecipe = value;
      
      // OK is enabled only for a row that is selectable, meaning researched, not done and with its
      // materials covered.
      OkButton.isEnabled = _selectedCraftingRecipe != null && _selectedCraftingRecipe.IsSelectable;
      
      if (_selectedCraftingRecipe != null)
      {
        SelectedRecipeGO.SetActive(true);
        SelectedRecipeNameLbl.text = _selectedCraftingRecipe.NameLbl.text;
        
        // The progress gauge shows only for a recipe that has already started.
        if (_selectedCraftingRecipe._IsOngoing)
        {
          SelectedRecipeGaugeGO.SetActive(true);
          SelectedRecipeGauge.value = _selectedCraftingRecipe.CompletionValue;
        }
        else
        {
          SelectedRecipeGaugeGO.SetActive(false);
        }
        SetupSelectedRecipeMaterialsSlots();
        DisplayRecipeSprite();
      }
      else
      {
        SelectedRecipeGO.SetActive(false);
      }
    }
  }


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
  
  //--------------------------------------
  // Content Display
  //--------------------------------------
  
  public void Display(CAction actionToPerform)
  {
    Display();
  }
  
  
  
  //--------------------------------------
  // Popup Management
  //--------------------------------------
  public override void OnPopupDisplay()
  {
    base.OnPopupDisplay();
    
    TPSingleton<ParallaxScrollingCam>.Get(false).EnableManualScrolling(false);
    
    if (!CustomDebug.DontRegenerateContent)
    {
    // Old rows are destroyed before new ones are added, so the grid never holds two sets.
    ClearContent();
    GenerateContent();
    }
    
    // Layout and scroll reset run even when content was not rebuilt, so the list always opens at
    // its start.
    Grid.Reposition();
    ScrollView.ResetPosition();
  }
  
  
  public override void OnPopupHide()
  {
    base.OnPopupHide();
    
    TPSingleton<ParallaxScrollingCam>.Get(false).EnableManualScrolling(true);
  }
  
  
  public override void OnPopupHidden()
  {
    base.OnPopupHidden();
    
    // For the two crafting tutorial quests the flag is validated only when OK has stored a real
    // index, not -1.
    if (TPSingleton<QuestManager>.Get(false)._CurrentQuestId == "TUTO_CRAFT" || TPSingleton<QuestManager>.Get(false)._CurrentQuestId == "TUTO_NEW_CRAFT")
    {
      if (TPSingleton<Crafting>.Get(false).CurrentlySelectedCraftableElementIndex != -1)
      {
        TPSingleton<QuestManager>.Get(false).ValidateCurrentQuestFlag();
      }
    }
  }
  
  
  
  private void ClearContent()
  {
    // Loops until childCount reaches zero, so it depends on NGUITools.Destroy taking the child out
    // of the grid at once.
    while (Grid.transform.childCount > 0)
    {
      NGUITools.Destroy(Grid.transform.GetChild(0).gameObject);
    }
  }


  private void GenerateContent()
  {
    // Clears the selection first; a row selected while rows are being created assigns itself back
    // through the setter.
    SelectedCraftingRecipe = null;
    
    CraftingRecipe newSlot;
    for (int i = 0; i < DataLookup._craftableItems.Length; ++i)
    {
      newSlot = NGUITools.AddChild(Grid.gameObject, CraftingRecipeRefGO).GetComponent<CraftingRecipe>();
      newSlot.Fill(DataLookup._craftableItems[i], i);
      
      // Re-selects the row whose index Crafting has stored, but only if that row is selectable and
      // not done.
      if (TPSingleton<Crafting>.Get(false).CurrentlySelectedCraftableElementIndex == i && newSlot.IsSelectable && !newSlot._IsDone)
      {
        newSlot.Select();
      }
    }
  }
  
  private void DisplayRecipeSprite()
  {
    // The sprite is first sized to its native pixels with a free aspect, then its longer side is
    // fixed at 268; a 400 by 200 sprite (aspect 2) becomes 268 wide and 134 high.
    SelectedRecipeSprt.spriteName = _selectedCraftingRecipe._CraftElem._SpriteName;
    SelectedRecipeSprt.keepAspectRatio = UIWidget.AspectRatioSource.Free;
    SelectedRecipeSprt.MakePixelPerfect();
    if (SelectedRecipeSprt.aspectRatio >= 1.0f)
    {
      SelectedRecipeSprt.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
      SelectedRecipeSprt.width = 268;
    }
    else
    {
      SelectedRecipeSprt.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
      SelectedRecipeSprt.height = 268;
    }
  }
  
  private void SetupSelectedRecipeMaterialsSlots()
  {
    for ( int i = 0; i < SelectedRecipeSlotsContainersGO.Length; i++)
    {
      if (SelectedRecipeSlotsContainersGO[i] != null)
      {
        // Container i is used for recipes with i + 1 materials; a three-material recipe turns on
        // container 2 and hides the others.
        if (_selectedCraftingRecipe._Materials.Length == i + 1)
        {
          SelectedRecipeSlotsContainersGO[i].SetActive(true);
          
          MaterialSlot[] materialSlots = SelectedRecipeSlotsContainersGO[i].GetComponentsInChildren<MaterialSlot>();
          
          // Sorting the slots by GameObject name makes slot k receive material k whatever the
          // hierarchy order, so the container for n materials holds n slots.
          System.Array.Sort(materialSlots, SortAlphabetical);
          
          for (int iMat = 0; iMat < materialSlots.Length; ++iMat)
          {
            materialSlots[iMat].Fill(_selectedCraftingRecipe._Materials[iMat].MaterialId,
             _selectedCraftingRecipe._Materials[iMat].quantityNeeded,
             _selectedCraftingRecipe._Materials[iMat].HasEnough, _selectedCraftingRecipe._IsOngoing);
          }
        }
        else
        {
          SelectedRecipeSlotsContainersGO[i].SetActive(false);
        }
      }
    }
  }
  
  
  
  public static int SortAlphabetical(MaterialSlot a, MaterialSlot b)
  {
    return a.gameObject.name.CompareTo(b.gameObject.name);
  }


  //--------------------------------------
  // Events
  //--------------------------------------
  
  public void OnClickButtonOk()
  {
    // -1 means no choice, the value the tutorial check in OnPopupHidden looks for.
    TPSingleton<Crafting>.Get(false).CurrentlySelectedCraftableElementIndex = SelectedCraftingRecipe != null ? SelectedCraftingRecipe._Index : -1;
  }


  void OnTooltipRecipeDesc(bool show)
  {
    if (show)
    {
      // Needs a selected recipe, since the description is read from it.
      UITooltip.ShowText(_selectedCraftingRecipe._CraftElem._ResearchDesc);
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
