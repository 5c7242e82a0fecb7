/*
 * Applies a named effects list to the actors and shows the result popup only if the list applied.
 */
using System.Collections.Generic;
using UnityEngine;




public class CA_ApplyEffectsList : CAction
{
	public string							EffectsListId;
	private bool								_forceDontShowResults;




	protected override void						Awake() 
	{
		base.Awake();
		// Turns off the base XP reward for the checked skill.
		_dontAddXpToSkillToCheck = true;
	}

	public override void						Execute(List<CharacterEntity> actors) 
	{
		bool worked = CActionEffect.ApplyEffectsList(actors, EffectsListId);

		// Can only switch the display off: a failed apply hides the popup, and a success keeps the
		// existing setting.
		if(DoDisplayActionResult) {
			DoDisplayActionResult = worked;
		}

		base.Execute(actors);
	}

	protected override void						PrepareActionResultPopup() {
		CharacterEntity ce = _OwnerEntity as CharacterEntity;
		if(ce != null) {
			TPSingleton<Logic>.Get().ActionResultPopup.PrepareForCharacter(ce, Name, Description);
		}
		else {
			base.PrepareActionResultPopup();
		}
	}

	/// <summary>
	/// Always 0, so this action reports no prior value.
	/// </summary>
	public override float GetValueBeforeAction() {
		return 0;
	}

	protected override string GetAssociatedEventId() {
		// The event id comes from the effects list data, looked up by EffectsListId.
		return DataUsableItemEffectList.GetAssociatedEventId(EffectsListId);
	}
}
