/*
 * Base for popups driven by an NGUI tween of type T on the same object. Display plays the tween
 * forward and Hide plays it in reverse. When the tween finishes, its direction decides whether the
 * popup is now displayed or hidden. Around that cycle the popup toggles its children and pauses,
 * rewinds and replays HOTween tweens on child transforms. It also manages the shared TPOverlay and
 * plays an open/close sound. Subclasses supply Tweener and Visible.
 */
using UnityEngine;
using Holoville.HOTween;
using System;
using System.Collections.Generic;

/// <summary>
/// Must be on the same game object as the UITweener of type T.
/// </summary>
public abstract class TweeningPopup<T> : TPBehavior where T : UITweener
{
    public abstract T Tweener { get; }
    public abstract bool Visible { get; }

    /// <summary>
    /// When true, children are activated on display and deactivated once fully hidden, and child
    /// HOTween tweens are paused, rewound and replayed along with the popup.
    /// </summary>
    public bool DeactivateOnHidden = true;
    public bool UseOverlay = true;
    public bool DisplayedOnStart = false;
    public UIPlaySound OpenAndCloseSfx;
    public Color OverlayColor = new Color(0f, 0f, 0f, 0f);
    public GameObject SelectedUiComponent;
    public bool CloseOnEscapeKeyDown = false;

    /// <summary>
    /// Fetched in Awake, and subclasses cast it in Tweener, so Tweener can't be used before Awake.
    /// </summary>
    protected UITweener _mainTweener;
    /// <summary>
    /// Set only at the end of Start, so the initial Hide or Display plays no sound.
    /// </summary>
    protected bool _started;
    private List<Tweener> _tweeners = new List<Tweener>();

	#region Engine-Level
    override protected void Awake()
    {
        base.Awake();

        _mainTweener = GetComponent<T>();

        // One callback serves both directions; OnTweenFinished tells them apart.
        EventDelegate.Add(Tweener.onFinished, OnTweenFinished);
    }

	override protected void Start()
	{
		base.Start();

        // Collects every HOTween tweener targeting the gathered transforms before the first Hide
        // or Display, so those calls can already pause or rewind them.
        RegisterSubComponents<Transform>(false);
        DoToAllSubComponents<Transform>(RegisterMyTweeners);

        // Both calls return early when the popup is already in the requested state, and then no
        // callback runs.
        if (!DisplayedOnStart)
            Hide();
        else
            Display();

        _started = true;
	}
	override protected void Update()
	{
        base.Update();

		if (Visible && CloseOnEscapeKeyDown && Input.GetKeyDown(KeyCode.Escape))
			Hide();
	}
	override protected void FixedUpdate()
	{
		base.FixedUpdate();
	}
	override protected void LateUpdate()
	{
		base.LateUpdate();
	}
	override protected void OnEnable()
	{
		base.OnEnable();
	}
	override protected void OnDisable()
	{
		base.OnDisable();
	}
	#endregion Engine-Level

    #region Class-Specific Methods
    public virtual void Display()
    {
        // An already shown popup doesn't replay its tween or callbacks.
        if (Visible)
            return;

        Tweener.PlayForward();

        OnPopupDisplay();
    }
    public virtual void Hide()
    {
        if (!Visible)
            return;

        Tweener.PlayReverse();

        OnPopupHide();
    }
    public virtual void Toggle()
    {
        if (Visible)
            Hide();
        else
            Display();
    }
    private void RegisterMyTweeners(Transform t)
    {
        _tweeners.AddRange(HOTween.GetTweenersByTarget(t, true));
    }
    public void OnTweenFinished()
    {
        // Reverse means Hide started the tween, so the popup has now reached its hidden end.
        if (Tweener.direction == AnimationOrTween.Direction.Reverse)
        {
            OnPopupHidden();
        }
        else
        {
            OnPopupDisplayed();
        }
    }
    public virtual void OnPopupDisplay()
    {
        if (DeactivateOnHidden)
        {
            // Children are turned on here, before the tween runs, so they are visible while it
            // plays.
            NGUITools.SetActiveChildren(gameObject, true);

            for (int i = 0; i < _tweeners.Count; ++i)
                _tweeners[i].Rewind();
        }

        if (UseOverlay && TPOverlay.Get(true) != null)
        {
            TPOverlay.Get(false).Enable(true, this);
            TPOverlay.Get(false).Tint = OverlayColor;
        }

        // The children and the overlay are still handled before Start ends; only the sound waits
        // for _started.
        if (!_started) return;

        if (OpenAndCloseSfx != null)
            OpenAndCloseSfx.Play();
    }
    public virtual void OnPopupHide()
    {
        if (DeactivateOnHidden)
        {
            for (int i = 0; i < _tweeners.Count; ++i)
                _tweeners[i].Pause();
        }

        if (!_started) return;

        if (OpenAndCloseSfx != null)
            OpenAndCloseSfx.Play();
    }
    public virtual void OnPopupDisplayed()
    {
        if (DeactivateOnHidden)
        {
            for (int i = 0; i < _tweeners.Count; ++i)
                _tweeners[i].Play();
        }

        // Focus moves to the chosen widget, in controller mode, only when the mouse is over
        // nothing.
        if (SelectedUiComponent != null && UICamera.hoveredObject == null)
        {
            UICamera.currentScheme = UICamera.ControlScheme.Controller;
            UICamera.selectedObject = SelectedUiComponent;
        }
    }
    public virtual void OnPopupHidden()
    {
        if (DeactivateOnHidden)
            NGUITools.SetActiveChildren(gameObject, false);

        if (UseOverlay && TPOverlay.Get(true) != null)
        {
            //only disable the overlay if it wasn't re-used by another popup
            TPBehavior lastEnabler = TPOverlay.Get(false)._LastEnablingBehavior;
            // A null last enabler is also treated as this popup's own, so the overlay is turned
            // off.
            if (lastEnabler == null || lastEnabler == this)
                TPOverlay.Get(false).Enable(false, this);
        }
    }
    #endregion Class-Specific Methods
}
