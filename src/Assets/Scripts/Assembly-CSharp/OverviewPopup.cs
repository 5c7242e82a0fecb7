/*
 * Shows an overview of every character on two pages, a default one and a skills one, and refreshes
 * the per-character rows whenever a page is chosen. While it is shown, the camera's manual
 * scrolling is turned off. A request to scroll to a character or to open its sheet is stored
 * first, then the popup hides, and the stored request runs only once hiding has finished.
 */
using UnityEngine;
using System;

public class OverviewPopup : ScalingPopup
{
	public GameObject   DefaultPage;
	public GameObject   SkillsPage;

	// One row per character, in the characters' order
	[SerializeField]
	protected CharSkillsOverview[] _charsOverviews;

	protected CharacterEntity _characterToScrollToOnHide = null;
	protected CharacterEntity _characterToOpenSheetOnHide = null;
	/// <summary>
	/// Read only when _characterToOpenSheetOnHide is set.
	/// </summary>
	protected bool            _charSheetOpenDirectlySkillPage;

	[Serializable] public class OverviewPopupDebug
	{
	}
	public OverviewPopupDebug CustomDebug;

	//--------------------------------------
	// Content Display
	//--------------------------------------

	public void Display(bool goToSkillPage)
	{
		Display();

		// The page switch comes after Display, so the rows are filled on a popup that is already
		// showing.
		GoToPage(goToSkillPage ? SkillsPage : DefaultPage);
	}

	//--------------------------------------
	// Popup Management
	//--------------------------------------

	public override void OnPopupDisplay()
	{
		base.OnPopupDisplay();

		TPSingleton<ParallaxScrollingCam>.Get(false).EnableManualScrolling(false);

		// Requests left from an earlier showing are dropped, so only a choice made during this one
		// runs on hide.
		_characterToScrollToOnHide = null;
		_characterToOpenSheetOnHide = null;
	}

	public override void OnPopupHide()
	{
		base.OnPopupHide();

		TPSingleton<ParallaxScrollingCam>.Get(false).EnableManualScrolling(true);
	}

	public override void OnPopupHidden()
	{
		base.OnPopupHidden();

		if (_characterToScrollToOnHide != null)
		{
			// When both targets are set, scrolling wins and the sheet does not open.
			CharacterEntity.AutoScrollCamToCharacter(_characterToScrollToOnHide);
		}
		else if (_characterToOpenSheetOnHide != null)
		{
			TPSingleton<Logic>.Get(false).CharacterSheetPopup.Display(_characterToOpenSheetOnHide, _charSheetOpenDirectlySkillPage);
		}
	}

	//--------------------------------------
	// Page Management
	//--------------------------------------

	public void GoToPage(GameObject page)
	{
		// Any object other than these two pages leaves both pages inactive.
		DefaultPage.SetActive(page == DefaultPage);
		SkillsPage.SetActive(page == SkillsPage);

		// Rows refreshed once active (and awake)
		for (int i = 0; i < _charsOverviews.Length && i < CharacterEntity.__Characters.Count; i++)
		{
			// Rows and characters pair by index up to the shorter count: with 5 rows and 4
			// characters, the fifth row keeps its former values.
			_charsOverviews[i].SetValue(CharacterEntity.__Characters[i]);
		}
	}

	public void OnDefaultPageTabClicked()
	{
		GoToPage(DefaultPage);
	}

	public void OnSkillsPageTabClicked()
	{
		GoToPage(SkillsPage);
	}

	//--------------------------------------
	// Characters
	//--------------------------------------

	public void HideAndAutoScrollToCharacter(CharacterEntity target)
	{
		_characterToScrollToOnHide = target;
		Hide();
	}

	public void HideAndOpenCharSheetToCharacter(CharacterEntity target, bool openDirectlySkillPage)
	{
		_characterToOpenSheetOnHide = target;
		_charSheetOpenDirectlySkillPage = openDirectlySkillPage;
		Hide();
	}
}
