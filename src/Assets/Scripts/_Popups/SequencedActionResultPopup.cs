using UnityEngine;

/// <summary>
/// Result of an action done outside the camp (EffectsLog.DisplayCActionResultOutsideCamp): prepared when the action executes,
/// displayed between the two dynamic logs of the sequence, which shows its ok button and waits for it to be hidden.
/// </summary>
public class SequencedActionResultPopup : ScalingPopup
{
	#region Variables
	public UILabel TitleLbl;
	public UILabel DescLbl;
	public UILabel LogLbl;
	public UIScrollView LogScrollView;
	/** Variable <summary> Closes the popup, hidden until the sequence shows it </summary> */
	public UIButton OkBtn;

	[System.Serializable]
	public class SequencedActionResultPopupDebug
	{
	}
	public SequencedActionResultPopupDebug CustomDebug;
	#endregion

	#region Functions
	/// <summary>
	/// Only the title and description are set here. The log text is read at display time, so it
	/// includes entries added after Prepare.
	/// </summary>
	public void Prepare(string title, string desc)
	{
		TitleLbl.text = title;
		DescLbl.text = desc;
	}

	public override void OnPopupDisplay()
	{
		base.OnPopupDisplay();

		OkBtn.gameObject.SetActive(false);

		LogLbl.text = EffectsLog.Get().GetCurrent();
		// The scroll view is reset because each display brings a new log text.
		LogScrollView.ResetPosition();
	}
	#endregion

	#region Callbacks
	public void OnOkBtnClicked()
	{
		Hide();
	}
	#endregion
}
