/*
 * Popup for the camp fire. It shows the FireCampEntity's intensity as text and gauge, plus the
 * inventory's wood count. Each click burns one wood for a random, rounded intensity gain.
 * ParallaxScrollingCam manual scrolling is disabled while the popup is displayed and enabled again
 * when it starts hiding. Each display and each click recompute the content through RefreshContent.
 * Hiding after start validates the TUTO_FIRE_INTENSITY quest flag when that quest is current.
 */
using UnityEngine;

/// <summary>
/// Shows the fire camp's intensity (F key or the fire's action), and burns the inventory's wood to raise it.
/// </summary>
public class FireCampPopup : ScalingPopup
{
	#region FIELDS
	[SerializeField] protected UILabel _descLbl;
	[SerializeField] protected UILabel _intensityLbl;
	[SerializeField] protected UIProgressBar _intensityGauge;
	[SerializeField] protected UILabel _woodQuantityLbl;
	[SerializeField] protected UIButton _addWoodBtn;
	[SerializeField] protected UILabel _resultLbl;

	[System.Serializable]
	public class FireCampPopupDebug
	{
	}
	public FireCampPopupDebug CustomDebug;
	#endregion

	#region ACCESSORS
	protected FireCampEntity _FireCamp
	{
		// Looked up in the camp room on every access, not cached; the as cast gives null if that
		// entity isn't a FireCampEntity.
		get { return TPSingleton<Logic>.Get().CampRoom.GetCampEntity("FireCampEntity") as FireCampEntity; }
	}
	#endregion

	#region METHODS
	public override void OnPopupDisplay()
	{
		base.OnPopupDisplay();

		TPSingleton<ParallaxScrollingCam>.Get().EnableManualScrolling(false, false);

		_descLbl.text = Localization.Get("FireCampDesc");
		// Cleared so a previous burn's result doesn't show when the popup reopens.
		_resultLbl.text = string.Empty;
		RefreshContent();
	}
	public override void OnPopupHide()
	{
		base.OnPopupHide();

		TPSingleton<ParallaxScrollingCam>.Get().EnableManualScrolling(true, false);
	}
	public override void OnPopupHidden()
	{
		base.OnPopupHidden();

		// Not when hidden on start
		if (_started && TPSingleton<QuestManager>.Get()._CurrentQuestId == "TUTO_FIRE_INTENSITY")
			TPSingleton<QuestManager>.Get().ValidateCurrentQuestFlag();
	}

	private void RefreshContent()
	{
		float intensity = _FireCamp.Intensity;
		// Both numbers are rounded for the label only: an intensity of 37.6 reads as 38, while the
		// gauge gets 37.6 / __MAX_INTENSITY.
		_intensityLbl.text = Localization.Format("FireCampIntensity", Mathf.RoundToInt(intensity), Mathf.RoundToInt(FireCampEntity.__MAX_INTENSITY));
		_intensityGauge.value = intensity / FireCampEntity.__MAX_INTENSITY;

		int woodQuantity = TPSingleton<Inventory>.Get().GetItemQuantity("Wood");
		_woodQuantityLbl.text = string.Format("x{0}", woodQuantity);
		// Wood only feeds a burning fire
		_addWoodBtn.isEnabled = woodQuantity > 0 && TPSingleton<GameFlags>.Get().GetFlag("FireCamp").value;
	}
	#endregion

	#region CALLBACKS
	public void OnAddWoodBtnClicked()
	{
		TPSingleton<Inventory>.Get().AddItem("Wood", -1, true);

		// A float drawn in the range, then rounded to the nearest whole number, e.g. a roll of 3.4
		// gives 3.
		float intensityOffset = Mathf.Round(Random.Range(DataLookup.__CONVERT_WOOD_INTO_FIRE_INTENSITY_RANGE.x, DataLookup.__CONVERT_WOOD_INTO_FIRE_INTENSITY_RANGE.y));
		_FireCamp.AddIntensity(intensityOffset);

		if (_extendedDebug.Logs)
			TPDebug.Log(string.Format("1 Wood burnt: intensity +{0}", intensityOffset), this);

		// The result shows here, not in a later log
		TPSingleton<EffectsLog>.Get().Flush();
		// Shows the same rounded gain that was added to the fire.
		_resultLbl.text = Localization.Format("FireCampIntensityConvertionResult", intensityOffset);
		// Re-reads intensity and wood count, so the button disables once the last wood is burnt.
		RefreshContent();
	}
	#endregion
}
