/*
 * Specializes the tweening popup for popups that slide in and out with a TweenPosition. Before
 * each Display or Hide it recomputes the tween's start point from the chosen edge, the screen size
 * and the UIRoot scaling mode. This keeps the off-screen position matched to the current
 * resolution. The popup counts as visible whenever it is anywhere other than that start point.
 */
using UnityEngine;

[RequireComponent(typeof(TweenPosition))]
public abstract class TranslatingPopup : TweeningPopup<TweenPosition> 
{
    public enum E_HorizontalOrigin
    {
        Center,
        Right,
        Left,
    }
    public enum E_VerticalOrigin
    {
        Center,
        Top,
        Down,
    }

    /// <summary>
    /// Center on an axis gives 0 for that axis of the computed start point.
    /// </summary>
    public E_HorizontalOrigin HorizontalOrigin;
    public E_VerticalOrigin VerticalOrigin;
    /// <summary>
    /// Both branches of SetCorrectFrom need Bg set before they move the start point, though only
    /// the Flexible branch uses its size.
    /// </summary>
    public UIBasicSprite Bg;

	#region Engine-Level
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
	#endregion Engine-Level

    #region Class-Specific Methods
    public override TweenPosition Tweener
    {
        get { return _mainTweener as TweenPosition; }
    }
    public override bool Visible
    {
        // Visibility is a comparison with the start point, so a popup sitting exactly at the start
        // point counts as hidden.
        get { return _transform.localPosition != Tweener.from; }
    }
    public override void Display()
    {
        SetCorrectFrom();
        
        base.Display();
    }
    public override void Hide()
    {
        SetCorrectFrom();

        base.Hide();
    }
    private void SetCorrectFrom()
    {
        float x = 0;
        float y = 0;

        UIRoot uiRoot = FindObjectOfType<UIRoot>();

        if (uiRoot == null)
        {
            TPDebug.LogError("TweeningPopups can't work without a UIRoot.", this);
            return;
        }

        if (uiRoot.scalingStyle == UIRoot.Scaling.Flexible)
        {
            if (HorizontalOrigin != E_HorizontalOrigin.Center && Bg != null)
                x = (Screen.width + Bg.width) * (HorizontalOrigin == E_HorizontalOrigin.Right ? 0.5f : -0.5f);
            if (VerticalOrigin != E_VerticalOrigin.Center && Bg != null)
                y = (Screen.height + Bg.height) * (VerticalOrigin == E_VerticalOrigin.Top ? 0.5f : -0.5f);
        }
        else
        {
            if (HorizontalOrigin != E_HorizontalOrigin.Center && Bg != null)
                x = uiRoot.manualHeight * ((float)Screen.width / Screen.height) * (HorizontalOrigin == E_HorizontalOrigin.Right ? 1 : -1);
            if (VerticalOrigin != E_VerticalOrigin.Center && Bg != null)
                y = uiRoot.manualHeight * (VerticalOrigin == E_VerticalOrigin.Top ? 1 : -1);
        }

        // When both axes come out 0 (centered, or no Bg), the old start point is kept. Otherwise x
        // and y are both overwritten and only z is kept.
        if (x != 0 || y != 0)
            Tweener.from = new Vector3(x, y, Tweener.from.z);
    }
    #endregion Class-Specific Methods
}
