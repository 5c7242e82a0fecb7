/*
 * Builds the Game scene's interface under the UI root and hands each widget to Logic or to a
 * manager. GameUi fills the shared _apTable first, then GameHud makes the HUD and its buttons,
 * GamePopups makes every popup, and the loading overlays come last. Three HUD buttons are made
 * with no target and get their handlers only at the end of GamePopups, once the warning, map and
 * overview popups exist. The helpers at the bottom give popups a disabled 0.25 s tween and build
 * the gauges, labels and AP displays that several popups share.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Shared by Popup, Sliding and the character sheet's page tween.
	/// </summary>
	public const float __POPUP_TWEEN_DURATION = 0.25f;
	/// <summary>
	/// Length of the new-game overlay's fade from opaque (1) to clear (0).
	/// </summary>
	public const float __NEW_GAME_TRANSITION_DURATION = 1.5f;
	/// <summary>
	/// The quest-change clip's events fire at 0, at half of this (0.5 s) and at its end (1 s).
	/// </summary>
	public const float __QUEST_CHANGE_DURATION = 1f;

	/// <summary>
	/// State ids. UseItem and CharacterSheet make one gauge per id in this order, named id +
	/// "Gauge", for example "HungerGauge" for "Hunger".
	/// </summary>
	static readonly string[] __STATES = { "Hunger", "Fatigue", "Sickness", "Injury", "Depression" };
	/// <summary>
	/// One food slot per id, in this order, in the share-the-food popup. "RottenFood" must match
	/// the literal that FoodSlot tests for its sickness sign.
	/// </summary>
	static readonly string[] __FOODS = { "Fruit", "Fish", "Meat", "DriedMeat", "Stew", "RottenFood" };
	/// <summary>
	/// Count of trait displays on the character sheet, named Trait0 to Trait4.
	/// </summary>
	const int __NB_TRAITS = 5;
	/// <summary>
	/// Slot count of the character actions popup. Slot i sits at y = 125 - 50 i, so the slots run
	/// from 125 down to -125.
	/// </summary>
	const int __NB_CACTIONS_SLOTS = 6;
	/// <summary>
	/// Highest material count of a recipe. Container i holds i + 1 slots, so 1 + 2 + 3 = 6 material
	/// slots in all.
	/// </summary>
	const int __MAX_RECIPE_MATERIALS = 3;

	/// <summary>
	/// Set at the start of GameUi and read by Ap, so every Ap call must come after that assignment.
	/// Because it is static, a later build of the interface replaces it.
	/// </summary>
	static DataSkillValueToValueTable _apTable;

	/// <summary>The Game scene's interface: HUD, popups, overlays, and the interface fields of Logic and the managers.</summary>
	static void GameUi(Logic logic, Transform ui)
	{
		_apTable = GameAssets.ApTable();

		logic.UIRoot = ui.GetComponent<UIRoot>();
		// GetComponentInChildren also checks the root object itself and returns the first Camera
		// found, or null.
		logic.UICam = ui.GetComponentInChildren<Camera>();

		// Full-screen click catcher behind the popups
		GameObject overlay = Ui.Go("Overlay", ui);
		overlay.AddComponent<BoxCollider>();
		Ui.Set(overlay.AddComponent<TPOverlay>(), "_widget", overlay.AddComponent<UIWidget>());

		// GameHud must run before GamePopups, which adds the click handlers of the HUD's
		// advance-time, map and overview buttons.
		GameHud(logic, ui);
		GamePopups(logic, ui);
		Tooltip(ui);

		// Overlays of the game's loading
		Ui.Set(logic, "_initOverlayGO", Ui.Add<UIWidget>("InitOverlay", ui).gameObject);
		// Starts opaque and fades to clear over 1.5 s. When it finishes, the EventDelegate calls
		// Logic's DeactivateNewGameTransition, looked up by its name as a string. Renaming that
		// method breaks the link with no compile error.
		TweenAlpha transition = Fade(ui, "NewGameTransitionOverlay", 1f, 0f);
		transition.duration = __NEW_GAME_TRANSITION_DURATION;
		transition.onFinished.Add(new EventDelegate(logic, "DeactivateNewGameTransition"));
		Ui.Set(logic, "_newGameTransitionOverlayGO", transition.gameObject);
		Ui.Set(logic, "_newGameLoadingMessageLbl", Ui.Label(transition.transform, "NewGameLoadingMessageLbl"));

		SaveGameAnim saveAnim = Ui.Add<SaveGameAnim>("SaveGameAnim", ui);
		Ui.Set(saveAnim, "_feedbackGO", Ui.Label(saveAnim.transform, "GameSavedLbl", "GameSaved").gameObject);
		Ui.Set(logic, "_saveGameFeedbackAnimator", saveAnim);
	}

	#region HUD
	/// <summary>
	/// Makes the HUD root and its buttons, then finds the managers by object name to give them
	/// their HUD widgets.
	/// </summary>
	static void GameHud(Logic logic, Transform ui)
	{
		Transform hud = Ui.Go("HUD", ui).transform;
		logic.HudPanelTR = hud;
		Ui.Set(logic, "_campHudGO", Ui.Go("CampHud", hud));
		Ui.Set(logic, "_campEntitiesOnlyHudGO", Ui.Go("CampEntitiesHud", hud));
		Ui.Set(logic, "_campEntitiesSlotsOnlyHudGO", Ui.Go("CampEntitiesSlotsHud", hud));

		// No target here. GamePopups adds this button's handler once WarningPopup exists; MapBtn
		// and OverviewBtn wait the same way.
		logic.AdvanceTimeBtn = Ui.Button(hud, "AdvanceTimeBtn", null, null, null);
		logic.BackToCampBtn = Ui.Button(hud, "BackToCampBtn", null, logic, "OnClickBackToCampBtn");
		logic.MapBtn = Ui.Button(hud, "MapBtn", null, null, null);
		logic.MapButtonNotif = Notif(logic.MapBtn.transform, "MapButtonNotif");
		logic.OptionsBtn = Ui.Button(hud, "OptionsBtn", null, logic, "OnOptionsBtnClicked");
		logic.OverviewBtn = Ui.Button(hud, "OverviewBtn", null, null, null);

		EntityHighligther highlighter = Ui.Add<EntityHighligther>("EntityHighlighter", hud);
		highlighter.EntityNameLbl = Ui.Label(highlighter.transform, "EntityNameLbl");
		logic.EntityHoverHighlighter = highlighter;

		// The managers' interface (the core creates them before the interface)
		QuestManager quests = GameObject.Find("QuestManager").GetComponent<QuestManager>();
		GameObject questAnim = Ui.Go("QuestAnim", hud, false);
		Animator questAnimator = questAnim.AddComponent<Animator>();
		// Events on the PlayQuestChangeAnim clip, with the 1 s duration: the check sound at 0 s,
		// the swipe sound and the sign text at 0.5 s, then the quest text at 1 s.
		questAnimator.AddClipEvent("PlayQuestChangeAnim", 0f, "PlayCheckSfx");
		questAnimator.AddClipEvent("PlayQuestChangeAnim", __QUEST_CHANGE_DURATION * 0.5f, "PlaySwipeSfx");
		questAnimator.AddClipEvent("PlayQuestChangeAnim", __QUEST_CHANGE_DURATION * 0.5f, "SetSignText");
		questAnimator.AddClipEvent("PlayQuestChangeAnim", __QUEST_CHANGE_DURATION, "SetText");
		SetQuestText questText = questAnim.AddComponent<SetQuestText>();
		UILabel questLbl = Ui.Label(questAnim.transform, "QuestLbl"), signLbl = Ui.Label(questAnim.transform, "SignQuestLbl");
		Ui.Set(questText, "_questText", questLbl);
		Ui.Set(questText, "_signQuestText", signLbl);
		// No key: the label's text is the key, localized when it shows
		Ui.Set(questText, "_questLoc", questLbl.gameObject.AddComponent<UILocalize>());
		Ui.Set(questText, "_signQuestLoc", signLbl.gameObject.AddComponent<UILocalize>());
		// QuestManager gets the same label and animator that SetQuestText uses, so both act on one
		// widget.
		Ui.Set(quests, "_questLbl", questLbl);
		Ui.Set(quests, "_questAnimator", questAnimator);

		// Same lookup by exact object name as for QuestManager above.
		DayManager day = GameObject.Find("DayManager").GetComponent<DayManager>();
		day.DayNumberLabel = Stereo(hud, "DayNumberLbl");
		day.TimeOfDayLabel = Stereo(hud, "TimeOfDayLbl");
		day.TimeOfDayAsIntLabel = Ui.Label(hud, "TimeOfDayAsIntLbl");
		UISprite draggedFood = Ui.Add<UISprite>("DraggedFoodSprt", hud);
		draggedFood.gameObject.SetActive(false);
		Ui.Set(day, "_currentlyDraggedFoodSprite", draggedFood);
		Ui.Set(day, "_shareTheFoodHungerGaugesContainerTR", Ui.Go("ShareTheFoodHungerGauges", hud).transform);

		EffectsLog log = GameObject.Find("EffectsLog").GetComponent<EffectsLog>();
		// Starts inactive, as does the monster sign below, and EffectsLog receives both.
		StealthSkillCheck stealth = Ui.Fill(Ui.Add<StealthSkillCheck>("StealthSkillCheck", hud));
		stealth.gameObject.SetActive(false);
		Ui.Set(log, "_stealthKillCheck", stealth);
		MonsterAttackSignAnim monsterSign = Ui.Add<MonsterAttackSignAnim>("MonsterAttackSign", hud);
		monsterSign.gameObject.SetActive(false);
		Ui.Set(log, "_monsterAttackSignAnim", monsterSign);
		Ui.Set(log, "_clickToSkipModeGO", Ui.Label(hud, "ClickToSkipLbl", "ClickToSkip").gameObject);
	}
	#endregion

	#region Popups
	/// <summary>
	/// Creates each popup in turn and hands it to Logic. At the end it wires the three HUD buttons
	/// made by GameHud, so it must run after GameHud.
	/// </summary>
	static void GamePopups(Logic logic, Transform ui)
	{
		logic.CActionsPopup = CActions(ui);
		logic.ActionActorsChoicePopup = ActorsChoice(ui);
		logic.InventoryPopup = Inventory(ui);
		logic.UseItemPopup = UseItem(ui);
		logic.CraftingPopup = CraftingRecipes(ui);
		logic.CharacterSheetPopup = CharacterSheet(ui);
		logic.OverviewPopup = Overview(ui);
		logic.ActionResultPopup = ActionResult(ui);

		SequencedActionResultPopup sequenced = Popup<SequencedActionResultPopup>(ui);
		// OK calls OnOkBtnClicked on the popup itself.
		sequenced.OkBtn = Ui.Button(sequenced.transform, "OkBtn", "Popup_Ok", sequenced, "OnOkBtnClicked");
		logic.SequencedActionResultPopup = Ui.Fill(sequenced);

		GameOverPopup gameOver = Popup<GameOverPopup>(ui);
		Transform goTR = gameOver.transform;
		Ui.Set(gameOver, "_bloodFxGO", Ui.Go("BloodFx", goTR));
		// Every game-over part fades in from alpha 0 to 1, each with its own tween that stays
		// disabled until played.
		Ui.Set(gameOver, "_overlayTweener", Fade(goTR, "GameOverOverlay", 0f, 1f));
		Ui.Set(gameOver, "_gameOverTweener", Fade(goTR, "GameOverSprt", 0f, 1f));
		Ui.Set(gameOver, "_bonesTweener", Fade(goTR, "BonesSprt", 0f, 1f));
		TweenAlpha firstPart = Fade(goTR, "FirstPart", 0f, 1f), secondPart = Fade(goTR, "SecondPart", 0f, 1f);
		Ui.Set(gameOver, "_firstPartContainerTweener", firstPart);
		Ui.Set(gameOver, "_secondPartContainerTweener", secondPart);
		Ui.Set(gameOver, "_titleLbl", Ui.Label(firstPart.transform, "TitleLbl"));
		Ui.Set(gameOver, "_descLbl", Ui.Label(firstPart.transform, "DescLbl"));
		GameObject score = Ui.Go("Score", secondPart.transform);
		Ui.Set(gameOver, "_scoreContainerGO", score);
		Ui.Set(gameOver, "_scoreLbl", Ui.Label(score.transform, "ScoreLbl"));
		Ui.Set(gameOver, "_buyBtnGO", Ui.Button(goTR, "BuyBtn", "GameOver_Buy", gameOver, "OnBuyBtnClicked").gameObject);
		// The main-menu button calls Logic, not the popup.
		Ui.Button(goTR, "MainMenuBtn", "MainMenu", logic, "OnMainMenuBtnClicked");
		logic.GameOverPopup = gameOver;

		WaterSuppliesPopup water = Popup<WaterSuppliesPopup>(ui);
		Ui.Label(water.transform, "DescLbl", "WaterSupplies_Desc");
		Ui.Set(water, "_convertFruitBtn", Ui.Button(water.transform, "ConvertFruitBtn", "WaterSupplies_ConvertFruit", water, "OnConvertFruitBtnClicked"));
		Ui.Button(water.transform, "CloseBtn", "Popup_Ok", water, "Hide");
		logic.WaterSuppliesPopup = Ui.Fill(water);

		FireCampPopup fire = Popup<FireCampPopup>(ui);
		Ui.Set(fire, "_addWoodBtn", Ui.Button(fire.transform, "AddWoodBtn", "FireCamp_AddWood", fire, "OnAddWoodBtnClicked"));
		Ui.Button(fire.transform, "CloseBtn", "Popup_Ok", fire, "Hide");
		logic.FireCampPopup = Ui.Fill(fire);

		logic.DialogPopup = Dialog(ui);

		EventPopup evt = Popup<EventPopup>(ui);
		// Three choice buttons, Choice1Btn to Choice3Btn, call OnChoice1BtnClicked to
		// OnChoice3BtnClicked. The names are built from i + 1, so changing the array length needs
		// handler methods of the same names on EventPopup.
		UIButton[] choices = new UIButton[3];
		for (int i = 0; i < choices.Length; i++)
			choices[i] = Ui.Button(evt.transform, "Choice" + (i + 1) + "Btn", null, evt, "OnChoice" + (i + 1) + "BtnClicked");
		Ui.Set(evt, "_choicesBtns", choices);
		// One label per choice button, in the same order as the buttons.
		Ui.Set(evt, "_choicesLbls", choices.Select(b => Ui.Label(b.transform, "Label")).ToArray());
		Ui.Set(evt, "_okBtn", Ui.Button(evt.transform, "OkBtn", "Popup_Ok", evt, "OnOkBtnClicked"));
		logic.EventPopup = Ui.Fill(evt);

		ShareTheFoodPopup food = Sliding<ShareTheFoodPopup>(ui);
		// Only this popup sets UseOverlay to false here.
		food.UseOverlay = false;
		Ui.Label(food.transform, "TitleLbl", "ShareTheFood_Title");
		Ui.Label(food.transform, "DescLbl", "ShareTheFood_Desc");
		// The slots follow the order of __FOODS.
		Ui.Set(food, "_foodSlots", __FOODS.Select(id => FoodSlot(food.transform, id)).ToArray());
		Ui.Button(food.transform, "EndBtn", "ShareTheFood_End", food, "OnEndFoodSharingBtnClicked");
		logic.ShareTheFoodPopup = food;

		TraitDiscoveredPopup trait = Popup<TraitDiscoveredPopup>(ui);
		Ui.Set(trait, "_traitDisplay", Ui.Fill(Ui.Add<CharacterTraitDisplay>("TraitDisplay", trait.transform)));
		Ui.Button(trait.transform, "OkBtn", "Popup_Ok", trait, "OnOkBtnClicked");
		logic.TraitDiscoveredPopup = Ui.Fill(trait);

		TutoPopup tuto = Popup<TutoPopup>(ui);
		Ui.Button(tuto.transform, "OkBtn", "Popup_Ok", tuto, "OnOkBtnClicked");
		logic.TutoPopup = Ui.Fill(tuto);

		logic.OptionsPopup = Options(logic, ui);

		WarningPopup warning = Popup<WarningPopup>(ui);
		Ui.Label(warning.transform, "TitleLbl", "Warning_Title");
		Ui.Button(warning.transform, "ConfirmBtn", "Warning_AdvanceAnyway", warning, "OnConfirmBtnClicked");
		Ui.Button(warning.transform, "CancelBtn", "Popup_Cancel", warning, "OnCancelBtnClicked");
		logic.WarningPopup = Ui.Fill(warning);

		Map map = Sliding<Map>(ui);
		map.TilesContainer = Ui.Go("TilesContainer", map.transform);
		map.CurrentTileOverlay = Ui.Add<UISprite>("CurrentTileOverlay", map.transform);
		Ui.Button(map.transform, "CloseBtn", null, map, "Hide");
		logic.Map = map;

		// HUD buttons on the popups
		logic.AdvanceTimeBtn.onClick.Add(new EventDelegate(logic.WarningPopup, "DisplayIfNeeded"));
		logic.MapBtn.onClick.Add(new EventDelegate(map, "DisplayStandardMode"));
		// A lambda is used here so that Display receives its false argument.
		logic.OverviewBtn.onClick.Add(new EventDelegate(() => logic.OverviewPopup.Display(false)));
	}

	static CActionsPopup CActions(Transform ui)
	{
		CActionsPopup popup = Popup<CActionsPopup>(ui);
		// One prefab, built by this callback, serves as both the left and the right button
		// reference.
		GameObject buttonPrefab = Ui.Prefab("CActionButton", go =>
		{
			go.AddComponent<BoxCollider>();
			CActionButton button = go.AddComponent<CActionButton>();
			button.Button = go.AddComponent<UIButton>();
			button.Icon = Ui.Add<UISprite>("Icon", go.transform);
			Ui.Fill(button);
		});
		popup.CActionsButtonRightRefGO = popup.CActionsButtonLeftRefGO = buttonPrefab;
		popup.CActionsSlots = new Transform[__NB_CACTIONS_SLOTS];
		for (int i = 0; i < __NB_CACTIONS_SLOTS; i++)
		{
			popup.CActionsSlots[i] = Ui.Go("CActionSlot" + i, popup.transform).transform;
			// Slot 0 sits at y 125 and slot 5 at y -125, 50 apart, all at x 150.
			popup.CActionsSlots[i].localPosition = new Vector3(150f, 125f - 50f * i, 0f);
		}
		popup.BgSprite = Ui.Add<UISprite>("Bg", popup.transform);
		popup.NoCActionDisplayGO = Ui.Label(popup.BgSprite.transform, "NoCActionLbl").gameObject;
		return popup;
	}

	static ActionActorsChoicePopup ActorsChoice(Transform ui)
	{
		ActionActorsChoicePopup popup = Popup<ActionActorsChoicePopup>(ui);
		// One choice button per character id in GameAssets.__CHARACTERS, named Actor0, Actor1 and
		// so on.
		popup.PossibleActors = new CharChoiceButton[GameAssets.__CHARACTERS.Length];
		for (int i = 0; i < popup.PossibleActors.Length; i++)
		{
			GameObject go = Ui.Go("Actor" + i, popup.transform);
			go.AddComponent<BoxCollider>();
			UIToggle toggle = go.AddComponent<UIToggle>();
			CharChoiceButton choice = go.AddComponent<CharChoiceButton>();
			go.AddComponent<UIButton>();
			// Any change of the choice, a click or the reset when the popup opens, updates the result and the OK button
			toggle.onChange.Add(new EventDelegate(() => popup.OnClickCharChoiceButton(choice)));
			choice.ColorsForSkillsValues = GameAssets.SkillColors;
			choice.ApDisplay = Ap(go.transform);
			choice.SkillContainerGO = Ui.Go("Skill", go.transform);
			choice.SkillNameLbl = Ui.Label(choice.SkillContainerGO.transform, "SkillNameLbl");
			choice.SkillValueLbl = Ui.Label(choice.SkillContainerGO.transform, "SkillValueLbl");
			choice.StateGaugeContainerGO = Ui.Go("State", go.transform);
			// A null name makes StateGauge add its components to the State container itself, not
			// to a new child.
			choice.StateGauge = StateGauge(choice.StateGaugeContainerGO.transform, "StateGauge", null);
			popup.PossibleActors[i] = Ui.Fill(choice);
		}
		Transform result = Ui.Go("Result", popup.transform).transform;
		popup.ResultGaugeGo = Ui.Go("ResultGauge", result);
		popup.ActionResultGauge = Ui.Fill(Ui.Add<ActionResultGauge>("ActionResultGauge", popup.ResultGaugeGo.transform));
		popup.ResultTextGo = Ui.Go("ResultText", result);
		popup.ActionResultLbl = Ui.Label(popup.ResultTextGo.transform, "ActionResultLbl");
		// OK runs OnClickOK first, then Hide, in the order the handlers are added to onClick.
		popup.OkButton = Ui.Button(popup.transform, "OkBtn", "Popup_Ok", popup, "OnClickOK");
		popup.OkButton.onClick.Add(new EventDelegate(popup, "Hide"));
		popup.OkButton.isEnabled = false; // nobody chosen yet
		Ui.Button(popup.transform, "CancelBtn", "Popup_Cancel", popup, "Hide");
		return Ui.Fill(popup);
	}

	/// <summary>
	/// Builds an item slot prefab. Inventory and UseItem each call this, so each popup gets its own
	/// prefab.
	/// </summary>
	static GameObject ItemSlotPrefab()
	{
		return Ui.Prefab("ItemSlot", go =>
		{
			go.AddComponent<BoxCollider>();
			UIToggle toggle = go.AddComponent<UIToggle>();
			// Toggle group 1 is for item slots, 2 for recipes and 3 for character-sheet tabs.
			// Within one group, turning a toggle on turns the others off. Slots of both item
			// popups share group 1.
			toggle.group = 1;
			// Every change of the toggle, on or off, calls OnSelected on the slot's ItemSlot.
			toggle.onChange.Add(new EventDelegate(Ui.Fill(go.AddComponent<ItemSlot>()), "OnSelected"));
		});
	}

	static InventoryPopup Inventory(Transform ui)
	{
		InventoryPopup popup = Popup<InventoryPopup>(ui);
		popup.CloseOnEscapeKeyDown = true;
		popup.ItemSlotRefGO = ItemSlotPrefab();
		popup.ScrollView = Ui.Add<UIScrollView>("ScrollView", popup.transform);
		popup.Grid = Ui.Add<UIGrid>("Grid", popup.ScrollView.transform);
		// Five slots of 100 by 100 per row; UseItem's grid holds four per row.
		popup.Grid.maxPerLine = 5;
		popup.Grid.cellWidth = popup.Grid.cellHeight = 100f;
		Ui.Button(popup.transform, "CloseBtn", "Popup_Ok", popup, "Hide");
		return Ui.Fill(popup);
	}

	static UseItemPopup UseItem(Transform ui)
	{
		UseItemPopup popup = Popup<UseItemPopup>(ui);
		popup.ItemSlotRefGO = ItemSlotPrefab();
		popup.ScrollView = Ui.Add<UIScrollView>("ScrollView", popup.transform);
		popup.Grid = Ui.Add<UIGrid>("Grid", popup.ScrollView.transform);
		popup.Grid.maxPerLine = 4;
		popup.Grid.cellWidth = popup.Grid.cellHeight = 100f;
		// OK calls OnClickOK, while the close button calls Hide.
		popup.OkButton = Ui.Button(popup.transform, "OkBtn", "Popup_Ok", popup, "OnClickOK");
		Ui.Button(popup.transform, "CloseBtn", "Popup_Cancel", popup, "Hide");
		popup.SwitchCharsButtonsContainerGO = Ui.Go("SwitchChars", popup.transform);
		Ui.Button(popup.SwitchCharsButtonsContainerGO.transform, "PreviousCharBtn", null, popup, "OnPreviousCharacterButtonClicked");
		Ui.Button(popup.SwitchCharsButtonsContainerGO.transform, "NextCharBtn", null, popup, "OnNextCharacterButtonClicked");

		GameObject gauges = Ui.Go("CharacterGauges", popup.transform);
		UIGrid gaugesGrid = gauges.AddComponent<UIGrid>();
		// Gauges stack vertically, 26 apart. With hideInactive set, an inactive gauge leaves no
		// gap in the grid.
		gaugesGrid.arrangement = UIGrid.Arrangement.Vertical;
		gaugesGrid.cellHeight = 26f;
		gaugesGrid.hideInactive = true;
		// One gauge per state, in __STATES order.
		foreach (string state in __STATES)
			StateGauge(gauges.transform, state + "Gauge", state);
		Ui.Set(popup, "_characterGaugesContainerGO", gauges);
		Ui.Set(popup, "_characterGaugesGrid", gaugesGrid);
		Ui.Set(popup, "_characterGaugesBgSprt", Ui.Add<UISprite>("CharacterGaugesBg", popup.transform));
		GameObject skill = Ui.Go("CharacterSkill", popup.transform);
		// The skill is null here, so no skill is set when the display is built.
		SkillDisplay(skill.transform, "SkillDisplay", null);
		Ui.Set(popup, "_characterSkillContainerGO", skill);
		return Ui.Fill(popup);
	}

	static CraftingPopup CraftingRecipes(Transform ui)
	{
		CraftingPopup popup = Popup<CraftingPopup>(ui);
		popup.CraftingRecipeRefGO = Ui.Prefab("CraftingRecipe", go =>
		{
			go.AddComponent<BoxCollider>();
			UIToggle toggle = go.AddComponent<UIToggle>();
			// Group 2 keeps at most one recipe selected at a time.
			toggle.group = 2;
			go.AddComponent<UIButton>();
			CraftingRecipe recipe = go.AddComponent<CraftingRecipe>();
			toggle.onChange.Add(new EventDelegate(recipe, "OnSelected"));
			recipe.CompletionGaugeGO = Ui.Go("Completion", go.transform);
			recipe.CompletionGauge = Ui.Add<UIProgressBar>("CompletionGauge", recipe.CompletionGaugeGO.transform);
			recipe.DoneLbl = Ui.Label(go.transform, "DoneLbl", "Crafting_Done");
			recipe.ToBeResearchedLbl = Ui.Label(go.transform, "ToBeResearchedLbl", "Crafting_ToBeResearched");
			Ui.Fill(recipe);
		});
		popup.ScrollView = Ui.Add<UIScrollView>("ScrollView", popup.transform);
		popup.Grid = Ui.Add<UIGrid>("Grid", popup.ScrollView.transform);
		// Recipes stack in one column, 60 apart.
		popup.Grid.arrangement = UIGrid.Arrangement.Vertical;
		popup.Grid.cellHeight = 60f;

		// The assignment stores the GameObject on the popup and also yields it. Its transform is
		// then passed to the selected-recipe widgets below.
		Transform selected = (popup.SelectedRecipeGO = Ui.Go("SelectedRecipe", popup.transform)).transform;
		popup.SelectedRecipeNameLbl = Ui.Label(selected, "SelectedRecipeNameLbl");
		popup.SelectedRecipeSprt = Ui.Add<UISprite>("SelectedRecipeSprt", selected);
		popup.SelectedRecipeGaugeGO = Ui.Go("SelectedRecipeCompletion", selected);
		popup.SelectedRecipeGauge = Ui.Add<UIProgressBar>("SelectedRecipeGauge", popup.SelectedRecipeGaugeGO.transform);
		// One container per number of materials, with as many slots
		popup.SelectedRecipeSlotsContainersGO = new GameObject[__MAX_RECIPE_MATERIALS];
		for (int i = 0; i < __MAX_RECIPE_MATERIALS; i++)
		{
			popup.SelectedRecipeSlotsContainersGO[i] = Ui.Go("Materials" + (i + 1), selected);
			// j <= i gives container i exactly i + 1 slots. Materials1 holds MaterialSlot0, and
			// Materials3 holds MaterialSlot0 to MaterialSlot2.
			for (int j = 0; j <= i; j++)
				Ui.Fill(Ui.Add<MaterialSlot>("MaterialSlot" + j, popup.SelectedRecipeSlotsContainersGO[i].transform));
		}
		popup.OkButton = Ui.Button(popup.transform, "OkBtn", "Popup_Ok", popup, "OnClickButtonOk");
		// OK runs OnClickButtonOk first, then hides the popup.
		popup.OkButton.onClick.Add(new EventDelegate(popup, "Hide"));
		Ui.Button(popup.transform, "CloseBtn", "Popup_Cancel", popup, "Hide");
		return popup;
	}

	static CharacterSheetPopup CharacterSheet(Transform ui)
	{
		CharacterSheetPopup popup = Popup<CharacterSheetPopup>(ui);
		Transform tr = popup.transform;
		popup.NameLbl = Stereo(tr, "NameLbl");
		popup.ApDisplay = Ap(tr);
		popup.XpGauge = Ui.Add<UIProgressBar>("XpGauge", tr);
		popup.XpGaugeSprt = Ui.Add<UISprite>("XpGaugeSprt", popup.XpGauge.transform);
		Transform level = Ui.Go("Level", tr).transform;
		popup.LvlLbl = Ui.Label(level, "LvlLbl");
		popup.SkillPointsNotif = Notif(level, "SkillPointsNotif");

		popup.PagesContainerTR = Ui.Go("Pages", tr).transform;
		// Starts disabled and lasts 0.25 s, moving the container that holds both pages.
		popup.PagesTweener = popup.PagesContainerTR.gameObject.AddComponent<TweenPosition>();
		popup.PagesTweener.enabled = false;
		popup.PagesTweener.duration = __POPUP_TWEEN_DURATION;
		popup.DefaultPage = Ui.Go("DefaultPage", popup.PagesContainerTR);
		popup.SkillsPage = Ui.Go("SkillsPage", popup.PagesContainerTR);
		// The skills page sits 1280 to the right of the default page, which stays at x 0.
		popup.SkillsPage.transform.localPosition = new Vector3(1280f, 0f, 0f);
		// Each tab calls GoToPage with its own page when clicked.
		popup.DefaultTab = Tab(tr, "DefaultTab", popup, popup.DefaultPage);
		popup.SkillsPageTab = Tab(tr, "SkillsTab", popup, popup.SkillsPage);

		Transform defaultPage = popup.DefaultPage.transform;
		popup.Gauges = __STATES.Select(state => StateGauge(defaultPage, state + "Gauge", state)).ToArray();
		Transform opinions = Ui.Go("Opinions", defaultPage).transform;
		// One opinion display per character. Each one is clickable and calls its own OnClicked.
		popup._opinionDisplays = GameAssets.__CHARACTERS.Select(id =>
		{
			CharOpinionDisplay opinion = Ui.Add<CharOpinionDisplay>("Opinion_" + id, opinions);
			opinion.gameObject.AddComponent<BoxCollider>();
			opinion.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(opinion, "OnClicked"));
			return Ui.Fill(opinion);
		}).ToArray();
		Transform traits = Ui.Go("Traits", defaultPage).transform;
		Ui.Set(popup, "_traitsDisplays", Enumerable.Range(0, __NB_TRAITS).Select(i => Ui.Fill(Ui.Add<CharacterTraitDisplay>("Trait" + i, traits))).ToArray());
		// Iterating a Transform visits only its direct children, which here are the five trait
		// displays just made.
		foreach (Transform trait in traits)
			trait.gameObject.AddComponent<BoxCollider>(); // for their tooltips
		// One gauge per skill id in GameAssets.__Skills. Each gauge has its own point button
		// calling that gauge's OnSkillPointDistributionBtnClicked.
		foreach (string skill in GameAssets.__Skills)
		{
			CharacterSkillGauge gauge = Ui.Add<CharacterSkillGauge>("Skill_" + skill, popup.SkillsPage.transform);
			gauge.gameObject.AddComponent<BoxCollider>();
			gauge.Skill = GameAssets.Skill(skill);
			gauge.ColorsForValues = GameAssets.SkillColors;
			gauge.DistributeSkillPointBtn = Ui.Button(gauge.transform, "DistributeSkillPointBtn", null, gauge, "OnSkillPointDistributionBtnClicked");
			Ui.Fill(gauge);
		}

		Ui.Button(tr, "PreviousCharBtn", null, popup, "OnPreviousCharacterButtonClicked");
		Ui.Button(tr, "NextCharBtn", null, popup, "OnNextCharacterButtonClicked");
		Ui.Button(tr, "AutoScrollBtn", null, popup, "OnClickAutoScrollBtn");
		Ui.Button(tr, "OverviewBtn", null, popup, "OnClickOverviewBtn");
		Ui.Button(tr, "CloseBtn", "Popup_Ok", popup, "Hide");
		return Ui.Fill(popup);
	}

	/// <summary>
	/// Makes a tab button that goes to page when clicked. Toggle group 3 keeps one character-sheet
	/// tab on at a time.
	/// </summary>
	static UIToggle Tab(Transform parent, string name, CharacterSheetPopup popup, GameObject page)
	{
		UIButton button = Ui.Button(parent, name, null, null, null);
		UIToggle toggle = button.gameObject.AddComponent<UIToggle>();
		toggle.group = 3;
		// The lambda captures this call's popup and page, so each tab goes to its own page.
		button.onClick.Add(new EventDelegate(() => popup.GoToPage(page)));
		return toggle;
	}

	static OverviewPopup Overview(Transform ui)
	{
		OverviewPopup popup = Popup<OverviewPopup>(ui);
		Ui.Label(popup.transform, "TitleLbl", "Overview_Title");
		// These tabs call the popup's own page handlers, unlike the character sheet, whose tabs
		// are built with Tab.
		Ui.Button(popup.transform, "DefaultTab", "Overview_Default", popup, "OnDefaultPageTabClicked");
		Ui.Button(popup.transform, "SkillsTab", "Overview_Skills", popup, "OnSkillsPageTabClicked");
		popup.DefaultPage = Ui.Go("DefaultPage", popup.transform);
		popup.SkillsPage = Ui.Go("SkillsPage", popup.transform);
		// One row per character. Each row has a skill display per skill id, named "Skill_" plus
		// the id, along with its level-up notification and two buttons.
		Ui.Set(popup, "_charsOverviews", GameAssets.__CHARACTERS.Select(id =>
		{
			CharSkillsOverview row = Ui.Add<CharSkillsOverview>("Overview_" + id, popup.SkillsPage.transform);
			Ui.Set(row, "_lvlUpNotifGO", Ui.Go("LvlUpNotif", row.transform));
			Ui.Set(row, "_charSheetBtn", Ui.Button(row.transform, "CharSheetBtn", null, row, "OnClickCharSheetBtn"));
			Ui.Set(row, "_scrollToBtn", Ui.Button(row.transform, "ScrollToBtn", null, row, "OnClickAutoScrollBtn"));
			foreach (string skill in GameAssets.__Skills)
				SkillDisplay(row.transform, "Skill_" + skill, GameAssets.Skill(skill));
			return Ui.Fill(row);
		}).ToArray());
		Ui.Button(popup.transform, "CloseBtn", "Popup_Ok", popup, "Hide");
		return popup;
	}

	static ActionResultPopup ActionResult(Transform ui)
	{
		ActionResultPopup popup = Popup<ActionResultPopup>(ui);
		popup.NightTitle = "NightLog_Title";
		popup.TitleLbl = Ui.Label(popup.transform, "TitleLbl");
		// Shown or not by content type: not direct children, which the popup activates all on display
		Transform content = Ui.Go("Content", popup.transform).transform;
		// The standard, night and use-item contents are separate containers under Content, each
		// with its own scroll view and label.
		popup.StandardContentContainerGO = Ui.Go("StandardContent", content);
		popup.DescScrollView = Ui.Add<UIScrollView>("DescScrollView", popup.StandardContentContainerGO.transform);
		popup.DescLbl = Ui.Label(popup.DescScrollView.transform, "DescLbl");
		popup.LogScrollView = Ui.Add<UIScrollView>("LogScrollView", popup.StandardContentContainerGO.transform);
		popup.LogLbl = Ui.Label(popup.LogScrollView.transform, "LogLbl");
		popup.NightContentContainerGO = Ui.Go("NightContent", content);
		popup.NightLogScrollView = Ui.Add<UIScrollView>("NightLogScrollView", popup.NightContentContainerGO.transform);
		popup.NightLogLbl = Ui.Label(popup.NightLogScrollView.transform, "NightLogLbl");
		popup.UseItemContentContainerGO = Ui.Go("UseItemContent", content);
		Transform useItem = popup.UseItemContentContainerGO.transform;
		Ui.Set(popup, "_useItemPortraitSprt", Ui.Add<UISprite>("UseItemPortraitSprt", useItem));
		Ui.Set(popup, "_useItemItemSprt", Ui.Add<UISprite>("UseItemItemSprt", useItem));
		UIScrollView useItemLog = Ui.Add<UIScrollView>("UseItemLogScrollView", useItem);
		Ui.Set(popup, "_useItemLogScrollView", useItemLog);
		Ui.Set(popup, "_useItemLogLbl", Ui.Label(useItemLog.transform, "UseItemLogLbl"));
		// The portrait, entity and generic images each get their own container. The entity image
		// uses UI2DSprite, while the other two use UISprite.
		popup.PortraitContainerGO = Ui.Go("PortraitContainer", content);
		popup.PortraitSprt = Ui.Add<UISprite>("PortraitSprt", popup.PortraitContainerGO.transform);
		popup.EntityContainerGO = Ui.Go("EntityContainer", content);
		popup.EntitySprt = Ui.Add<UI2DSprite>("EntitySprt", popup.EntityContainerGO.transform);
		popup.GenericContainerGO = Ui.Go("GenericContainer", content);
		popup.GenericSprt = Ui.Add<UISprite>("GenericSprt", popup.GenericContainerGO.transform);
		Ui.Set(popup, "_useItemAdditionalOverlayGO", Ui.Add<UIWidget>("UseItemAdditionalOverlay", content).gameObject);
		Ui.Button(popup.transform, "OkBtn", "Popup_Ok", popup, "Hide");
		return popup;
	}

	static DialogPopup Dialog(Transform ui)
	{
		DialogPopup popup = Popup<DialogPopup>(ui);
		popup.FacesContainer = Ui.Go("FacesContainer", popup.transform).transform;
		UILabel text = Ui.Label(popup.transform, "TextLbl");
		// The typewriter runs on the dialog label, and when it finishes it calls
		// OnFinishTypewriter on the popup.
		TypewriterEffect typewriter = text.gameObject.AddComponent<TypewriterEffect>();
		typewriter.onFinished.Add(new EventDelegate(popup, "OnFinishTypewriter"));
		Ui.Set(popup, "_textLbl", text);
		Ui.Set(popup, "_textLblTypewriter", typewriter);
		Ui.Set(popup, "_clickToContinueLbl", Ui.Label(popup.transform, "ClickToContinueLbl", "ClickToContinue"));
		return Ui.Fill(popup);
	}

	/// <summary>
	/// Makes one clickable slot for a food id. Only "RottenFood" also gets the sickness sign with
	/// its tooltip.
	/// </summary>
	static FoodSlot FoodSlot(Transform parent, string itemId)
	{
		GameObject go = Ui.Go("FoodSlot_" + itemId, parent);
		go.AddComponent<BoxCollider>();
		FoodSlot slot = go.AddComponent<FoodSlot>();
		Ui.Set(slot, "_btn", go.AddComponent<UIButton>());
		Ui.Set(slot, "_assignedItemId", itemId);
		// This is an exact, case-sensitive string match, so any other id gets no sickness sign.
		if (itemId == "RottenFood")
		{
			// The sign that this food makes sick, with its tooltip
			SicknessFoodFeedback sickness = Ui.Add<SicknessFoodFeedback>("SicknessFoodFeedback", go.transform);
			sickness.gameObject.AddComponent<BoxCollider>();
			Ui.Set(sickness, "_tooltipLocId", "Item_Effects_RottenFood");
		}
		return Ui.Fill(slot);
	}

	/// <summary>
	/// Five options, each with a left and a right button whose handler name is built from the
	/// option. "MusicVolume" gives OnMusicVolumeLeftBtnClicked and OnMusicVolumeRightBtnClicked, so
	/// each handler must exist on OptionsPopup under that name.
	/// </summary>
	static OptionsPopup Options(Logic logic, Transform ui)
	{
		OptionsPopup popup = Sliding<OptionsPopup>(ui);
		Ui.Label(popup.transform, "TitleLbl", "Menu_Options_caps");
		foreach (string option in new[] { "MusicVolume", "SfxVolume", "DisplayMode", "Resolution", "Language" })
		{
			UIButton left = Ui.Button(popup.transform, option + "LeftBtn", null, popup, "On" + option + "LeftBtnClicked");
			UIButton right = Ui.Button(popup.transform, option + "RightBtn", null, popup, "On" + option + "RightBtnClicked");
			// Only the resolution buttons are also handed to the popup by name.
			if (option == "Resolution")
			{
				Ui.Set(popup, "_resolutionsLeftBtn", left);
				Ui.Set(popup, "_resolutionsRightBtn", right);
			}
		}
		// The main-menu button calls Logic, while the close button hides the popup.
		Ui.Button(popup.transform, "MainMenuBtn", "MainMenu", logic, "OnMainMenuBtnClicked");
		Ui.Button(popup.transform, "CloseBtn", "Menu_Back", popup, "Hide");
		return Ui.Fill(popup);
	}
	#endregion

	#region Widgets
	/// <summary>A popup scaling from nothing to its size, named after its class.</summary>
	static T Popup<T>(Transform ui) where T : ScalingPopup
	{
		// The GameObject is named after T, for example "GameOverPopup".
		GameObject go = Ui.Go(typeof(T).Name, ui);
		TweenScale tween = go.AddComponent<TweenScale>();
		// Disabled so it does not run when created. When played, it scales from zero to full size
		// in 0.25 s.
		tween.enabled = false;
		tween.from = Vector3.zero;
		tween.to = Vector3.one;
		tween.duration = __POPUP_TWEEN_DURATION;
		return go.AddComponent<T>();
	}

	/// <summary>A popup sliding in from below the screen, named after its class.</summary>
	static T Sliding<T>(Transform ui) where T : TranslatingPopup
	{
		GameObject go = Ui.Go(typeof(T).Name, ui);
		TweenPosition tween = go.AddComponent<TweenPosition>();
		// Disabled, with no from or to set here, and a duration of 0.25 s.
		tween.enabled = false;
		tween.duration = __POPUP_TWEEN_DURATION;
		T popup = go.AddComponent<T>();
		// The popup slides in from below, and Bg is a new sprite made for it.
		popup.VerticalOrigin = TranslatingPopup.E_VerticalOrigin.Down;
		popup.Bg = Ui.Add<UISprite>("Bg", go.transform);
		return popup;
	}

	static TweenAlpha Fade(Transform parent, string name, float from, float to)
	{
		GameObject go = Ui.Add<UIWidget>(name, parent).gameObject;
		TweenAlpha tween = go.AddComponent<TweenAlpha>();
		// Disabled until played. from and to are alpha values, so 1 to 0 fades a widget out and 0
		// to 1 fades it in.
		tween.enabled = false;
		tween.from = from;
		tween.to = to;
		return tween;
	}

	static StereoscopicLabel Stereo(Transform parent, string name)
	{
		return Ui.Fill(Ui.Add<StereoscopicLabel>(name, parent));
	}

	static Notification Notif(Transform parent, string name)
	{
		return Ui.Fill(Ui.Add<Notification>(name, parent));
	}

	static ApDisplay Ap(Transform parent)
	{
		ApDisplay ap = Ui.Add<ApDisplay>("ApDisplay", parent);
		// Reads _apTable, which GameUi fills first. Called before any GameUi run, it would pass
		// null, since the static starts null.
		Ui.Set(ap, "_dataAPsForAgilitySkillValue", _apTable);
		return Ui.Fill(ap);
	}

	/// <summary>A state gauge, on a new child (or on the parent itself when name is null).</summary>
	internal static CharacterStateGauge StateGauge(Transform parent, string name, string stateId)
	{
		// With name null, the gauge goes on parent's own object, and that object also receives the
		// BoxCollider below.
		CharacterStateGauge gauge = name == null ? parent.gameObject.AddComponent<CharacterStateGauge>() : Ui.Add<CharacterStateGauge>(name, parent);
		gauge.gameObject.AddComponent<BoxCollider>(); // for its tooltip
		// stateId may be null, as ActorsChoice passes it.
		gauge.StateId = stateId;
		UIProgressBar bar = Ui.Add<UIProgressBar>("Gauge", gauge.transform);
		bar.foregroundWidget = Ui.Add<UISprite>("Foreground", bar.transform);
		Ui.Set(gauge, "Gauge", bar);
		GameObject arrow = Ui.Go("Arrow", gauge.transform);
		Ui.Set(gauge, "_arrowContainerGo", arrow);
		Ui.Set(gauge, "_arrowSprt", Ui.Add<UISprite>("ArrowSprt", arrow.transform));
		Ui.Set(gauge, "_colorsForValues", GameAssets.StateColors);
		return Ui.Fill(gauge);
	}

	/// <summary>
	/// Like StateGauge but always on a new named object. skill may be null, as UseItem passes it.
	/// </summary>
	internal static CharacterSkillDisplay SkillDisplay(Transform parent, string name, DataSkill skill)
	{
		CharacterSkillDisplay display = Ui.Add<CharacterSkillDisplay>(name, parent);
		display.gameObject.AddComponent<BoxCollider>(); // for its tooltip
		display.Skill = skill;
		display.ColorsForValues = GameAssets.SkillColors;
		display.SkillNameLbl = Ui.Label(display.transform, "SkillNameLbl");
		display.SkillModifiedValueLbl = Ui.Label(display.transform, "SkillModifiedValueLbl");
		return display;
	}
	#endregion
}
