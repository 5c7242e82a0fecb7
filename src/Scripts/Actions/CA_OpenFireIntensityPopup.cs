/*
 * Opens the fire intensity popup, then runs the base action flow.
 */
using System.Collections.Generic;




public class CA_OpenFireIntensityPopup : CAction
{
	#region Actions
	public override void						Execute(List<CharacterEntity> actors) 
	{
		CActionEffect.OpenFireIntensityPopup();
		
		base.Execute(actors);
	}
	#endregion
}
