/*
 * A scaling popup where the player picks which characters take part in a CAction. Display(CAction)
 * stores the action, fills one choice button per character index, shows the result widget the
 * action's display type needs, and opens the popup. Each button click enforces the action's actor
 * limit and refreshes the predicted result and the OK button. OK hands the selected characters to
 * the action. While the popup is open, manual scrolling on the parallax camera is turned off, and
 * it is turned back on when closing starts.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionActorsChoicePopup : ScalingPopup 
{
	#region Custom Debug
	public ActionActorsChoicePopupDebug CustomDebug;
    [System.Serializable]
    public class ActionActorsChoicePopupDebug
    {
    }
	#endregion Custom Debug

	#region Data
    [SerializeField] protected UILabel _nameLbl;
    public UILabel MaxActorsLbl;
    public UISprite[] ApCostSprts;
	public CharChoiceButton[] PossibleActors;
    public GameObject ResultGaugeGo;
    public GameObject ResultTextGo;
    public ActionResultGauge ActionResultGauge;
	public UILabel ActionResultLbl;
    public UIButton OkButton;

    /// <summary>
    /// Null until the first Display(CAction). The click handler checks for that, but
    /// UpdateResultLabel, OnClickOK and the private helpers assume it is set.
    /// </summary>
    CAction _actionToPerform;
	#endregion Data

	#region Engine-Level
	#region Awake / Start / Update / FixedUpdate / LateUpdate / OnEnable / OnDisable
    protected override void Awake()
    {
        base.Awake();
    }
    protected override void Start()
	{
		base.Start();

        // Both result areas start hidden, and ResetResultDisplay turns on the one the action
        // needs.
        ResultGaugeGo.SetActive(false);
        ResultTextGo.SetActive(false);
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
    public void Display(CAction actionToPerform)
    {
        _actionToPerform = actionToPerform;
        // Must be stored before ResetActors and ResetResultDisplay run, because both read it.
        _nameLbl.text = actionToPerform._Name;

        ResetActors();
        ResetResultDisplay();

        // The base Display returns early if the popup is already visible, so the contents refresh
        // but the opening tween and callbacks don't replay.
        Display();
    }
    public List<CharacterEntity> GetActors()
    {
        List<CharacterEntity> result = new List<CharacterEntity>();

        // Keeps button order, so actors come back in PossibleActors order. Null buttons are
        // skipped, and with nothing selected the list is empty.
        for (int i = 0; i < PossibleActors.Length; ++i)
        {
            if (PossibleActors[i] != null && PossibleActors[i].Selected)
                result.Add(PossibleActors[i]._AssignedChar);
        }

        return result;
    }
    public void UpdateResultLabel()
    {
        if (_actionToPerform.ResultDisplayType == E_CActionResultDisplayType.NumericResult)
        {
            // "f0" shows a whole number; a value of 12.6 shows "13".
            ActionResultLbl.text = string.Format("{0:f0}", _actionToPerform.GetValueAfterAction(GetActors()));
        }
        else if (_actionToPerform.ResultDisplayType == E_CActionResultDisplayType.ProgressGauge)
        {
            ActionResultGauge.SetValue(_actionToPerform, GetActors());
        }

        UpdateOkButton();
    }
    private void UpdateOkButton()
    {
        if (_actionToPerform.ResultDisplayType == E_CActionResultDisplayType.NumericResult)
        {
            // A numeric action needs a positive predicted value; 0 or -3 keeps OK disabled.
            OkButton.isEnabled = _actionToPerform.GetValueAfterAction(GetActors()) > 0;
        }
        else if (_actionToPerform.ResultDisplayType == E_CActionResultDisplayType.ProgressGauge)
        {
            // Reads the values left by the gauge's SetValue in UpdateResultLabel, so this must run
            // after that call.
            OkButton.isEnabled = ActionResultGauge._IsEvoluting;
        }
        else //missions
        {
            // Any other display type only needs at least one selected actor.
            OkButton.isEnabled = GetActors().Count > 0;
        }
    }
    private void ResetActors()
    {
        for (int i = 0; i < PossibleActors.Length; ++i)
        {
            if (PossibleActors[i] != null)
            {
                // Button i always shows character i of CharacterEntity.__Characters. A button's
                // SetValue also clears its toggle when it gets a character.
                PossibleActors[i].SetValue(CharacterEntity.__Characters[i], _actionToPerform);
            }
        }
    }
    private void ResetResultDisplay()
    {
        if (_actionToPerform.ResultDisplayType == E_CActionResultDisplayType.NumericResult)
        {
            ResultGaugeGo.SetActive(false);
            ResultTextGo.SetActive(true);
        }
        else if (_actionToPerform.ResultDisplayType == E_CActionResultDisplayType.ProgressGauge)
        {
            ResultTextGo.SetActive(false);
            ResultGaugeGo.SetActive(true);
        }
        else //missions
        {
            ResultGaugeGo.SetActive(false);
            ResultTextGo.SetActive(false);
        }
    }
    public void OnClickCharChoiceButton(CharChoiceButton charButton)
    {
        if (_actionToPerform == null)
            return;

        // The button's toggle has already changed when this runs. A new selection that pushes the
        // count over MaxActors is undone: with MaxActors 2, picking a third actor gives 3 > 2, and
        // that button is unselected.
        if (charButton.Selected && GetActors().Count > _actionToPerform.MaxActors) //adding a limit for actors
            charButton.Selected = false;

        UpdateResultLabel();
    }
    public void OnClickOK()
    {
        _actionToPerform.PrepareAndExecute(GetActors());
    }
    #endregion Util Functions

    #region Debug Info
    /// <summary>
    /// Scrolling is locked as soon as opening starts and unlocked in OnPopupHide as soon as closing
    /// starts, not when the tweens end.
    /// </summary>
    public override void OnPopupDisplay()
    {
        base.OnPopupDisplay();

        ParallaxScrollingCam.Get(false).EnableManualScrolling(false, false);
    }
    public override void OnPopupHide()
    {
        base.OnPopupHide();

        ParallaxScrollingCam.Get(false).EnableManualScrolling(true, false);
    }
    protected override void DebugInputs() { base.DebugInputs(); }
    #endregion Debug Info
	#endregion Engine-Level
}
