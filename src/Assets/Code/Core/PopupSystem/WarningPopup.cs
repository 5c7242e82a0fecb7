using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stands between the player and the time advance (Enter key or advance time button): warns when survivors are
/// left idle at camp, and advances time right away otherwise, or once confirmed.
/// </summary>
public class WarningPopup : ScalingPopup
{
	#region Custom Debug
	public WarningPopupDebug CustomDebug;
	[System.Serializable]
	public class WarningPopupDebug
	{
	}
	#endregion Custom Debug

	#region Data
	[SerializeField] protected UILabel _descLbl;
	#endregion Data

	#region Util Functions
	public void DisplayIfNeeded()
	{
		// Living survivors whose camp entity won't act at this time advance have nothing to do
		List<string> idleCharactersNames = new List<string>();
		for (int i = 0; i < CharacterEntity.__Characters.Count; i++)
		{
			CharacterEntity character = CharacterEntity.__Characters[i];
			if (character != null && !character._IsDead && (character.CurrentSlot == null || !character.CurrentSlot.OwnerEntity._NeedsToExecuteAction))
				idleCharactersNames.Add(character._Name);
		}

		if (idleCharactersNames.Count == 0)
		{
			TPSingleton<DayManager>.Get().AdvanceTimeCallback();
			return;
		}

		if (_extendedDebug.Logs)
			TPDebug.Log(string.Format("{0} idle characters, warning first", idleCharactersNames.Count), this);

		_descLbl.text = Localization.Format("Warning_IdleCharacters", string.Join(", ", idleCharactersNames.ToArray()));
		Display();
	}
	#endregion Util Functions

	#region Callbacks
	public void OnConfirmBtnClicked()
	{
		Hide();
		TPSingleton<DayManager>.Get().AdvanceTimeCallback();
	}
	public void OnCancelBtnClicked()
	{
		Hide();
	}
	#endregion Callbacks
}
