/*
 * Shows a localized tooltip while the pointer hovers over this object, using the string id set in
 * the inspector, and hides it when the hover ends.
 */
using UnityEngine;

public class SicknessFoodFeedback : TPBehavior
{
    #region FIELDS

    [System.Serializable]
    public class SicknessFoodFeedbackDebug
    {
    }
    public SicknessFoodFeedbackDebug CustomDebug;

    [SerializeField]
    private string _tooltipLocId = string.Empty;

    #endregion

    #region UNITY_CALLS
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
    #endregion

    #region METHODS
    #endregion

    #region CALLBACKS
    /// <summary>
    /// NGUI sends OnTooltip with true when the tooltip should appear and false when it should go
    /// away; passing null to ShowText clears the tooltip.
    /// </summary>
    private void OnTooltip(bool show)
    {
        if (show)
        {
            UITooltip.ShowText(Localization.Get(_tooltipLocId));
        }
        else
        {
            UITooltip.ShowText(null);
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
