/*
 * One selectable character entry in an action's actor choice list. SetValue binds a character and
 * an action. It fills the name, portrait and AP display, shows the action's skill with a color
 * from a value table, and shows an optional state gauge. It then clears the selection, builds a
 * tooltip, and disables the button for a dead character. Selection lives in a UIToggle and
 * clickability in a UIButton on the same object.
 */
using UnityEngine;
using System;

public class CharChoiceButton : TPBehavior 
{
	#region Custom Debug
	public CharChoiceButtonDebug CustomDebug;
    [System.Serializable]
    public class CharChoiceButtonDebug
    {
    }
	#endregion Custom Debug

	#region Data
    public DataValueToColorTable ColorsForSkillsValues;
    public UILabel NameLbl;
    public UISprite PortraitSprite;
    public ApDisplay ApDisplay;
    public UILabel SkillNameLbl;
    public UILabel SkillValueLbl;
    public GameObject SkillContainerGO;
    public GameObject StateGaugeContainerGO;
    public CharacterStateGauge StateGauge;

    /// <summary>
    /// Taken from this same game object in Awake. Without a UIToggle, Selected reads false, while
    /// its setter and SetValue need one.
    /// </summary>
    private UIToggle _toggle;
    private UIButton _button;
    private string _tooltip;
	#endregion Data

	#region Engine-Level
	#region Awake / Start / Update / FixedUpdate / LateUpdate / OnEnable / OnDisable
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
	#endregion Awake / Start / Update / FixedUpdate / LateUpdate / OnEnable / OnDisable

    #region Util Functions
    /// <summary>
    /// Keeps the last bound character, since SetValue with null leaves it unchanged.
    /// </summary>
    public CharacterEntity _AssignedChar { get; protected set; }
    public bool Selected
    {
        get
        {
            return _toggle != null && _toggle.value;
        }
        set
        {
            _toggle.value = value;
        }
    }
    public bool Enabled
    {
        get
        {
            return _button != null && _button.isEnabled;
        }
        set
        {
            _button.isEnabled = value;
            // Re-applies the character's portrait sprite name, and the skill labels follow the
            // enabled state, so they are hidden while the button is disabled.
            if (_AssignedChar != null)
                PortraitSprite.spriteName = _AssignedChar._Portrait;
            SkillNameLbl.enabled = value;
            SkillValueLbl.enabled = value;
        }
    }
    
    public void SetValue(CharacterEntity character, CAction action)
    {
        // A null character leaves the previous character, labels and toggle as they were.
        if (character == null)
            return;

        _AssignedChar = character;

        NameLbl.text = character._Name;
        PortraitSprite.spriteName = character._Portrait;
        ApDisplay.SetValue(character);

        if (action.SkillToCheck != null)
        {
            SkillNameLbl.text = action.SkillToCheck._Name;
            // The label shows the value rounded to an integer, but the color is chosen from the
            // unrounded value.
            float val = character.GetSkillModifiedValue(action.SkillToCheck.name, false);
            SkillValueLbl.text = Mathf.RoundToInt(val).ToString("f0");
            SkillValueLbl.color = ColorsForSkillsValues.GetColorForValue(val);

            SkillContainerGO.SetActive(true);
        }
        else
        {
            SkillContainerGO.SetActive(false);
        }

        if (!string.IsNullOrEmpty(action.OptionalStateDisplayId))
        {
            StateGauge.Init(character, action.OptionalStateDisplayId);

            StateGaugeContainerGO.SetActive(true);
        }
        else
        {
            StateGaugeContainerGO.SetActive(false);
        }

        // Set straight on the toggle, so each new action starts with this button unselected.
        _toggle.value = false;

        PrepareTooltip(action);

        // Runs last, so a dead character ends up with a disabled button and hidden skill values.
        Enabled = !character._IsDead;
    }
    private void PrepareTooltip(CAction action)
    {
        _tooltip = string.Empty;

        if (action.TooltipStates != null)
        {
            for (int i = 0; i < action.TooltipStates.Count; ++i)
            {
                // Each entry starts a new line with a bullet, the bold state name and its colored
                // value; [b] is NGUI bold markup.
                _tooltip = string.Format("{0}\n• [b]{1}[/b] {2}", _tooltip, DataLookup.GetStateName(action.TooltipStates[i]), _AssignedChar.GetColoredStateValue(action.TooltipStates[i], true));
            }
        }
        if (action.TooltipSkills != null)
        {
            // The extra line break leaves a blank line between the state entries and the skill
            // entries.
            if (!string.IsNullOrEmpty(_tooltip))
                _tooltip = string.Format("{0}\n", _tooltip);

            for (int i = 0; i < action.TooltipSkills.Count; ++i)
            {
                _tooltip = string.Format("{0}\n• [b]{1}[/b] {2}", _tooltip, _AssignedChar.GetSkillName(action.TooltipSkills[i]), _AssignedChar.GetColoredSkillValue(action.TooltipSkills[i], true));
            }
        }

        if (!string.IsNullOrEmpty(_tooltip))
            _tooltip = string.Format("[b]{1}[/b]\n{0}", _tooltip, Localization.Get("RelevantData_caps"));
    }
    private void OnTooltip(bool show)
    {
        // NGUI sends OnTooltip to the hovered object. Dead or unbound characters show nothing, and
        // ShowText(null) hides any open tooltip.
        if (show && _AssignedChar != null && !_AssignedChar._IsDead)
            UITooltip.ShowText(_tooltip);
        else
            UITooltip.ShowText(null);
    }
    #endregion Util Functions

    #region Debug Info
    protected override void DebugInputs() { base.DebugInputs(); }
    #endregion Debug Info
	#endregion Engine-Level
}
