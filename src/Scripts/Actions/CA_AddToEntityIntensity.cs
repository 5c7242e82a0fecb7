/*
 * Consumes one item from the inventory, Wood by default, and raises the Target entity's intensity
 * by IntensityGain, then runs the base action flow.
 */
using UnityEngine;
using System.Collections.Generic;




public class CA_AddToEntityIntensity : CAction
{
	public Entity	Target;
	public string	UsedItemId						= "Wood";
	public float	IntensityGain					= 35f;

	#region Actions
	public override void		Execute(List<CharacterEntity> actors) 
	{
		if(_extendedDebug.Logs) {
			TPDebug.Log(string.Format("Used 1 {2} to give {0} {1} more intensity.", IntensityGain, Target._Name, UsedItemId), this);
		}

		// One item is spent and the gain is the fixed IntensityGain, whatever the actors' skills
		// are.
		CActionEffect.GiveItem(UsedItemId, -1);
		CActionEffect.AddToEntityIntensity(Target, IntensityGain);

		base.Execute(actors);

	}
	#endregion

	/// <summary>
	/// Sums the SkillToCheck final value over the non-null actors; Execute does not use it.
	/// </summary>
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
