// Stands in for NGUI (the Tasharen UI library): NGUIText. Keeps only the members the game calls.
using UnityEngine;

public static class NGUIText
{
	/// <summary>The colour as the "RRGGBB" hex that NGUI's [RRGGBB] text colour tags take.</summary>
	public static string EncodeColor(Color c)
	{
		return string.Format("{0:X2}{1:X2}{2:X2}",
			Mathf.RoundToInt(Mathf.Clamp01(c.r) * 255f),
			Mathf.RoundToInt(Mathf.Clamp01(c.g) * 255f),
			Mathf.RoundToInt(Mathf.Clamp01(c.b) * 255f));
	}
}
