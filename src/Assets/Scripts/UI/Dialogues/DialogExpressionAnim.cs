/*
 * Drives one dialogue portrait as either the speaker or the listener, and slides it on and off
 * screen. Awake must run before Prepare or Transition, because it caches the position tween, the
 * default mouth sprite and the child sprites that Prepare tints. Prepare switches the look between
 * speaker (normal scale, full brightness, optional animation) and listener (mirrored on X, grey
 * tint, no animation). Transition slides the portrait between x = ±720 and the origin. When an
 * outgoing slide finishes, the portrait hands itself back to DialogFacesStorage.
 */
using System;
using UnityEngine;

/// <summary>
/// This managed a full 2d portrait of someone, with possibly animates eyebrows and mouth
/// </summary>
public class DialogExpressionAnim : TPBehavior
{
	#region Debug Params
	[Serializable]
	public class DialogExpressionAnimDebug
	{
	}
	public DialogExpressionAnimDebug CustomDebug;
	#endregion

	// Tint applied to the face of the listener
	private static Color __TINT_LISTENER = new Color(0.5f, 0.5f, 0.5f);

	#region Simple Editor-Set Variables
	// The components possibly animating the eyebrows and the mouth
	[SerializeField] protected Animator _eyebrowsAnimator;
	[SerializeField] protected UI2DSpriteAnimation _mouthAnimation;
	[SerializeField] protected UI2DSprite _mouth2dSprt;
	protected TweenPosition _tweenPosition;
	/// <summary>
	/// Set by Transition and read when the position tween finishes, to decide whether the face goes
	/// back to storage.
	/// </summary>
	protected bool _transitionningOut;
	// Default mouth frame
	protected Sprite _mouthExpressionFrame;
	protected UI2DSprite[] _sprtRenderers;
	#endregion

	#region Monobehavior Methods
	// Use this for initialization
	protected override void Awake()
	{ 
		base.Awake();
		_tweenPosition = GetComponent<TweenPosition>();
		// Every position tween this face plays ends in onTweenPositionFinished.
		_tweenPosition.SetOnFinished(new EventDelegate.Callback(onTweenPositionFinished));

		// Captured before any mouth animation runs, so SetMouthFrameToExpression can restore the
		// resting frame later.
		_mouthExpressionFrame = _mouth2dSprt.sprite2D;

		_sprtRenderers = new UI2DSprite[0];
		// Collects the sprites that Prepare recolors, so tinting reaches the whole portrait and
		// not only the root.
		TPHelpers.RecursiveGetComponents(_transform, ref _sprtRenderers);
	}

	protected override void Start()
	{ 
		base.Start();
	}
	
	// Update is called once per frame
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
		// Turning the tween off stops a face disabled mid-slide from continuing to move.
		if (_tweenPosition.enabled)
			_tweenPosition.enabled = false;
	}
	#endregion

	#region Main Methods
	public void Prepare(bool isSpeaker, bool dontAnim = false)
	{
		if (isSpeaker)
		{
			if (!dontAnim)
				PlaySpeakerAnims();
			else
				StopSpeakerAnims();
			_transform.localScale = new Vector3(1f, 1f, 1f);

			Color fullBrightness = Color.white;
			for (int i = 0; i < _sprtRenderers.Length; i++)
				_sprtRenderers[i].color = fullBrightness;
		}
		else
		{
			StopSpeakerAnims();
			// Negative X scale mirrors the listener so it faces the opposite way from the speaker.
			_transform.localScale = new Vector3(-1f, 1f, 1f);

			for (int i = 0; i < _sprtRenderers.Length; i++)
				_sprtRenderers[i].color = __TINT_LISTENER;
		}
	}

	public void UnPrepare()
	{
		StopSpeakerAnims();
		_tweenPosition.enabled = false;
		// Clearing the flag stops a prepared face from being sent back to storage when a later
		// inward slide finishes.
		_transitionningOut = false;
	}

	public void Transition(bool isSpeaker, bool transitionIn)
	{
		if (transitionIn)
		{
			// The speaker starts at x = -720 and the listener at x = 720, then both slide to the
			// origin.
			_transform.localPosition = new Vector3(isSpeaker ? -720 : 720, 0, 0);
			_tweenPosition.SetStartToCurrentValue();
			_tweenPosition.to = Vector3.zero;
			_tweenPosition.ResetToBeginning();
			_tweenPosition.PlayForward();
		}
		else
		{
			_tweenPosition.SetStartToCurrentValue();
			// The slide starts from wherever the face is now, so an interrupted slide-in still
			// leaves toward its own side.
			_tweenPosition.to = new Vector3(isSpeaker ? -720 : 720, 0, 0);
			_tweenPosition.ResetToBeginning();
			_tweenPosition.PlayForward();
		}
		TPSingleton<SoundManager>.Get().PlayPopupSwipeSound();
		// The flag is set after the tween starts, and the finish callback checks it later to know
		// which direction ended.
		_transitionningOut = !transitionIn;
	}

	public void PlaySpeakerAnims()
	{
		if(_eyebrowsAnimator != null)
			_eyebrowsAnimator.enabled = true;
		if (_mouthAnimation != null)
			_mouthAnimation.enabled = true;
	}

	public void StopSpeakerAnims()
	{
		if (_eyebrowsAnimator != null)
			_eyebrowsAnimator.enabled = false;
		if (_mouthAnimation != null)
			_mouthAnimation.enabled = false;
		// Resets the mouth to the expression frame from Awake rather than leaving whichever frame
		// was showing when the animation stopped.
		SetMouthFrameToExpression();
	}

	public void SetMouthFrameToExpression()
	{
		_mouth2dSprt.sprite2D = _mouthExpressionFrame;
	}
	#endregion

	//===============================================
	#region Callbacks
	public void onTweenPositionFinished()
	{
		// Only outgoing slides return the face to storage; incoming slides leave it on screen.
		if (_transitionningOut)
			TPSingleton<DialogFacesStorage>.Get().ReturnFace(this);
	}
	#endregion

	//===============================================
	#region Debug Methods
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	#endregion
}
