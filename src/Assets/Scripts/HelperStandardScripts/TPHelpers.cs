using UnityEngine;
using System;
using System.Collections.Generic;

public static class TPHelpers
{
	// Error values
	#region Error Values
	public static readonly Vector2 __VECTOR2_ERROR = new Vector2(float.MinValue, float.MinValue);
	public static readonly Vector3 __VECTOR3_ERROR = new Vector3(float.MinValue, float.MinValue, float.MinValue);
	public static readonly Color __COLOR_ERROR = new Color(-1f, -1f, -1f, -1f);
	#endregion

	// Types & Enums
	#region Types & Enums
	public static string TypeName<T>()
	{
		return typeof(T).Name;
	}

	public static int EnumAsIndex(Enum value)
	{
		return Convert.ToInt32(value);
	}

	/// <summary>
	/// Starts from default(T), which is 0, so an enum whose values are all negative yields 0 even
	/// when 0 is not a member. Values are compared as long.
	/// </summary>
	public static T HighestValueInEnum<T>()
	{
		T highest = default(T);
		foreach (T value in Enum.GetValues(typeof(T)))
			if (Convert.ToInt64(value) > Convert.ToInt64(highest))
				highest = value;
		return highest;
	}
	#endregion

	// Hierarchy
	#region Hierarchy
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		// Checks go itself before its parents.
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null)
				return comp;
		}
		return null;
	}

	/// <summary>
	/// Searches depth-first in child order and returns the first match. The parent itself is never
	/// compared.
	/// </summary>
	public static Transform RecursiveFind(Transform parent, string name)
	{
		foreach (Transform child in parent)
		{
			if (child.name == name)
				return child;
			Transform found = RecursiveFind(child, name);
			if (found != null)
				return found;
		}
		return null;
	}

	public static void RecursiveGetComponents<T>(Transform parent, ref T[] components) where T : Component
	{
		// Includes inactive children and the parent's own components.
		components = parent.GetComponentsInChildren<T>(true);
	}

	public static void SetLayerRecursively(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform)
			SetLayerRecursively(child.gameObject, layer);
	}
	#endregion

	// Sprites & Colors
	#region Sprites & Colors
	/// <summary>Normalized pivot of the sprite, worked out from its bounds.</summary>
	public static Vector2 GetSpritePivot(this Sprite sprite)
	{
		Bounds bounds = sprite.bounds;
		// Gives the pivot as a fraction of the size: bounds centred at (0, 0.5) with size (1, 1)
		// give (0.5, 0), the bottom centre. Zero-size bounds give infinity or NaN.
		return new Vector2(0.5f - bounds.center.x / bounds.size.x, 0.5f - bounds.center.y / bounds.size.y);
	}

	/// <summary>
	/// Hue is a fraction of a turn in [0, 1). Green (0,1,0) gives h 1/3, s 1, v 1. Repeat wraps the
	/// red sector, so (1,0,0.5) gives 5.5/6.
	/// </summary>
	public static void RGBToHSV(Color rgb, out float h, out float s, out float v)
	{
		float max = Mathf.Max(rgb.r, Mathf.Max(rgb.g, rgb.b));
		float min = Mathf.Min(rgb.r, Mathf.Min(rgb.g, rgb.b));
		float delta = max - min;
		v = max;
		s = max > 0f ? delta / max : 0f;
		if (delta <= 0f)
			h = 0f;
		else if (max == rgb.r)
			h = Mathf.Repeat((rgb.g - rgb.b) / delta, 6f) / 6f;
		else if (max == rgb.g)
			h = ((rgb.b - rgb.r) / delta + 2f) / 6f;
		else
			h = ((rgb.r - rgb.g) / delta + 4f) / 6f;
	}

	public static Color HSVToRGB(float h, float s, float v)
	{
		// Only v is clamped; s is used as given.
		v = Mathf.Clamp01(v);
		float c = v * s;
		// hh is the sector, from 0 to 6. An h of 1/3 gives hh 2 and the (0, c, x) branch with x at
		// 0, which is pure green.
		float hh = Mathf.Repeat(h, 1f) * 6f;
		float x = c * (1f - Mathf.Abs(Mathf.Repeat(hh, 2f) - 1f));
		float m = v - c;
		Color col;
		if (hh < 1f) col = new Color(c, x, 0f);
		else if (hh < 2f) col = new Color(x, c, 0f);
		else if (hh < 3f) col = new Color(0f, c, x);
		else if (hh < 4f) col = new Color(0f, x, c);
		else if (hh < 5f) col = new Color(x, 0f, c);
		else col = new Color(c, 0f, x);
		// Adding m lifts every channel so that the largest one equals v.
		return new Color(col.r + m, col.g + m, col.b + m);
	}
	#endregion

	// NGUI formatting
	#region NGUI Formatting
	/// <summary>The value in NGUI's colour markup: green when positive, red when negative (the other way round if inverted).</summary>
	public static string NguiFormattedColoredFloatDisplay(float value, bool invertColors, bool percentage)
	{
		return NguiFormattedDisplay(value, invertColors, false, false, percentage);
	}

	public static string NguiFormattedColoredIntDisplay(int value, bool invertColors, bool percentage)
	{
		return NguiFormattedDisplay(value, invertColors, false, true, percentage);
	}

	public static string NguiFormattedSignedAndColoredFloatDisplay(float value, bool invertColors, bool noDecimals, bool percentage)
	{
		return NguiFormattedDisplay(value, invertColors, true, noDecimals, percentage);
	}

	public static string NguiFormattedSignedAndColoredIntDisplay(int value, bool invertColors, bool noDecimals, bool percentage)
	{
		return NguiFormattedDisplay(value, invertColors, true, true, percentage);
	}

	public static string NguiFormattedColoredStringDisplay(string text, Color color)
	{
		// "[-]" ends the colour so text after it returns to the previous colour.
		return string.Format("[{0}]{1}[-]", NGUIText.EncodeColor(color), text);
	}

	private static string NguiFormattedDisplay(float value, bool invertColors, bool signed, bool noDecimals, bool percentage)
	{
		// Positive is green unless invertColors is set, negative is the opposite, and zero is
		// always white.
		Color color = value == 0f ? Color.white : ((value > 0f) != invertColors ? Color.green : Color.red);
		// 2.5, signed and as a percentage, gives "+2.5%". "0.##" drops trailing zeros, so 3 gives
		// "3", and negatives keep their own minus.
		string number = (signed && value > 0f ? "+" : string.Empty) + value.ToString(noDecimals ? "0" : "0.##");
		return NguiFormattedColoredStringDisplay(number + (percentage ? "%" : string.Empty), color);
	}
	#endregion
}

public static class TPExtensions
{
	public static string Form(this string format, params object[] args)
	{
		return string.Format(format, args);
	}

	public static string RemoveFirstOccurrence(this string source, string toRemove)
	{
		int index = source.IndexOf(toRemove, StringComparison.Ordinal);
		// Matches ordinally and removes the first occurrence only. An empty toRemove leaves source
		// unchanged.
		return index < 0 ? source : source.Remove(index, toRemove.Length);
	}

	public static void Shuffle<T>(this List<T> list)
	{
		// Fisher-Yates shuffle. Range with ints excludes its upper bound, so j runs over 0..i and
		// every order is equally likely.
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			T tmp = list[i];
			list[i] = list[j];
			list[j] = tmp;
		}
	}
}
