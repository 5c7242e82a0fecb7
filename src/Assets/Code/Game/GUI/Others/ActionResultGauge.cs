/*
 * Shows an action's progress as two bars and two percentage labels. One pair shows the value
 * before the action, the other the value predicted after it with the given actors. SetValue fills
 * both from the CAction and keeps the two numbers, and _IsEvoluting compares them to tell whether
 * the action would raise the value.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionResultGauge : TPBehavior 
{
	#region Custom Debug
	public ActionResultGaugeDebug CustomDebug;
    [System.Serializable]
    public class ActionResultGaugeDebug
    {
    }
	#endregion Custom Debug

	#region Data
    public UIProgressBar GaugeBefore;
    public UIProgressBar GaugeAfter;
    public UILabel ValueBeforeLbl;
    public UILabel ValueAfterLbl;

    private float _valBefore;
    private float _valAfter;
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

        // Refreshes both bars right away each time the object becomes active.
        GaugeBefore.ForceUpdate();
        GaugeAfter.ForceUpdate();
    }
    protected override void OnDisable()
    {
        base.OnDisable();
    }
	#endregion Awake / Start / Update / FixedUpdate / LateUpdate / OnEnable / OnDisable
    
    #region Util Functions
    public void SetValue(CAction action, List<CharacterEntity> actors)
    {
        // If any widget is missing, nothing is updated, and _IsEvoluting keeps using the values
        // from the previous call.
        if (GaugeBefore == null || GaugeAfter == null || ValueAfterLbl == null || ValueBeforeLbl == null)
            return;

        _valBefore = action.GetValuePercentageBeforeAction();
        _valAfter = action.GetValuePercentageAfterAction(actors);
        // Negative percentages are shown as 0, and the clamped values are what _IsEvoluting
        // compares; -10 before and 5 after become 0 and 5.
        if (_valBefore < 0) _valBefore = 0;
        if (_valAfter < 0) _valAfter = 0;

        // Progress bars take 0..1, so 45 becomes 0.45; values above 100 aren't capped here.
        GaugeBefore.value = _valBefore / 100f;
        GaugeAfter.value = _valAfter / 100f;

        ValueBeforeLbl.text = string.Format("{0:f0}%", _valBefore);
        ValueAfterLbl.text = string.Format("{0:f0}%", _valAfter);
    }
    public bool _IsEvoluting
    {
        get
        {
            // Strictly greater, so an unchanged value such as 40 and 40 counts as no progress.
            return _valAfter > _valBefore;
        }
    }
    #endregion Util Functions

    #region Debug Info
    protected override void DebugInputs() { base.DebugInputs(); }
    #endregion Debug Info
	#endregion Engine-Level
}
