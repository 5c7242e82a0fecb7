/*
 * Gives a random quantity of an item from QuantityRange, scaled up by the actors' summed skill.
 */
using UnityEngine;
using System.Collections.Generic;




public class CA_GiveItemRange : CAction
{
	public string 			ItemId;
	public Vector2 			QuantityRange					= new Vector2(1, 2);

	#region Actions
	public override void		Execute(List<CharacterEntity> actors) 
	{
		// Integer Random.Range excludes its upper bound, hence the +1, so both ends of the range
		// can be drawn.
		int quantity = Random.Range((int)QuantityRange.x, (int)QuantityRange.y + 1);
		// Each skill point adds 2%. For example, quantity 2 with skill 25 gives round(2 × 150 /
		// 100) = 3.
		int outGain = Mathf.RoundToInt(quantity * (100 + (2 * GetValueAfterAction(actors))) / 100);

		if(_extendedDebug.Logs) {
			TPDebug.Log(string.Format("Randomed {0} (Range is {1}-{2}). Final quantity after modifiers is {3}", quantity, QuantityRange.x, QuantityRange.y, outGain), this);
		}

		CActionEffect.GiveItem(ItemId, outGain);

		base.Execute(actors);
	}
	#endregion

	public override float		GetValueAfterAction(List<CharacterEntity> actors) {
		float res = 0;
		for(int i = 0, iMax = actors.Count; i < iMax; i++) {
			if(actors[i] != null) {
				res+= actors[i].GetSkillFinalValue(SkillToCheck.name);
			}
		}

		return res;
	}
}
