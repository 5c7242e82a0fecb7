/*
 * Shows a character's base skill value with a gauge for that skill's XP progress, a value label
 * whose colour and scale follow the value, and a button for spending a skill point. The button
 * goes through the Logic singleton to the character sheet popup, which spends the point and then
 * refreshes every gauge through SetContent. The tooltip uses the character from the last SetValue.
 */
using UnityEngine;


public class CharacterSkillGauge : TPBehavior
{
  public DataSkill                  Skill;
  public DataValueToColorTable      ColorsForValues;
  public UIProgressBar              Gauge;
  public UILabel                    SkillValueLbl;
  public UILabel                    SkillModifiedValueLbl;
  public UILabel                    SkillNameLbl;
  public UIButton                   DistributeSkillPointBtn;
  
  protected CharacterEntity         _character;
  
  [SerializeField]
  protected Vector2                 _valueLblScaleRange = new Vector2(0.5f, 1.5f);
  
  [System.Serializable] public class CharacterSkillGaugeDebug
  {
  }
  public CharacterSkillGaugeDebug CustomDebug;

  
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
  
  public void SetValue(CharacterEntity character)
  {
    // Any missing reference or a null character leaves the gauge unchanged.
    if (Skill == null || Gauge == null || SkillValueLbl == null || SkillModifiedValueLbl == null ||
      SkillNameLbl == null || character == null)
    {
      return;
    }
    
    _character = character;
    SkillNameLbl.text = Skill._Name.ToUpper();
    float value = character.GetSkillOriginalValue(Skill.name, false);
    Gauge.value = character.GetSkillXpAsPercentage01(Skill.name);
    SkillValueLbl.text = string.Format("{0:f0}", value);
    SkillValueLbl.color = ColorsForValues.GetColorForValue(value);
    
    // value over the maximum picks a point in the scale range, and Mathf.Lerp clamps it to that
    // range; with the default range 0.5 to 1.5, a value at half the maximum gives a scale of 1.0.
    float resizeFactor = Mathf.Lerp(_valueLblScaleRange.x, _valueLblScaleRange.y, value / DataCharacterSkill.__MAX_VALUE);
    SkillValueLbl.cachedTransform.localScale = new Vector3(resizeFactor, resizeFactor, resizeFactor);
  
    if (DistributeSkillPointBtn != null)
    {
      // The button shows only while the character has unspent points and this skill is still below
      // the maximum.
      DistributeSkillPointBtn.gameObject.SetActive(character._SkillPointsToDistribute > 0 && 
        character.GetSkillOriginalValue(Skill.name, false) < DataCharacterSkill.__MAX_VALUE);
    }
  }
  
  
  public void OnSkillPointDistributionBtnClicked()
  {
    // Uses the skill asset name as the id, the same key SetValue reads values with.
    TPSingleton<Logic>.Get(false).CharacterSheetPopup.DistributeSkillPoint(Skill.name);
  }
  
  
  
  //--------------------------------------
  // Events
  //--------------------------------------
  
  void OnTooltip(bool show)
  {
    if (show && _character != null)
    {
      UITooltip.ShowText(_character.GetSkillTooltipText(Skill.name));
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
