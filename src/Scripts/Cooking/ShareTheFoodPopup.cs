using UnityEngine;

/// <summary>
/// The night's food sharing (DayManager.ShareTheFood): the food slots to drag onto the survivors, and the button ending it.
/// </summary>
public class ShareTheFoodPopup : TranslatingPopup
{
	#region FIELDS
	/// <summary>Tint of the survivor the dragged food is over.</summary>
	public Color CharacterHoveredTint = new Color(0.6f, 1f, 0.6f, 1f);

	[SerializeField]
	protected FoodSlot[] _foodSlots;

	[System.Serializable]
	public class ShareTheFoodPopupDebug
	{
	}
	public ShareTheFoodPopupDebug CustomDebug;
	#endregion

	#region METHODS
	public override void OnPopupDisplay()
	{
		base.OnPopupDisplay();

		for (int i = 0; i < _foodSlots.Length; ++i)
		{
			_foodSlots[i].RefreshContent();
		}

		// The night's states changes are over: the food sharing's tuto comes next
		if (TPSingleton<QuestManager>.Get()._CurrentQuestId == "TUTO_NIGHT")
			TPSingleton<QuestManager>.Get().ValidateCurrentQuestFlag();
	}
	#endregion

	#region CALLBACKS
	public void OnEndFoodSharingBtnClicked()
	{
		TPSingleton<DayManager>.Get().EndFoodSharing();
	}
	#endregion
}
