/*
 * Serializable crafting and research progress that SaveManager stores whole under one tag and
 * hands back to Crafting.
 */
using System;

[Serializable]
public class SavedData_Craft
{
	public int 		CurrentResearchIndex;
	public float 	CurrentResearchValue;
	public int 		CurrentCraftIndex;
	public float[]	CraftValues;
	public int		NbRadioUses;

	public SavedData_Craft()
	{
		CurrentResearchIndex = -1;
		CurrentResearchValue = -1f;
		CurrentCraftIndex = -1;
		CraftValues = null;
		NbRadioUses = 0;
	}
}
