// Stands in for NGUI (the Tasharen UI library): TweenScale. Keeps only the members the game calls.
using UnityEngine;

/// <summary>Tweens the local scale of its object.</summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float factor)
	{
		transform.localScale = from + (to - from) * factor;
	}

	public override void SetStartToCurrentValue()
	{
		from = transform.localScale;
	}
}
