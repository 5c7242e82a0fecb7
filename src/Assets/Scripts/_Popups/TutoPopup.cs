using UnityEngine;

/// <summary>
/// Explains a tutorial quest (DataTutos) before it starts: QuestManager displays it, and closing it plays the quest change.
/// </summary>
public class TutoPopup : ScalingPopup
{
	#region Variables
	[SerializeField] protected UILabel _titleLbl;
	[SerializeField] protected UILabel _descLbl;
	[SerializeField] protected UILabel _importantLbl;

	[System.Serializable]
	public class TutoPopupDebug
	{
	}
	public TutoPopupDebug CustomDebug;
	#endregion

	#region Functions
	/// <summary>
	/// All three texts are looked up by quest id before the popup is shown.
	/// </summary>
	public void Display(string questId)
	{
		_titleLbl.text = DataLookup.GetTutoTitle(questId);
		_descLbl.text = DataLookup.GetTutoDesc(questId);
		_importantLbl.text = DataLookup.GetTutoImportant(questId);

		Display();
	}

	public override void OnPopupHidden()
	{
		base.OnPopupHidden();

		// The tuto has been read (not when hidden on start): the quest can change now
		if (_started)
			QuestManager.Get().ExecuteQuestChangeTransition(false);
	}
	#endregion

	#region Callbacks
	public void OnOkBtnClicked()
	{
		Hide();
	}
	#endregion
}
