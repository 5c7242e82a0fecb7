// Stands in for NGUI (the Tasharen UI library): UIProgressBar. Keeps only the members the game calls.
// Nothing is drawn: the bar is its value (0 to 1), with the foreground widget the game tints.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public UIWidget foregroundWidget;

	[SerializeField] protected float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}

	/// <summary>NGUI redraws the foreground here; the value is already all this stand-in shows.</summary>
	public void ForceUpdate()
	{
	}
}
