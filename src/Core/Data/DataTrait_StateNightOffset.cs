/*
 * Trait that shifts one state every night, downwards when positive and upwards when negative.
 */
using UnityEngine;

public class DataTrait_StateNightOffset : DataTrait
{
	public readonly string _StateAffected;
	public DataTrait_StateNightOffset (bool isPositive, string stateAffected) : base(isPositive)
	{
		_StateAffected = stateAffected;
	}
	
	public override string GetDesc (string defaultColorEncoded = null)
	{
		var forcedNightOffsetRange = _IsPositive ? DataLookup.__TRAITS_OVERNIGHT_DECREASE_RANGE : DataLookup.__TRAITS_OVERNIGHT_INCREASE_RANGE;
		// Positive traits show the decrease range as magnitudes with y first, so (-10, -4)
		// displays 4 to 10; negative traits show the increase range from x to y. Both bounds are
		// rounded before formatting.
		return "{0}".Form(Localization.Format(_IsPositive ? "TOOLTIP_Trait_StateDecreaseEveryNight" : "TOOLTIP_Trait_StateIncreaseEveryNight", defaultColorEncoded ?? "[-]", _nguiEncodedCol, Mathf.Round(_IsPositive ? Mathf.Abs(forcedNightOffsetRange.y) : forcedNightOffsetRange.x), Mathf.Round(_IsPositive ? Mathf.Abs(forcedNightOffsetRange.x) : forcedNightOffsetRange.y), DataLookup.GetStateName(_StateAffected)));
	}
}
