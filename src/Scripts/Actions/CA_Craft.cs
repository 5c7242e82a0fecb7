/*
 * Adds no behaviour of its own; Execute only runs the base CAction flow.
 */
using UnityEngine;
using System.Collections.Generic;




public class CA_Craft : CAction
{
	#region Actions
	public override void						Execute(List<CharacterEntity> actors) {
		base.Execute(actors);
	}
	#endregion
}
