// Stands in for NGUI (the Tasharen UI library): TweenPosition. Keeps only the members the game calls.
using UnityEngine;

/// <summary>Tweens the local position of its object.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor)
	{
		transform.localPosition = from + (to - from) * factor;
	}

	public override void SetStartToCurrentValue()
	{
		from = transform.localPosition;
	}
}
