using UnityEngine;

/// <summary>
/// The workshop crafts the recipe chosen in the crafting popup: without one, it has nothing to do
/// </summary>
public class WorkshopCampEntity : CampEntity
{
	#region CampEntity overrides

	public override bool _NeedsToExecuteAction
	{
		get { return base._NeedsToExecuteAction && TPSingleton<Crafting>.Get().CurrentlySelectedCraftableElementIndex != -1; }
	}

	#endregion
}
