/*
 * Gives a fixed Quantity of ItemId, with no skill scaling, then runs the base flow.
 */
using UnityEngine;
using System.Collections.Generic;




public class CA_PickupItem : CAction
{
	public string		ItemId;
	public int			Quantity;

	#region Actions
	public override void		Execute(List<CharacterEntity> actors) 
	{
		CActionEffect.GiveItem(ItemId, Quantity);

		base.Execute(actors);
	}
	#endregion
}
