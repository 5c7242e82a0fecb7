// Stands in for NGUI (the Tasharen UI library): UIWidget, the base of every drawn UI element. Keeps only the members the game calls.
// Nothing is drawn: a widget keeps its colour, alpha, size and pivot for the game (and the host) to read.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	public enum AspectRatioSource
	{
		Free,
		BasedOnWidth,
		BasedOnHeight,
	}

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
	/// <summary>width / height, kept while keepAspectRatio is Free, used to follow the other side otherwise.</summary>
	public float aspectRatio = 1f;

	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;

	public float alpha
	{
		get { return color.a; }
		set { color = new Color(color.r, color.g, color.b, value); }
	}

	public int width
	{
		get { return mWidth; }
		set
		{
			mWidth = Mathf.Max(2, value);
			if (keepAspectRatio == AspectRatioSource.BasedOnWidth)
				mHeight = Mathf.Max(2, Mathf.RoundToInt(mWidth / aspectRatio));
			else if (keepAspectRatio == AspectRatioSource.Free)
				aspectRatio = (float)mWidth / mHeight;
		}
	}

	public int height
	{
		get { return mHeight; }
		set
		{
			mHeight = Mathf.Max(2, value);
			if (keepAspectRatio == AspectRatioSource.BasedOnHeight)
				mWidth = Mathf.Max(2, Mathf.RoundToInt(mHeight * aspectRatio));
			else if (keepAspectRatio == AspectRatioSource.Free)
				aspectRatio = (float)mWidth / mHeight;
		}
	}

	public Transform cachedTransform
	{
		get { return transform; }
	}

	/// <summary>Sizes the widget to its content's native size. A plain widget has no content of its own.</summary>
	public virtual void MakePixelPerfect()
	{
	}

	/// <summary>NGUI re-finds the widget's panel after a re-parenting; this stand-in has no panels, so nothing depends on the parent.</summary>
	public void ParentHasChanged()
	{
	}
}
