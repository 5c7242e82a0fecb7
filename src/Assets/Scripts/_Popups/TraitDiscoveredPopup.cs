/*
 * Fills the popup with a character's name, portrait and one trait with its description, copies the
 * effects log's current text, and only then opens it. The ok button hides it, and
 * DLE_TraitDiscovery waits for that by checking Visible each frame.
 */
using UnityEngine;

/// <summary>
/// Shown by the dynamic log (DLE_TraitDiscovery) when a survivor discovers one of his traits while time advances.
/// </summary>
public class TraitDiscoveredPopup : ScalingPopup
{
	#region Variables
	[SerializeField] protected UILabel _titleLbl;
	[SerializeField] protected UISprite _portraitSprt;
	[SerializeField] protected CharacterTraitDisplay _traitDisplay;
	[SerializeField] protected UILabel _traitDescLbl;
	[SerializeField] protected UILabel _logLbl;

	[System.Serializable]
	public class TraitDiscoveredPopupDebug
	{
	}
	public TraitDiscoveredPopupDebug CustomDebug;
	#endregion

	#region Functions
	public void Display(CharacterEntity character, string traitId)
	{
		_titleLbl.text = Localization.Format("TraitDiscovered_Title", character._Name);
		_portraitSprt.spriteName = character._Portrait;
		_traitDisplay.SetValue(traitId, true);
		_traitDescLbl.text = DataLookup.GetTrait(traitId).GetDesc();
		// The log text is read once, here; entries added to EffectsLog later don't appear until
		// the next Display.
		_logLbl.text = EffectsLog.Get().GetCurrent();

		Display();
	}
	#endregion

	#region Callbacks
	public void OnOkBtnClicked()
	{
		Hide();
	}
	#endregion
}
