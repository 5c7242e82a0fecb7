/*
 * Adds crafting state for a workshop to the camp-entity HUD. After the base refresh has filled in
 * the action name, slots and opinion gauge, it reads the selected recipe index from the Crafting
 * singleton. It then shows either a no-recipe label or a progress gauge with an efficiency
 * multiplier.
 */
using UnityEngine;



public class ARH_WorkshopEntity : AutoRefreshingHud_CampEntity
{
	#region Inspector
	[SerializeField]
	protected UILabel _noRecipeLbl;
	[SerializeField]
	protected GenericTweeningGauge _craftGauge;
	[SerializeField]
	protected UILabel _actionPowerLbl;
	#endregion

	#region Monobehaviour functions
	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
	}

	// Update is called once per frame
	protected override void Update()
	{
		base.Update();
	}

	protected override void FixedUpdate()
	{
		base.FixedUpdate();
	}

	protected override void LateUpdate()
	{
		base.LateUpdate();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		base.OnDisable();
	}
	#endregion

	#region Actual hud refresh logic
	protected override void RefreshContent()
	{
		base.RefreshContent();

		// An index of -1 means no recipe is selected, so only the no-recipe label is left visible.
		if (TPSingleton<Crafting>.Get(false).CurrentlySelectedCraftableElementIndex==-1)
		{
			_craftGauge.gameObject.SetActive(false);
			_noRecipeLbl.gameObject.SetActive(true);
			_actionPowerLbl.gameObject.SetActive(false);
		}
		else
		{
			DataCraftableElem cElem = DataLookup._craftableItems[TPSingleton<Crafting>.Get(false).CurrentlySelectedCraftableElementIndex];
			
			// A null lookup entry returns early, so the labels keep whatever state the previous
			// refresh left them in.
			if (cElem==null)
				return;
			
			_noRecipeLbl.gameObject.SetActive(false);
			// The gauge receives the recipe name, the crafting progress stored for the selected
			// index rounded down, and the recipe's difficulty.
			_craftGauge.Init(cElem._Name, Mathf.FloorToInt(TPSingleton<Crafting>.Get(false)._CraftingValues[TPSingleton<Crafting>.Get(false).CurrentlySelectedCraftableElementIndex]), cElem._CraftDifficulty, 0);
			_craftGauge.gameObject.SetActive(true);
			// Action power is shown as a multiplier after the localized label. For example, a
			// power of 150 times 0.01 rounds to 1.5 and is displayed as "x1.5".
			_actionPowerLbl.text = string.Format("{1}  x{0}", System.Math.Round(_targetAsCampEntity.GetActionPower() * 0.01f, 2), Localization.Get("Efficiency_caps_spaced"));
			_actionPowerLbl.gameObject.SetActive(true);
		}
	}
	#endregion
}
