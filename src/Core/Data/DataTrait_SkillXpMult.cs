/// <summary>
/// Trait changing the XP gained in a single skill. It shares the skill XP multipliers used by
/// category traits, names the skill through DataLookup.GetSkillName, and appends the multiplier in
/// bold in the trait's colour.
/// </summary>
public class DataTrait_SkillXpMult : DataTrait
{
	public readonly string _SkillAffected;
	public DataTrait_SkillXpMult (bool isPositive, string skillAffected) : base(isPositive)
	{
		_SkillAffected = skillAffected;
	}
	
	public override string GetDesc (string defaultColorEncoded = null)
	{
		var skillXpMult = _IsPositive ? DataLookup.__TRAITS_SKILLS_XP_POSITIVE_MULTIPLIER : DataLookup.__TRAITS_SKILLS_XP_NEGATIVE_MULTIPLIER;
		return "{0} {1}".Form(Localization.Format(_IsPositive ? "TOOLTIP_Trait_XpMultUp_Skill" : "TOOLTIP_Trait_XpMultDown_Skill", defaultColorEncoded ?? "[-]", DataLookup.GetSkillName(_SkillAffected)), "({1}[b]x{2}[/b]{0})".Form(defaultColorEncoded ?? "[-]", _nguiEncodedCol, skillXpMult));
	}
}
