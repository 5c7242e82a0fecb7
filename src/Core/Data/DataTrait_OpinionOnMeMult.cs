/// <summary>
/// Trait describing how fast others' opinion of this character changes, chosen by two flags.
/// Positive traits make opinion rise faster (UP_MULT_UP) or fall slower (DOWN_MULT_UP). Negative
/// traits make it rise slower (UP_MULT_DOWN) or fall quicker (DOWN_MULT_DOWN). Each branch appends
/// the chosen multiplier in bold in the trait's colour, then restores defaultColorEncoded or [-].
/// </summary>
public class DataTrait_OpinionOnMeMult : DataTrait
{
	public readonly bool _ConcernsOpinionIncrease;
	public DataTrait_OpinionOnMeMult (bool isPositive, bool concernsOpinionIncrease) : base(isPositive)
	{
		_ConcernsOpinionIncrease = concernsOpinionIncrease;
	}
	
	public override string GetDesc (string defaultColorEncoded = null)
	{
		if (_IsPositive)
		{
			if (_ConcernsOpinionIncrease) { return "{0} {1}".Form(Localization.Format("TOOLTIP_Trait_OpinionIncreaseFaster", defaultColorEncoded ?? "[-]"), "({1}[b]x{2}[/b]{0})".Form(defaultColorEncoded ?? "[-]", _nguiEncodedCol, DataLookup.__TRAITS_OPINIONS_OF_OTHERS_UP_MULT_UP)); }
			return "{0} {1}".Form(Localization.Format("TOOLTIP_Trait_OpinionDecreaseSlower", defaultColorEncoded ?? "[-]"), "({1}[b]x{2}[/b]{0})".Form(defaultColorEncoded ?? "[-]", _nguiEncodedCol, DataLookup.__TRAITS_OPINIONS_OF_OTHERS_DOWN_MULT_UP));
		}
		if (_ConcernsOpinionIncrease) { return "{0} {1}".Form(Localization.Format("TOOLTIP_Trait_OpinionIncreaseSlower", defaultColorEncoded ?? "[-]"), "({1}[b]x{2}[/b]{0})".Form(defaultColorEncoded ?? "[-]", _nguiEncodedCol, DataLookup.__TRAITS_OPINIONS_OF_OTHERS_UP_MULT_DOWN)); }
		return "{0} {1}".Form(Localization.Format("TOOLTIP_Trait_OpinionDecreaseQuicker", defaultColorEncoded ?? "[-]"), "({1}[b]x{2}[/b]{0})".Form(defaultColorEncoded ?? "[-]", _nguiEncodedCol, DataLookup.__TRAITS_OPINIONS_OF_OTHERS_DOWN_MULT_DOWN));
	}
}
