/*
 * Opens the inventory, then runs the base action flow.
 */
using UnityEngine;
using System.Collections.Generic;




public class CA_OpenInventory : CAction
{
	#region Actions
	public override void						Execute(List<CharacterEntity> actors) 
	{
		CActionEffect.OpenInventory();
		
		base.Execute(actors);
	}
	#endregion
}
