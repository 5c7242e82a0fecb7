/*
 * Fills the confirmation panel's title and description from localization. ConfirmNewGame gets the
 * new-game texts, and any other menu state passed in gets the load-checkpoint texts.
 */
using UnityEngine;

public class ConfirmationPanelAnimatorEvents : MenuPanelAnimatorEvents
{
	[SerializeField]
	protected UILabel
		_titleLbl = null,
		_descLbl = null;
	
	
	public void SetContent(MenuLogic.E_MenuState state)
	{
		bool isNewGame = (state == MenuLogic.E_MenuState.ConfirmNewGame);
		
		_titleLbl.text = Localization.Get(isNewGame ? Constants.__LOC_MENU_CONFIRM_NEW_GAME_TITLE : Constants.__LOC_MENU_CONFIRM_LOAD_CHECKPOINT_TITLE);
		_descLbl.text = Localization.Get(isNewGame ? Constants.__LOC_MENU_CONFIRM_NEW_GAME_DESC : Constants.__LOC_MENU_CONFIRM_LOAD_CHECKPOINT_DESC);
	}
}
