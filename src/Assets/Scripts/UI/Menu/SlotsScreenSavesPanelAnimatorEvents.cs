/*
 * Builds the saves list of MenuLogic.SelectedProfile, one entry per index from
 * MenuSaveManager.GetSaves in its order. Only the latest save (-1) gets an extra localized
 * heading. A click in the Continue state loads the latest save at once, and a day checkpoint goes
 * first through the ConfirmLoadCheckpoint panel with its day index.
 */
using UnityEngine;

/// <summary>
/// Lists the selected profile's latest save and day checkpoints, instantiated in the grid.
/// </summary>
public class SlotsScreenSavesPanelAnimatorEvents : MenuPanelAnimatorEvents
{
	[SerializeField] protected UIGrid _savesGrid = null;
	[SerializeField] protected GameObject _saveRefGO = null;
	
	
	/// <summary> Also refreshes the list when already shown (another profile picked) </summary>
	public override void Show()
	{
		base.Show();
		
		while(_savesGrid.transform.childCount > 0)
		{
			NGUITools.Destroy(_savesGrid.transform.GetChild(0).gameObject);
		}
		
		MenuSaveManager saveManager = TPSingleton<MenuSaveManager>.Get();
		int profile = TPSingleton<MenuLogic>.Get().SelectedProfile;
		foreach(int save in saveManager.GetSaves(profile))
		{
			// Each entry's click lambda captures its own checkpoint value.
			int checkpoint = save;
			
			GameObject entry = NGUITools.AddChild(_savesGrid.gameObject, _saveRefGO);
			entry.name = checkpoint == -1 ? "LatestSave" : "Checkpoint" + checkpoint;
			entry.GetComponentInChildren<UILabel>().text = (checkpoint == -1 ? Localization.Get("LatestSave") + "\n" : string.Empty) +
				saveManager.GetSaveSummary(profile, checkpoint);
			
			EventDelegate.Add(entry.GetComponent<UIButton>().onClick, () => OnSaveClicked(checkpoint));
		}
		
		_savesGrid.Reposition();
	}
	
	private void OnSaveClicked(int checkpoint)
	{
		MenuLogic menuLogic = TPSingleton<MenuLogic>.Get();
		// Clicks in any other menu state are ignored.
		if(menuLogic.MenuState != MenuLogic.E_MenuState.Continue)
		{
			return;
		}
		
		if(_extendedDebug.Logs) TPDebug.Log("Save " + checkpoint + " of profile " + menuLogic.SelectedProfile + " picked", this);
		
		if(checkpoint == -1)
		{
			menuLogic.StartGame(-1);
		}
		else
		{
			menuLogic.ShowConfirmationPanel(MenuLogic.E_MenuState.ConfirmLoadCheckpoint, checkpoint);
		}
	}
}
