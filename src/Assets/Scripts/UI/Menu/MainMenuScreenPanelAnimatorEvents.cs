/*
 * Shows the main menu panel with the background unblurred. Once its hide animation ends, it blurs
 * the background again and opens the slots menu (NewGame, Continue) or the options panel; other
 * states open nothing.
 */
using UnityEngine;

public class MainMenuScreenPanelAnimatorEvents : MenuPanelAnimatorEvents
{
	public override void Show()
	{
		TPSingleton<MenuLogic>.Get().UnBlurBG();
		
		base.Show();
	}
	
	protected override void OnHidden()
	{
		MenuLogic menuLogic = TPSingleton<MenuLogic>.Get();
		
		switch(menuLogic.MenuState)
		{
		case MenuLogic.E_MenuState.NewGame:
		case MenuLogic.E_MenuState.Continue:
			menuLogic.BlurBG();
			menuLogic.ShowSlotsMenu();
			break;
		
		case MenuLogic.E_MenuState.Options:
			menuLogic.BlurBG();
			menuLogic.ShowOptionsMenuPanel();
			break;
		}
	}
}
