/*
 * Trait whose tooltip reports a character-level XP multiplier, choosing the positive or negative
 * multiplier and the text key from _IsPositive.
 */
using UnityEngine;

public class DataTrait_CharacterXpMult : DataTrait
{
	public DataTrait_CharacterXpMult (bool isPositive) : base(isPositive) { }
	
	public override string GetDesc (string defaultColorEncoded = null)
	{
		var charXpMult = _IsPositive ? DataLookup.__TRAITS_CHARACTERS_XP_POSITIVE_MULTIPLIER : DataLookup.__TRAITS_CHARACTERS_XP_NEGATIVE_MULTIPLIER;
		// The suffix is built as an opening bracket, the trait colour, a bold xN, then
		// defaultColorEncoded or [-] to restore the surrounding colour.
		return "{0} {1}".Form(Localization.Format(_IsPositive ? "TOOLTIP_Trait_XpMultUp_CharLevel" : "TOOLTIP_Trait_XpMultDown_CharLevel", defaultColorEncoded ?? "[-]"), "({1}[b]x{2}[/b]{0})".Form(defaultColorEncoded ?? "[-]", _nguiEncodedCol, charXpMult));
	}
}
