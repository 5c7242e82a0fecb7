/// <summary>
/// Trait changing the XP gained in one skill category. GetDesc picks the positive or negative skill
/// XP multiplier and text key, passes the localized category name into the text, and appends the
/// multiplier in bold in the trait's colour.
/// </summary>
public class DataTrait_SkillCategoryXpMult : DataTrait
{
	public readonly string _CategoryAffected;
	public DataTrait_SkillCategoryXpMult (bool isPositive, string categoryAffected) : base(isPositive)
	{
		_CategoryAffected = categoryAffected;
	}
	
	public override string GetDesc (string defaultColorEncoded = null)
	{
		var categoryXpMult = _IsPositive ? DataLookup.__TRAITS_SKILLS_XP_POSITIVE_MULTIPLIER : DataLookup.__TRAITS_SKILLS_XP_NEGATIVE_MULTIPLIER;
		return "{0} {1}".Form(Localization.Format(_IsPositive ? "TOOLTIP_Trait_XpMultUp_SkillCat" : "TOOLTIP_Trait_XpMultDown_SkillCat", defaultColorEncoded ?? "[-]", Localization.Get(_CategoryAffected)), "({1}[b]x{2}[/b]{0})".Form(defaultColorEncoded ?? "[-]", _nguiEncodedCol, categoryXpMult));
	}
}
