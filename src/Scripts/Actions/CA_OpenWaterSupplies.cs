/*
 * Opens the water supplies popup, then runs the base action flow.
 */
using System.Collections.Generic;




public class CA_OpenWaterSupplies : CAction
{
	#region Actions
	public override void						Execute(List<CharacterEntity> actors) 
	{
		CActionEffect.OpenWaterSuppliesPopup();
		
		base.Execute(actors);
	}
	#endregion
}
