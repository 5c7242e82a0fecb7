// Stands in for NGUI (the Tasharen UI library): UITweener, the base of the Tween* components. Keeps only the members the game calls.
using System.Collections.Generic;
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}

/// <summary>
/// Moves tweenFactor from 0 to 1 (forward) or 1 to 0 (reverse) over duration seconds, after delay, in Update,
/// applying from/to through Sample. Style Once stops at the end: the tweener disables itself, then runs onFinished;
/// Loop starts over, PingPong turns back. Play enables the tweener and takes the first step at once, as NGUI does.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public Style style = Style.Once;
	public float delay = 0f;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted;
	float mStartTime;
	float mFactor;
	float mSign = 1f;

	public float tweenFactor
	{
		get { return mFactor; }
		set { mFactor = Mathf.Clamp01(value); }
	}

	public AnimationOrTween.Direction direction
	{
		get { return mSign < 0f ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward; }
	}

	protected virtual void Start()
	{
		Update();
	}

	void OnDisable()
	{
		mStarted = false;
	}

	void Update()
	{
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = Time.time + delay;
		}
		if (Time.time < mStartTime)
			return;

		mFactor += (duration > 0f ? mSign / duration : mSign * 1000f) * Time.deltaTime;

		if (style == Style.Loop && mFactor > 1f)
			mFactor -= Mathf.Floor(mFactor);
		else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
			mSign = -mSign;
		}

		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else
			Sample(mFactor);
	}

	/// <summary>Applies the value at this factor (0: from, 1: to).</summary>
	protected abstract void Sample(float factor);

	/// <summary>Makes the current value the start of the tween.</summary>
	public abstract void SetStartToCurrentValue();

	public void Play(bool forward)
	{
		mSign = forward ? 1f : -1f;
		enabled = true;
		Update();
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	/// <summary>Back to the start of the current direction (from when forward, to when reverse), applied now.</summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mSign < 0f ? 1f : 0f;
		Sample(mFactor);
	}

	/// <summary>Replaces the onFinished delegates by this one.</summary>
	public void SetOnFinished(EventDelegate.Callback del)
	{
		onFinished.Clear();
		EventDelegate.Add(onFinished, del);
	}
}
