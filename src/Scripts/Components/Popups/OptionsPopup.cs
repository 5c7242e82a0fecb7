/*
 * Shows and changes music volume, effects volume, display mode, resolution and language. When the
 * popup opens, every label is filled from SoundManager, DisplayManager and Localization. Each
 * arrow handler then changes one setting and redraws only its own label. The language arrows cycle
 * Localization.language with wraparound; their labels are redrawn through OnLocalize, the message
 * NGUI sends when the language changes. Manual camera scrolling is off while the popup is open.
 */
using UnityEngine;

public class OptionsPopup : TranslatingPopup
{
	[System.Serializable]
	public class OptionsPopupDebug
	{
	}



	[SerializeField]
	protected UILabel
		_musicVolumeLbl = null,

		_sfxVolumeLbl = null,

		_displayModeLbl = null,

		_resolutionsLbl = null;

	/// <summary>
	/// These arrows are disabled while the display mode is FullscreenLetterboxed.
	/// </summary>
	[SerializeField]
	protected UIButton
		_resolutionsLeftBtn = null,
		_resolutionsRightBtn = null;

	[SerializeField]
	protected UILabel _languageLbl = null;

	public OptionsPopupDebug CustomDebug;



	/*******************
	 * TP METHODS
	*********************/
#region Core methods

	/// <summary> Called before Start(), never called again </summary>
	protected override void Awake()
	{
		base.Awake();
	}

	/// <summary> Called upon scene start, just once </summary>
	protected override void Start()
	{
		base.Start();
	}

	/// <summary> Called every frame </summary>
	protected override void Update()
	{
		base.Update();
	}

	/// <summary> Called every fixed update </summary>
	protected override void FixedUpdate()
	{
		base.FixedUpdate();
	}

	/// <summary> Called every frame, after Update </summary>
	protected override void LateUpdate()
	{
		base.LateUpdate();
	}

	/// <summary> Called every time the component becomes Enabled </summary>
	protected override void OnEnable()
	{
		base.OnEnable();
	}

	/// <summary> Called every time the component becomes Disabled </summary>
	protected override void OnDisable()
	{
		base.OnDisable();
	}

#endregion


	public override void OnPopupDisplay()
	{
		base.OnPopupDisplay();
		ParallaxScrollingCam.Get().EnableManualScrolling(false, false);

		// Labels are refreshed on every opening, so they show settings that were changed
		// elsewhere.
		UpdateContent();
	}

	public override void OnPopupHide()
	{
		base.OnPopupHide();
		ParallaxScrollingCam.Get().EnableManualScrolling(true, false);
	}



#region Options value / display handling

	private void UpdateContent()
	{
		UpdateMusicVolumeDisplay();
		UpdateSfxVolumeDisplay();
		UpdateDisplayModeDisplay();
		UpdateResolutionDisplay();

		UpdateLanguageDisplay();
	}

	private void UpdateMusicVolumeDisplay()
	{
		// Volume is shown in tenths and rounded, so 0.7000001, left over from repeated 0.1 steps,
		// shows as "7".
		_musicVolumeLbl.text = (Mathf.RoundToInt(SoundManager.Get().MusicVolume * 10)).ToString();
	}

	private void UpdateSfxVolumeDisplay()
	{
		_sfxVolumeLbl.text = (Mathf.RoundToInt(SoundManager.Get().SfxVolume * 10)).ToString();
	}

	private void UpdateDisplayModeDisplay()
	{
		// The localization key is built from the enum name, e.g.
		// "DisplayMode_FullscreenLetterboxed".
		_displayModeLbl.text = Localization.Get("DisplayMode_" + DisplayManager.Get().DisplayMode.ToString());

		// In letterboxed fullscreen the resolution arrows are disabled and the label's alpha drops
		// to 0.5 with its RGB kept; in every other mode the alpha is 1.
		bool resolutionsNArrowsEnabled = (DisplayManager.Get().DisplayMode != DisplayManager.E_DisplayMode.FullscreenLetterboxed);
		_resolutionsLeftBtn.isEnabled = resolutionsNArrowsEnabled;
		_resolutionsRightBtn.isEnabled = resolutionsNArrowsEnabled;

		_resolutionsLbl.color = new UnityEngine.Color(_resolutionsLbl.color.r, _resolutionsLbl.color.g, _resolutionsLbl.color.b, resolutionsNArrowsEnabled ? 1f : 0.5f);
	}

