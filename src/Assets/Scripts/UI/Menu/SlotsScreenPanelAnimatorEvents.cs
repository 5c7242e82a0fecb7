/*
 * Builds the profile slots panel for the NewGame and Continue menu states and turns a slot click
 * into starting, confirming or browsing saves. Each Show rebuilds the grid from
 * MenuSaveManager.GetSaves, one entry per profile index. MenuLogic holds the menu state and
 * SelectedProfile; the click handler reads the state and writes the profile before asking
 * MenuLogic to start a game or open another panel.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lists the save profiles: one slot (button + label) per profile, instantiated in the grid.
/// </summary>
public class SlotsScreenPanelAnimatorEvents : MenuPanelAnimatorEvents
{
	[SerializeField] protected UILabel _titleLbl = null;
	[SerializeField] protected UIGrid _slotsGrid = null;
	[SerializeField] protected GameObject _slotRefGO = null;
	
	
	public override void Show()
	{
		MenuLogic menuLogic = TPSingleton<MenuLogic>.Get();
		bool isContinue = (menuLogic.MenuState == MenuLogic.E_MenuState.Continue);
		
		base.Show();
		
		// Title and slots are refreshed even when base.Show returns early because the panel is
		// already shown.
		_titleLbl.text = Localization.Get(isContinue ? "Continue_caps" : Constants.__LOC_MENU_CONFIRM_NEW_GAME_TITLE);
		GenerateContent(isContinue);
		
		// the last played profile shows its saves at once
		if(isContinue && menuLogic.SelectedProfile != -1)
		{
			menuLogic.ShowSlotsMenuSavesPanel();
		}
	}
	
	protected override void OnHidden()
	{
		if(TPSingleton<MenuLogic>.Get().MenuState == MenuLogic.E_MenuState.Main)
		{
			TPSingleton<MenuLogic>.Get().ShowMainMenu();
		}
	}
	
	private void GenerateContent(bool isContinue)
	{
		// Clears the previous slots so each Show lists the profiles' current saves.
		while(_slotsGrid.transform.childCount > 0)
		{
			NGUITools.Destroy(_slotsGrid.transform.GetChild(0).gameObject);
		}
		
		MenuSaveManager saveManager = TPSingleton<MenuSaveManager>.Get();
		for(int i = 0; i < MenuSaveManager.__NB_PROFILES; i++)
		{
			// Copied per iteration so each click lambda keeps its own profile, not the for loop's
			// shared variable.
			int profile = i;
			List<int> saves = saveManager.GetSaves(profile);
			bool isUsed = (saves.Count > 0);
			
			GameObject slot = NGUITools.AddChild(_slotsGrid.gameObject, _slotRefGO);
			slot.name = "Slot" + profile;
			// saves[0] is the latest save if any, else the highest checkpoint, by GetSaves' order.
			// The shown profile number is 1-based: profile 0 reads as 1.
			slot.GetComponentInChildren<UILabel>().text = Localization.Format("Profile#", profile + 1) + "\n" +
				(isUsed ? saveManager.GetSaveSummary(profile, saves[0]) : Localization.Get("EmptySlot"));
			
			UIButton button = slot.GetComponent<UIButton>();
			// In Continue only used profiles are clickable; in NewGame every slot is.
			button.isEnabled = isUsed || !isContinue;
			EventDelegate.Add(button.onClick, () => OnSlotClicked(profile, isUsed));
		}
		
		_slotsGrid.Reposition();
	}
	
	private void OnSlotClicked(int profile, bool isUsed)
	{
		MenuLogic menuLogic = TPSingleton<MenuLogic>.Get();
		
		if(_extendedDebug.Logs) TPDebug.Log("Slot " + profile + " picked (" + menuLogic.MenuState + ")", this);
		
		// NewGame: an empty profile starts at once, a used one asks ConfirmNewGame with -2,
		// MenuSaveManager's new-game index. In Continue, clicks on empty slots do nothing.
		if(menuLogic.MenuState == MenuLogic.E_MenuState.NewGame)
		{
			menuLogic.SelectedProfile = profile;
			
			if(isUsed)
			{
				menuLogic.ShowConfirmationPanel(MenuLogic.E_MenuState.ConfirmNewGame, -2);
			}
			else
			{
				menuLogic.StartGame();
			}
		}
		else if(menuLogic.MenuState == MenuLogic.E_MenuState.Continue && isUsed)
		{
			menuLogic.SelectedProfile = profile;
			menuLogic.ShowSlotsMenuSavesPanel();
		}
	}
}
