using UnityEngine;
using System;

/// <summary>
/// Full-screen click catcher displayed behind popups (on a widget with a collider, its GameObject always active).
/// Receives NGUI's OnClick and calls the delegate set by the popup that enabled it.
/// </summary>
public class TPOverlay : TPSingleton<TPOverlay>
{
	#region Setup
	[SerializeField] protected UIWidget _widget;

	protected Action _onClick;
	protected bool _clearOnClick;

	public TPBehavior _LastEnablingBehavior { get; protected set; }

	public Color Tint
	{
		get { return _widget.color; }
		set { _widget.color = value; }
	}
	#endregion

	protected override void Awake()
	{
		// The collider is requested in the cache mask before base.Awake, since Enable uses
		// _collider right after.
		TPFlagsHelper.Set(ref _cacheMask, CachedComponents.CCollider);
		base.Awake();

		Enable(false, null);
	}

	#region Methods
	/// <summary>Shows (or hides) the overlay for the given behaviour; the click delegate is reset either way.</summary>
	public void Enable(bool enable, TPBehavior enabler)
	{
		_LastEnablingBehavior = enable ? enabler : null;
		// Reset on every call so a callback left by an earlier popup never fires for the next one.
		_onClick = null;
		_clearOnClick = false;

		// Only the widget and collider are switched, so the GameObject stays active as the class
		// requires.
		_widget.enabled = enable;
		_collider.enabled = enable;

		if (_extendedDebug.Logs)
			TPDebug.Log(string.Format("Overlay {0} by {1}", enable ? "enabled" : "disabled", enabler), this);
	}

	/// <summary>The callback runs on the next clicks on the overlay; only on the next one if clearOnClick.</summary>
	public void SetOnClickDelegate(Action callback, bool clearOnClick = false)
	{
		_onClick = callback;
		_clearOnClick = clearOnClick;
	}
	#endregion

	#region Callbacks
	void OnClick()
	{
		// Copied before clearing, so a callback that sets a new delegate is not wiped by this same
		// click.
		Action callback = _onClick;
		if (_clearOnClick)
			_onClick = null;

		if (callback != null)
			callback();
	}
	#endregion
}