	private void UpdateResolutionDisplay()
	{
		 _resolutionsLbl.text = string.Format("{0}x{1}", DisplayManager.Get()._ChosenResolution.width, DisplayManager.Get()._ChosenResolution.height);
	}

	private void UpdateLanguageDisplay()
	{
		// Shows the language name exactly as Localization stores it.
		_languageLbl.text = Localization.language;
	}

#endregion



#region Events from buttons

	public void OnMusicVolumeLeftBtnClicked()
	{
		// The label re-reads the volume after the change, so it shows whatever value SoundManager
		// kept.
		SoundManager.Get().MusicVolume -= 0.1f;
		UpdateMusicVolumeDisplay();
	}

	public void OnMusicVolumeRightBtnClicked()
	{
		SoundManager.Get().MusicVolume += 0.1f;
		UpdateMusicVolumeDisplay();
	}

	public void OnSfxVolumeLeftBtnClicked()
	{
		SoundManager.Get().SfxVolume -= 0.1f;
		UpdateSfxVolumeDisplay();
	}

	public void OnSfxVolumeRightBtnClicked()
	{
		SoundManager.Get().SfxVolume += 0.1f;
		UpdateSfxVolumeDisplay();
	}



	public void OnDisplayModeLeftBtnClicked()
	{
		DisplayManager.Get().PreviousDisplayMode();
		// The display-mode redraw also toggles the resolution arrows and greying; the resolution
		// text itself is not refreshed here.
		UpdateDisplayModeDisplay();
	}

	public void OnDisplayModeRightBtnClicked()
	{
		DisplayManager.Get().NextDisplayMode();
		UpdateDisplayModeDisplay();
	}




	public void OnResolutionLeftBtnClicked()
	{
		DisplayManager.Get().PreviousResolution();
		UpdateResolutionDisplay();
	}

	public void OnResolutionRightBtnClicked()
	{
		DisplayManager.Get().NextResolution();
		UpdateResolutionDisplay();
	}




	public void OnLanguageLeftBtnClicked()
	{
		if (Localization.knownLanguages == null ||
			Localization.knownLanguages.Length == 0)
			return;

		// FindIndex returns -1 when the current language is not in the list, and the decrement
		// then wraps to the last entry. With [English, French], French steps to English and
		// English wraps to French.
		int idx = System.Array.FindIndex(Localization.knownLanguages, (string lang) => { return (lang == Localization.language); });
		if ((--idx) < 0)
		{
			idx = Localization.knownLanguages.Length - 1;
		}
		Localization.language = Localization.knownLanguages[idx];
	}

	public void OnLanguageRightBtnClicked()
	{
		if (Localization.knownLanguages == null ||
			Localization.knownLanguages.Length == 0)
			return;

		// An unknown current language gives -1, which steps to 0, the first entry. The last entry
		// wraps to 0 as well.
		int idx = System.Array.FindIndex(Localization.knownLanguages, (string lang) => { return (lang == Localization.language); });
		if ((++idx) >= Localization.knownLanguages.Length)
		{
			idx = 0;
		}
		// No label is redrawn here; the language change reaches the labels through OnLocalize.
		Localization.language = Localization.knownLanguages[idx];
	}

	/// <summary>
	/// Redraws every label, including the display-mode text whose key depends on the new language.
	/// </summary>
	void OnLocalize()
	{
		UpdateContent();
	}

#endregion



	/*******************
	 * DEBUG METHODS
	*********************/
#region Debug methods

	/// <summary> Called every frame ONLY IF DEBUG </summary>
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

#endregion
}
