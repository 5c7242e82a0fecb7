/*
 * Opens the character sheet for the owning character, then runs the base flow.
 */
using System.Collections.Generic;




public class CA_OpenCharacterSheet : CAction
{
	#region Actions
	public override void					Execute(List<CharacterEntity> actors) 
	{
		CharacterEntity ce = _OwnerEntity as CharacterEntity;
		// Non-character owners log an error and skip base.Execute.
		if(ce == null) {
			TPDebug.LogError(string.Format("This action is supposed to be used on CharacterEntities only, but owner ({0}) isn't one! Aborting...", _OwnerEntity), this);
			return;
		}

		CActionEffect.OpenCharacterSheet(ce);

		base.Execute(actors);
	}
	#endregion
}
