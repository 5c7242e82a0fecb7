/*
 * Opens the map in exploration mode, then runs the base action flow.
 */
using UnityEngine;
using System.Collections.Generic;




public class CA_OpenMapInExplorationMode : CAction
{
	#region Actions
	public override void						Execute(List<CharacterEntity> actors) 
	{
		CActionEffect.OpenMap(true);
		
		base.Execute(actors);
	}
	#endregion
}
