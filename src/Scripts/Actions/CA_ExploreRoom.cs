/*
 * Advances a room's exploration by the actors' summed skill plus their relationship score. It also
 * reports before and after values and percentages for display. The result popup uses a fixed map
 * sprite.
 */
using UnityEngine;
using System.Collections.Generic;




public class CA_ExploreRoom : CAction
{
	private const string			ActionResultSpritename			= "HUD_btMap";


	public Room				Target;




	#region Actions
	public override void		Execute(List<CharacterEntity> actors) 
	{
		// Passes the projected total (current explored value plus the team's contribution), not
		// only the gain.
		CActionEffect.ExploreRoom(Target, GetValueAfterAction(actors));

		base.Execute(actors);
	}
	#endregion

	public override float		GetValueBeforeAction() {
		return Target.ExploredValue;
	}

	public override float		GetValueAfterAction(List<CharacterEntity> actors) {
		float res = 0;
		for(int i = 0, iMax = actors.Count; i < iMax; i++) {
			if(actors[i] != null) {
				res+= actors[i].GetSkillFinalValue(SkillToCheck.name);
			}
		}
		// Team relationship score is added on top of raw skill.
		res+= CharacterEntity.GetTotalRelationshipScore(actors);
		res+= GetValueBeforeAction();

		return res;
	}

	public override float		GetValuePercentageBeforeAction() {
		return Target._ExploredValuePercentage;
	}

	public override float		GetValuePercentageAfterAction(List<CharacterEntity> actors) {
		// Capped at 100. For example, an after value of 150 with 120 needed gives 125, shown as
		// 100.
		return Mathf.Min(GetValueAfterAction(actors) / Target._ExplorationNeededValue * 100, 100);
	}

	protected override void		PrepareActionResultPopup() {
		TPSingleton<Logic>.Get().ActionResultPopup.PrepareForOther(ActionResultSpritename, Name, Description);
	}
}
