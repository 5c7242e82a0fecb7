/*
 * Shows the camp's water total and the inventory's fruit count, and turns one fruit at a time into
 * a random amount of water. Showing the popup locks the parallax camera's manual scrolling and
 * clears the last result. Hiding it unlocks the scrolling, and once it is fully hidden it may
 * validate the water tutorial quest. Each conversion changes the shared WaterSupplies and
 * Inventory singletons, then redraws both labels through RefreshContent.
 */
using UnityEngine;

/// <summary>
/// Shows the camp's water supplies (W key or the water's action), and turns the inventory's fruits into water.
/// </summary>
public class WaterSuppliesPopup : ScalingPopup
{
	#region FIELDS
	[SerializeField] protected UILabel _waterSuppliesLbl;
	[SerializeField] protected UILabel _fruitQuantityLbl;
	[SerializeField] protected UIButton _convertFruitBtn;
	[SerializeField] protected UILabel _resultLbl;

	[System.Serializable]
	public class WaterSuppliesPopupDebug
	{
	}
	public WaterSuppliesPopupDebug CustomDebug;
	#endregion

	#region METHODS
	public override void OnPopupDisplay()
	{
		base.OnPopupDisplay();

		TPSingleton<ParallaxScrollingCam>.Get().EnableManualScrolling(false, false);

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
		if (_started && TPSingleton<QuestManager>.Get()._CurrentQuestId == "TUTO_WATER")
			TPSingleton<QuestManager>.Get().ValidateCurrentQuestFlag();
	}

	private void RefreshContent()
	{
		_waterSuppliesLbl.text = Localization.Format("WaterSupplies", TPSingleton<WaterSupplies>.Get().Value);

		int fruitQuantity = TPSingleton<Inventory>.Get().GetItemQuantity("Fruit");
		_fruitQuantityLbl.text = string.Format("x{0}", fruitQuantity);
		// The convert button is disabled once no fruit is left; because RefreshContent runs after
		// each conversion, taking the last fruit disables it at once.
		_convertFruitBtn.isEnabled = fruitQuantity > 0;
	}
	#endregion

	#region CALLBACKS
	public void OnConvertFruitBtnClicked()
	{
		TPSingleton<Inventory>.Get().AddItem("Fruit", -1, true);

		// The float Random.Range can return either bound, and rounding makes each end half as
		// likely as an inner value: a range of 1 to 3 gives 1 only for draws below about 1.5, 3
		// only for draws above about 2.5, and 2 in between, twice as often.
		int waterOffset = Mathf.RoundToInt(Random.Range(DataLookup.__CONVERT_FRUITS_INTO_WATER_RANGE.x, DataLookup.__CONVERT_FRUITS_INTO_WATER_RANGE.y));
		TPSingleton<WaterSupplies>.Get().Value += waterOffset;

		if (_extendedDebug.Logs)
			TPDebug.Log(string.Format("1 Fruit turned into {0} water", waterOffset), this);

		// The result shows here, not in a later log
		TPSingleton<EffectsLog>.Get().Flush();
		_resultLbl.text = Localization.Format("WaterSuppliesConvertionResult", waterOffset);
		RefreshContent();
	}
	#endregion
}
