/*
 * Fills a popup with one character's details (name, biography, portrait, level, XP, state gauges,
 * skill gauges, opinions and traits) and shows it on either a default page or a skills page.
 * SetContent pushes a character into every child widget, and Display sets the content and then
 * shows the popup. OnPopupDisplay turns off manual camera scrolling and jumps to the chosen page;
 * OnPopupHide turns it back on. The two hide helpers record a pending action in fields and call
 * Hide; OnPopupHidden acts on those fields once the popup has closed, and OnPopupDisplay clears
 * them so an old request cannot fire on a later close. Skill point spending and the previous/next
 * buttons run SetContent again so every widget refreshes together.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CharacterSheetPopup : ScalingPopup
{
  public GameObject   DefaultPage;
  public UIToggle     DefaultTab;
  public GameObject   SkillsPage;
  public UIToggle     SkillsPageTab;
  public Transform    PagesContainerTR;
  public TweenPosition PagesTweener;
  
  [SerializeField]
  protected UIPlaySound _pagesSfx;
  public StereoscopicLabel    NameLbl; 
  public UILabel      BioLbl;
  public UISprite     PortraitSprt;
  public ApDisplay    ApDisplay;
  public UILabel      LvlLbl;
  public UISprite     XpGaugeSprt;
  public UIProgressBar  XpGauge;
  public CharacterStateGauge[] Gauges;
  public Notification SkillPointsNotif;
  public CharOpinionDisplay[] _opinionDisplays;
  
  [SerializeField]
  protected CharacterTraitDisplay[] _traitsDisplays; 
  
  /// <summary>
  /// Filled in Awake from the CharacterSkillGauge components found among this popup's children;
  /// SetContent refreshes only these.
  /// </summary>
  protected CharacterSkillGauge[] _skillGauges;
  
  protected CharacterEntity _character;
  protected bool            _openDirectlySkillPage;
  
  /// <summary>
  /// Pending close actions: HideAndAutoScrollToCharacter sets the target, HideAndOverviewPopup sets
  /// the two flags below, and OnPopupHidden reads them after the popup is gone.
  /// </summary>
  protected CharacterEntity _characterToScrollToOnHide = null;
  protected bool            _overviewPopupGoToSkillPage;
  protected bool            _needToOpenOverview = false;
  
  
  
  [Serializable] public class CharacterSheetPopupDebug
  {
  }
  public CharacterSheetPopupDebug CustomDebug;

  
  protected override void Awake()
  {
    base.Awake();
    _skillGauges = GetComponentsInChildren<CharacterSkillGauge>();
    _characterToScrollToOnHide = null;
    _needToOpenOverview = false;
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
  // Setter
  //--------------------------------------
  
  public void SetContent(CharacterEntity character)
  {
    // The character must be non-null, since its fields are read directly; the same instance
    // becomes the target of later skill point and previous/next actions.
    _character = character;
    NameLbl.text = character._Name;
    BioLbl.text = character._Biography;
    PortraitSprt.spriteName = character._Portrait;
    LvlLbl.text = character._Level.ToString();
    XpGauge.value = character.GetXpAsPercentage01();
    ApDisplay.SetValue(character);
    for ( int i = 0; i < Gauges.Length; i++)
    {
      if (Gauges[i] != null)
      {
        Gauges[i].Init(character);
      }
    }
    
    for ( int i = 0; i < _skillGauges.Length; i++)
    {
      if (_skillGauges[i] != null)
      {
        _skillGauges[i].SetValue(character);
      }
    }
    SkillPointsNotif.Setup(character._SkillPointsToDistribute);
    // Display slot i is paired with entry i of CharacterEntity.__Characters, so the slot order
    // fixes which other character each opinion is about; a null entry leaves that slot as it was.
    for (int i = 0; i < _opinionDisplays.Length; i++)
    {
      if ( _opinionDisplays[i] != null && CharacterEntity.__Characters[i] != null)
      {
        _opinionDisplays[i].SetValue(character, CharacterEntity.__Characters[i]);
      }
    }
    
    List<string> traits = character._TraitsIds;
    {
      string curTraitId;
      // Slot i shows the i-th trait id and slots past the end of the list get null; with 2 traits
      // and 4 slots, slots 2 and 3 are passed null.
      for (int i = 0; i < _traitsDisplays.Length; i++)
      {
        if (_traitsDisplays[i] != null)
        {
          if (i < traits.Count)
          {
            curTraitId = traits[i];
          }
          else
          {
            curTraitId = null;
          }
          _traitsDisplays[i].SetValue(curTraitId);
        }
      }
    }
  }
  
  
  
  //--------------------------------------
  // Content Display
  //--------------------------------------
  
  public void Display(CharacterEntity character, bool openDirectlySkillPage = false)
  {
    SetContent(character);
    
    // Kept so OnPopupDisplay can choose the starting page; OnPopupHidden resets it, so a later
    // call without the flag opens the default page.
    _openDirectlySkillPage = openDirectlySkillPage;
    
    Display();
  }
  
  
  
  //--------------------------------------
  // Popup Management
  //--------------------------------------
  
  public override void OnPopupHide()
  {
    base.OnPopupHide();
    
    TPSingleton<ParallaxScrollingCam>.Get(false).EnableManualScrolling(true);
  }
  
  
  
  public override void OnPopupHidden()
  {
    base.OnPopupHidden();
    
    // Of the two pending actions, the scroll target is checked first, so if both were set only the
    // camera scroll would happen.
    _openDirectlySkillPage = false;
    
    if (_characterToScrollToOnHide != null)
    {
      CharacterEntity.AutoScrollCamToCharacter(_characterToScrollToOnHide);
    }
    else if (_needToOpenOverview)
    {
      TPSingleton<Logic>.Get(false).OverviewPopup.Display(_overviewPopupGoToSkillPage);
    }
  }
  
  
  
  public override void OnPopupDisplay()
  {
    base.OnPopupDisplay();
    
    TPSingleton<ParallaxScrollingCam>.Get(false).EnableManualScrolling(false);
    
    // Clears requests left over from an earlier close so that only actions chosen during this
    // showing run when it hides.
    _characterToScrollToOnHide = null;
    _needToOpenOverview = false;
    
    // The tab toggle is set together with the page so the tab bar matches; the jump is
    // instantaneous, so there is no tween and no page sound on opening.
    if (!_openDirectlySkillPage)
    {
      DefaultTab.value = true;
      GoToPageWithOption(DefaultPage, true);
    }
    else
    {
      SkillsPageTab.value = true;
      GoToPageWithOption(SkillsPage, true);
    }
  }
  
  
  
  //--------------------------------------
  // Page Management
  //--------------------------------------
  
  public void GoToPageWithOption(GameObject page, bool instantaneous)
  {
    // The container is moved to the negation of the page's local position, which puts that page at
    // the container origin; a page at (1200, 0) gives a container at (-1200, 0). The animated path
    // tweens from wherever the container is now and plays the page sound if one is assigned.
    if (!instantaneous)
    {
      PagesTweener.from = PagesTweener.transform.localPosition;
      PagesTweener.to = -page.transform.localPosition;
      // Resetting before PlayForward makes the tween start again from the new from value instead
      // of continuing an earlier run.
      PagesTweener.ResetToBeginning();
      PagesTweener.PlayForward();
    
      if (_pagesSfx != null)
      {
        _pagesSfx.Play();
      }
    }
    else
    {
      PagesTweener.transform.localPosition = -page.transform.localPosition;
    }
  }
  
  public void GoToPage(GameObject page)
  {
    GoToPageWithOption(page, false);
  }
  
  
  //--------------------------------------
  // Skills
  //--------------------------------------
  
  public void HideAndAutoScrollToCharacter(CharacterEntity target)
  {
    // The target is stored before Hide so that OnPopupHidden can scroll to it once the popup has
    // finished closing.
    _characterToScrollToOnHide = target;
    Hide();
  }
  
  
  
  public void HideAndOverviewPopup(bool goToSkillPage)
  {
    // The page choice is kept until OnPopupHidden opens the overview with it.
    _overviewPopupGoToSkillPage = goToSkillPage;
    _needToOpenOverview = true;
    Hide();
  }
  
  
  
  public void DistributeSkillPoint(CharacterEntity character, string skillId)
  {
    if (character != null)
    {
      character.DistributeSkillPoint(skillId);
      // Refreshing after spending updates the skill gauges, the remaining points notification and
      // every other widget in one pass.
      SetContent(character);
    }
  }
  
  public void DistributeSkillPoint(string skillId)
  {
    DistributeSkillPoint(_character, skillId);
  }
  
  
  public void OnPreviousCharacterButtonClicked()
  {
    CharacterEntity prevCharacter = CharacterEntity.GetPreviousLivingCharacter(_character);
    // Comparing with the current character skips a refresh when there is only one living
    // character.
    if (prevCharacter != null && prevCharacter != _character)
    {
      SetContent(prevCharacter);
    }
  }
  
  
  public void OnNextCharacterButtonClicked()
  {
    CharacterEntity nextCharacter = CharacterEntity.GetNextLivingCharacter(_character);
    if (nextCharacter != null && nextCharacter != _character)
    {
      SetContent(nextCharacter);
    }
  }
  
  
  
  public void OnClickAutoScrollBtn()
  {
    HideAndAutoScrollToCharacter(_character);
  }



  
  public void OnClickOverviewBtn()
  {
    // Passes whether the skills tab is selected, so the overview opens on the matching page.
    HideAndOverviewPopup(SkillsPageTab.value);
  }
  
  
  
  //--------------------------------------
  // Debug
  //--------------------------------------
  
  protected override void DebugInputs()
  {
    base.DebugInputs();
  }
}
