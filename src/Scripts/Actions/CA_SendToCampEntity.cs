/*
 * Sends the owning character to the camp entity named by TargetEntityId. The display name can
 * optionally include that entity's name.
 */
using UnityEngine;
using System.Collections.Generic;




public class CA_SendToCampEntity : CAction
{
	public string		TargetEntityId					= "FireCampEntity";
	public bool			ComputeName;

	#region Actions
	public override void		Execute(List<CharacterEntity> actors) 
	{
		CharacterEntity ce = _OwnerEntity as CharacterEntity;
		// Non-character owners log an error and skip base.Execute.
		if(ce == null) {
			TPDebug.LogError(string.Format("This action is supposed to be used on CharacterEntities only, but owner ({0}) isn't one! Aborting...", _OwnerEntity), this);
			return;
		}

		CActionEffect.SendCharacterToCampEntity(ce, TargetEntityId);
		
		base.Execute(actors);
	}
	#endregion

	public override string		_Name {
		get {
			// With ComputeName set, appends the camp entity's name in brackets and upper-cases the
			// result. For example, "Send" and "Fire" give "SEND [FIRE]". That entity must exist in
			// CampRoom.
			return ComputeName ? string.Format("{0} [{1}]", base._Name, TPSingleton<Logic>.Get().CampRoom.GetCampEntity(TargetEntityId)._Name).ToUpper() : base._Name;
		}
	}
}
