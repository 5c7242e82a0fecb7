/// <summary>
/// Trait that speeds up or slows down changes to one named state. Unlike opinion traits, a positive
/// trait slows rises (UP_MULT_DOWN) and speeds falls (DOWN_MULT_DOWN). A negative trait speeds
/// rises (UP_MULT_UP) and slows falls (DOWN_MULT_UP). Each branch localizes its text with the
/// state's name and appends the chosen multiplier in bold in the trait's colour, then restores
/// defaultColorEncoded or [-].
/// </summary>
public class DataTrait_StateMult : DataTrait
{
	public readonly string _StateAffected;
	public readonly bool _ConcernsStateIncrease;
	public DataTrait_StateMult (bool isPositive, string stateAffected, bool concernsStateIncrease) : base(isPositive)
	{
		_StateAffected = stateAffected;
		_ConcernsStateIncrease = concernsStateIncrease;
	}
	
	public override string GetDesc (string defaultColorEncoded = null)
	{
		if (_IsPositive)
		{
			if (_ConcernsStateIncrease) { return "{0} {1}".Form(Localization.Format("TOOLTIP_Trait_StateIncreaseSlower", defaultColorEncoded ?? "[-]", DataLookup.GetStateName(_StateAffected)), "({1}[b]x{2}[/b]{0})".Form(defaultColorEncoded ?? "[-]", _nguiEncodedCol, DataLookup.__TRAITS_STATES_UP_MULT_DOWN)); }
			else { return "{0} {1}".Form(Localization.Format("TOOLTIP_Trait_StateDecreaseQuicker", defaultColorEncoded ?? "[-]", DataLookup.GetStateName(_StateAffected)), "({1}[b]x{2}[/b]{0})".Form(defaultColorEncoded ?? "[-]", _nguiEncodedCol, DataLookup.__TRAITS_STATES_DOWN_MULT_DOWN)); }
		}
		
		if (_ConcernsStateIncrease) { return "{0} {1}".Form(Localization.Format("TOOLTIP_Trait_StateIncreaseQuicker", defaultColorEncoded ?? "[-]", DataLookup.GetStateName(_StateAffected)), "({1}[b]x{2}[/b]{0})".Form(defaultColorEncoded ?? "[-]", _nguiEncodedCol, DataLookup.__TRAITS_STATES_UP_MULT_UP)); }
		return "{0} {1}".Form(Localization.Format("TOOLTIP_Trait_StateDecreaseSlower", defaultColorEncoded ?? "[-]", DataLookup.GetStateName(_StateAffected)), "({1}[b]x{2}[/b]{0})".Form(defaultColorEncoded ?? "[-]", _nguiEncodedCol, DataLookup.__TRAITS_STATES_DOWN_MULT_UP));
	}
}
