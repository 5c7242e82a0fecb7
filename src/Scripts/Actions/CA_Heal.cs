/*
 * Lowers a character state, Injury by default, on the owning character by an amount drawn from the
 * actors' summed skill above 50. The amount is scaled by a random multiplier. The popup targets
 * the owner when it is a character.
 */
using UnityEngine;
using System.Collections.Generic;




public class CA_Heal : CAction
{
	public Vector2		RandomMultiplierRange					= new Vector2(0.5f, 1.0f);
	public string		CharacterStateToHealId					= "Injury";

	#region Actions
	public override void		Execute(List<CharacterEntity> actors) 
	{
		// The owner must be a character; otherwise an error is logged and the method returns
		// before base.Execute.
		CharacterEntity ce = _OwnerEntity as CharacterEntity;
		if(ce == null) {
			TPDebug.LogError(string.Format("This action is supposed to be used on CharacterEntities only, but owner ({0}) isn't one! Aborting...", _OwnerEntity), this);
			return;
		}

		float multiplier = Random.Range(RandomMultiplierRange.x, RandomMultiplierRange.y);
		// Only skill above 50 counts. For example, skill 80 with multiplier 0.5 gives round(0.5 ×
		// 30) = 15; skill of 50 or less gives 0.
		int outRestore = Mathf.RoundToInt(multiplier * Mathf.Max(0, GetValueAfterAction(actors) - 50));

		if(_extendedDebug.Logs) {
			TPDebug.Log(string.Format("Randomed {0} (Range is {1}-{2}). Final heal after modifiers is {3}", multiplier, RandomMultiplierRange.x, RandomMultiplierRange.y, outRestore), this);
		}

		// The negative amount lowers the named state.
		CActionEffect.AddToCharacterState(ce, CharacterStateToHealId, -outRestore);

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

	protected override void		PrepareActionResultPopup() {
		CharacterEntity ce = _OwnerEntity as CharacterEntity;
		if(ce != null) {
			TPSingleton<Logic>.Get().ActionResultPopup.PrepareForCharacter(ce, Name, Description);
		}
		else {
			base.PrepareActionResultPopup();
		}
	}
}
