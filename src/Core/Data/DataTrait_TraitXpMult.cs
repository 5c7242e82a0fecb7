/// <summary>
/// Trait changing the XP gained by traits themselves. GetDesc picks the positive or negative trait
/// XP multiplier and text key, and appends the multiplier in bold in the trait's colour.
/// </summary>
public class DataTrait_TraitXpMult : DataTrait
{
	public DataTrait_TraitXpMult (bool isPositive) : base(isPositive) { }
	
	public override string GetDesc (string defaultColorEncoded = null)
	{
		var traitsXpMult = _IsPositive ? DataLookup.__TRAITS_TRAITS_XP_POSITIVE_MULTIPLIER : DataLookup.__TRAITS_TRAITS_XP_NEGATIVE_MULTIPLIER;
		return "{0} {1}".Form(Localization.Format(_IsPositive ? "TOOLTIP_Trait_XpMultUp_Traits" : "TOOLTIP_Trait_XpMultDown_Traits", defaultColorEncoded ?? "[-]"), "({1}[b]x{2}[/b]{0})".Form(defaultColorEncoded ?? "[-]", _nguiEncodedCol, traitsXpMult));
	}
}
