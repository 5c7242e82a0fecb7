// Stands in for NGUI (the Tasharen UI library): TweenAlpha. Keeps only the members the game calls.
/// <summary>Tweens the alpha of the UIWidget on its object.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIWidget mWidget;

	public float value
	{
		get { return Widget != null ? Widget.alpha : from; }
		set
		{
			if (Widget != null)
				Widget.alpha = value;
		}
	}

	UIWidget Widget
	{
		get
		{
			if (mWidget == null)
				mWidget = GetComponent<UIWidget>();
			return mWidget;
		}
	}

	protected override void Sample(float factor)
	{
		value = from + (to - from) * factor;
	}

	public override void SetStartToCurrentValue()
	{
		from = value;
	}
}
