/*
 * Shows one skill's modified value for a character, coloured through a value-to-colour table, with
 * an optional arrow that shows whether the character's current camp slot raises or lowers that
 * skill. SetValue with a skill id resolves the skill and then calls SetValue with the character,
 * which fills the labels and searches the slot's impacts; SetArrow turns an impact into arrow
 * rotation, colour and visibility. The tooltip uses the character from the last SetValue.
 */
using UnityEngine;

public class CharacterSkillDisplay : TPBehavior
{
  public DataSkill                  Skill;
  public DataValueToColorTable      ColorsForValues;
  public UILabel                    SkillModifiedValueLbl;
  public UILabel                    SkillNameLbl;
  
  [SerializeField]
  protected UISprite                _arrowSprt;
  
  protected CharacterEntity         _character;
  /// <summary>
  /// The arrow's parent, cached in Awake; the parent is rotated rather than the sprite. It stays
  /// null when no arrow sprite is assigned.
  /// </summary>
  protected GameObject              _arrowContainerGo;
  
  [SerializeField]
  protected Color[]                 _colorsForArrows = new Color[2];
  
  [SerializeField]
  protected bool                    _nameToUpper = true;
  


  protected override void Awake()
  {
    base.Awake();
    
    if (_arrowSprt!=null)
    {
      _arrowContainerGo = _arrowSprt.transform.parent.gameObject;
    }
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
  
  public void SetValue(CharacterEntity character, string skillId)
  {
    // If the id resolves to no skill, the previous Skill and everything on display stay unchanged.
    DataSkill skillData = character.GetDataSkill(skillId);
    if (skillData != null)
    {
      Skill = skillData;
      SetValue(character);
    }
  }
  
  
  public void SetValue(CharacterEntity character)
  {
    // Missing references make this a no-op. The character must be non-null, because its skill
    // value is read before the null test in the arrow branch.
    if (Skill == null || SkillModifiedValueLbl == null || SkillNameLbl == null)
    {
      return;
    }
    
    _character = character;
    SkillNameLbl.text = _nameToUpper ? Skill._Name.ToUpper() : Skill._Name;
    float value = character.GetSkillModifiedValue(Skill.name, false);
    // "{0:f0}" shows a whole number, so a value of 12.6 is shown as 13.
    SkillModifiedValueLbl.text = string.Format("{0:f0}", value);
    SkillModifiedValueLbl.color = ColorsForValues.GetColorForValue(value);
    
    
    if (_arrowSprt != null)
    {
      if (_character == null || _character._IsDead)
      {
        _arrowSprt.gameObject.SetActive(false);
      }
      else
      {
        // Retrieve skill variation
        CampEntitySlot.S_Impact[] impacts = _character.CurrentSlot._ImpactOnSkills;
        bool set = false;
        if (impacts != null)
        {
          // Impacts are matched on the skill asset name and the first match is used; when nothing
          // matches, the None impact hides the arrow.
          for (int i = 0; i < impacts.Length; ++i)
          {
            if (impacts[i].Name == Skill.name)
            {
              SetArrow(impacts[i].Impact);
              set = true;
              break;
            }
          }
        }
        
        // If impact has not been found
        if ( !set)
        {
          // Set to none
          SetArrow(CampEntitySlot.E_Impact.None);
        }
      }
    }
    
    
  }
  
  
  
  //--------------------------------------
  // Arrow Display
  //--------------------------------------
  
  protected void SetArrow(CampEntitySlot.E_Impact impact)
  {
    if (impact == CampEntitySlot.E_Impact.None)
    {
      _arrowSprt.gameObject.SetActive(false);
    }
    else
    {
      if (impact == CampEntitySlot.E_Impact.Positive)
      {
        _arrowContainerGo.transform.localRotation = Quaternion.identity;
        _arrowSprt.color = _colorsForArrows[0];
      }
      else
      {
        _arrowContainerGo.transform.localRotation = Quaternion.Euler(0,0,180);
        _arrowSprt.color = _colorsForArrows[1];
      }
      _arrowSprt.gameObject.SetActive(true);
    }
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
}
