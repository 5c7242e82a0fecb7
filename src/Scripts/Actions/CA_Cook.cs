/*
 * Turns one unit of an input item into zero, one or two units of an output item. The odds rise
 * with the actors' summed skill.
 */
using UnityEngine;
using System.Collections.Generic;




public class CA_Cook : CAction
{
	public string	UsedItemId;
	public string	CreatedItemId;

	#region Actions
	public override void						Execute(List<CharacterEntity> actors) 
	{
		// The chance is 20 plus the summed skill. At 100 or more, one unit is guaranteed and the
		// remainder is rolled. For example, skill 95 gives 115: one sure unit plus a 15% roll for
		// a second.
		float chance = 20 + GetValueAfterAction(actors);
		int quantity = 0;

		if(chance >= 100) {
			chance -= 100;
			quantity++;
		}

		if(Random.value <= chance / 100) {
			quantity++;
		}

		if(_extendedDebug.Logs) {
			TPDebug.Log(string.Format("Managed to create {0} {1} out of 1 {2}", quantity, CreatedItemId, UsedItemId), this);
		}

		// The input is consumed even when quantity ends at 0.
		CActionEffect.GiveItem(UsedItemId, -1);
		CActionEffect.GiveItem(CreatedItemId, quantity);

		base.Execute(actors);
	}
	#endregion

	public override float GetValueAfterAction(List<CharacterEntity> actors) {
		float res = 0;
		for(int i = 0, iMax = actors.Count; i < iMax; i++) {
			if(actors[i] != null) {
				res+= actors[i].GetSkillFinalValue(SkillToCheck.name);
			}
		}

		return res;
	}
}
