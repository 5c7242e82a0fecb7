/*
 * Describes one item turning into another by a random fraction drawn from a range that is
 * normalized at construction.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class DataDailyItemTransformation
{
	// Constant data //
	public readonly string _ItemId;
	public readonly string _TransformedItemId;
	public readonly Vector2 _PercentageRange;

	public DataDailyItemTransformation (string itemId, string transformedItemId, Vector2 percentageRange)
	{
		_ItemId = itemId;
		_TransformedItemId = transformedItemId;
		_PercentageRange = percentageRange;
		// The bounds are reordered first and then clamped to 0..1: (0.8, 0.3) becomes (0.3, 0.8),
		// and (-0.2, 1.5) becomes (0, 1).
		if (_PercentageRange.x > _PercentageRange.y)
		{
			var swap = _PercentageRange.x;
			_PercentageRange.x = _PercentageRange.y;
			_PercentageRange.y = swap;
		}
		_PercentageRange.x = Mathf.Clamp01(_PercentageRange.x);
		_PercentageRange.y = Mathf.Clamp01(_PercentageRange.y);
	}

	/// <summary>
	/// Each read draws a fresh value, so two reads usually differ.
	/// </summary>
	public float _Percentage
	{
		get { return UnityEngine.Random.Range(_PercentageRange.x, _PercentageRange.y); }
	}
}
