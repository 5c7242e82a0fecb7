/*
 * Draws one trait slot as a label on a background sprite. A trait id that resolves to no trait
 * shows "???" in a locked style; a known trait shows its upper-cased name at a normal or popup
 * font size, on a positive or negative background. The tooltip describes the trait stored by the
 * last SetValue.
 */
using UnityEngine;

public class CharacterTraitDisplay : TPBehavior
{
  /// <summary>
  /// The locked and unlocked colours differ only in alpha, so locked text is drawn at 0.45 opacity.
  /// </summary>
  private static Color __LABEL_COLOR_LOCKED = new Color(0.25f, 0.04f, 0.03f, 0.45f);
  private static Color __LABEL_COLOR_UNLOCKED = new Color(0.25f, 0.04f, 0.03f, 1.00f);
  
  private const string __SPRITENAME_BG_LOCKED = "traits_label3";
  private const string __SPRITENAME_BG_POSITIVE = "traits_label1";
  private const string __SPRITENAME_BG_NEGATIVE = "traits_label2";
  
  /// <summary>
  /// Font sizes in points; the popup size applies only when SetValue is called with isPopup set.
  /// </summary>
  private const int __LABEL_SIZE_LOCKED = 24;
  private const int __LABEL_SIZE_UNLOCKED = 17;
  private const int __LABEL_SIZE_UNLOCKED_POPUP = 57;
  
  [SerializeField]
  protected UISprite    _bgSprt;
  
  [SerializeField]
  protected UILabel     _nameLbl;
  
  protected DataTrait   _trait;
  
  
  [System.Serializable] public class CharacterTraitDisplayDebug
  {
  }
  public CharacterTraitDisplayDebug CustomDebug;

  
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
  // Setter
  //--------------------------------------
  
  public void SetValue(string traitId, bool isPopup = false)
  {
    // Without both references this returns early and _trait keeps its previous value.
    if (_bgSprt == null || _nameLbl == null)
    {
      return;
    }
    
    _trait = DataLookup.GetTrait(traitId);
    
    // The lookup result alone decides the style: no trait gives the locked look.
    if (_trait == null)
    {
      _nameLbl.text = "???";
      _nameLbl.fontSize = __LABEL_SIZE_LOCKED;
      _nameLbl.color = __LABEL_COLOR_LOCKED;
      _bgSprt.spriteName = __SPRITENAME_BG_LOCKED;
    }
    else
    {
      _nameLbl.text = DataLookup.GetTraitName(traitId).ToUpper();
      if (isPopup)
      {
        _nameLbl.fontSize = __LABEL_SIZE_UNLOCKED_POPUP;
      }
      else
      {
        _nameLbl.fontSize = __LABEL_SIZE_UNLOCKED;
      }
      _nameLbl.color = __LABEL_COLOR_UNLOCKED;
      _bgSprt.spriteName = _trait._IsPositive ? __SPRITENAME_BG_POSITIVE : __SPRITENAME_BG_NEGATIVE;
    }
  }
  
  
  
  //--------------------------------------
  // Events
  //--------------------------------------
  
  void OnTooltip(bool show)
  {
    // With no trait the tooltip call does nothing at all, including not hiding a tooltip that is
    // already shown.
    if (_trait == null)
    {
      return;
    }
    
    if (show)
    {
      UITooltip.ShowText("• " + _trait.GetDesc(null));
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
