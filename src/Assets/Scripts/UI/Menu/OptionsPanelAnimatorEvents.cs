/*
 * Once its hide animation ends with the menu back on Main, reopens the main menu.
 */
using UnityEngine;

public class OptionsPanelAnimatorEvents : MenuPanelAnimatorEvents
{
	protected override void OnHidden()
	{
		if(TPSingleton<MenuLogic>.Get().MenuState == MenuLogic.E_MenuState.Main)
		{
			TPSingleton<MenuLogic>.Get().ShowMainMenu();
		}
	}
}
