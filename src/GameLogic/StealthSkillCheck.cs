using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the outcome of the stealth check of a character acting outside the camp (played by EffectsLog)
/// </summary>
public class StealthSkillCheck : TPBehavior
{
	public UILabel SkillNameLbl;
	public UILabel OddsLbl;
	public UILabel ResultLbl;
	[SerializeField] protected float _displayDuration = 1.5f;

	public CharacterEntity CurrentActor { get; set; }
	public DataSkillCheck DataSkillCheck { get; set; }
	public bool StealthSkillCheckSuccessful { get; set; }

	public IEnumerator Play()
	{
		SkillNameLbl.text = CurrentActor.GetSkillName(DataSkillCheck._SkillId);
		OddsLbl.text = string.Format("{0}%", DataSkillCheck.GetSuccessOdds(CurrentActor));
		ResultLbl.text = Localization.Get(StealthSkillCheckSuccessful ? "Success_caps" : "Fail_caps");

		// Above the character shown outside the camp
		transform.localPosition = CharacterEntity.GetUniSpriteTop(TPSingleton<EffectsLog>.Get()._CharacterTargetSprt, true);
		gameObject.SetActive(true);

		if (_extendedDebug.Logs)
		{
			TPDebug.Log(string.Format("{0} stealth check: {1}", CurrentActor._Name, StealthSkillCheckSuccessful), this);
		}

		yield return new WaitForSeconds(_displayDuration);

		gameObject.SetActive(false);
	}
}
