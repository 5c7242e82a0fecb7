/*
 * Builds each scene of the game in code and registers it under its name. Register adds the layer
 * names the scenes need and hands every builder to Engine, wrapped so that each root object of the
 * finished scene is passed to Ui.QuietLogs. The builders share small helpers: UiRoot makes the
 * NGUI root whose UICamera delivers presses and hovers, Panel makes the animated menu panels, and
 * Tooltip makes the scene's tooltip. MainMenu wires its buttons to MenuLogic methods by name.
 * Intro and Outro share Movie and differ only in the scene that follows it.
 */
using System.Linq;
using UnityEngine;

/// <summary>The scenes the game loads by name, with what their Unity scene files would hold.</summary>
public static partial class Scenes
{
	/// <summary>
	/// Length of the panels' Show and Hide clips, and so the time at which their end-of-animation
	/// events fire.
	/// </summary>
	public const float __PANEL_CLIP_DURATION = 0.3f;
	public const float __INTRO_MOVIE_DURATION = 3f;
	/// <summary>
	/// The credits move 1440 units in this time, from -720 to 720, which is 240 units a second.
	/// </summary>
	public const float __CREDITS_SCROLL_DURATION = 6f;

	public static void Register()
	{
		// The Contains check keeps each name in the list once, even when Register is called more
		// than once.
		foreach (string layer in new[] { "Entity", "SelectedEntity", "Mask", "MaskBlocker", "MaskFull", "CampSlots", "CampBG" })
			if (!LayerMask.__layerNames.Contains(layer)) LayerMask.__layerNames.Add(layer);
		Register("MainMenu", MainMenu);
		Register("LoadingScreen", LoadingScreen);
		Register("Intro", () => Movie("Game"));
		Register("Outro", () => Movie("Credits"));
		Register("Credits", Credits);
		Register("Game", Game);
	}

	static void Register(string scene, System.Action build)
	{
		Engine.RegisterScene(scene, () =>
		{
			build();
			// ToArray takes the roots once the whole scene is built, so the loop walks a fixed
			// list whatever the live set does meanwhile; child objects are reached only through
			// their root.
			foreach (GameObject go in Engine.LiveGameObjects().Where(g => g.transform.parent == null).ToArray())
				Ui.QuietLogs(go);
		});
	}

	static Transform UiRoot()
	{
		GameObject root = Ui.Go("UI Root");
		root.AddComponent<UIRoot>();
		// NGUI routes presses, hovers and clicks through the UICamera on this camera, so any scene
		// with an interface builds its widgets under this root.
		Ui.Add<Camera>("Camera", root.transform).gameObject.AddComponent<UICamera>();
		return root.transform;
	}

	/// <summary>The scene's one tooltip (NGUI's UITooltip), whose label shows the text of what the pointer rests on.</summary>
	static void Tooltip(Transform ui)
	{
		UITooltip tooltip = Ui.Add<UITooltip>("Tooltip", ui);
		tooltip.text = Ui.Label(tooltip.transform, "TooltipLbl");
	}

	static T Panel<T>(Transform parent, string name) where T : MenuPanelAnimatorEvents
	{
		GameObject go = Ui.Go(name, parent);
		Animator animator = go.AddComponent<Animator>();
		// Each clip fires its event at its end, 0.3 s in, naming the handler methods of the panel
		// component added just after.
		animator.AddClipEvent("Show", __PANEL_CLIP_DURATION, "OnShowAnimationFinished");
		animator.AddClipEvent("Hide", __PANEL_CLIP_DURATION, "OnHideAnimationFinished");
		return go.AddComponent<T>();
	}

	static void MainMenu()
	{
		MenuLogic logic = Ui.Add<MenuLogic>("MenuLogic");
		Ui.Add<MenuSaveManager>("MenuSaveManager");
		Ui.Add<UnityAnalyticsIntegration>("UnityAnalyticsIntegration");
		Ui.Add<SteamChecker>("SteamChecker");
		Camera bgCam = Ui.Add<Camera>("BgCam");
		// Tagged MainCamera so that it is the scene's main camera; its animator goes to MenuLogic.
		bgCam.tag = "MainCamera";
		logic.BgCamAnimator = bgCam.gameObject.AddComponent<Animator>();
		Transform ui = UiRoot();

		logic.MainMenuScreenPanelAnimatorEvents = Panel<MainMenuScreenPanelAnimatorEvents>(ui, "MainMenuPanel");
		Transform main = logic.MainMenuScreenPanelAnimatorEvents.transform;
		Ui.Label(main, "VersionLbl").text = Constants.__GAME_VERSION;
		Ui.Button(main, "NewGameBtn", "Menu_NewGame", logic, "OnNewGameButtonClicked");
		Ui.Button(main, "ContinueBtn", "Menu_Continue", logic, "OnLoadGameButtonClicked");
		Ui.Button(main, "OptionsBtn", "Menu_Options", logic, "OnOptionsButtonClicked");
		Ui.Button(main, "CreditsBtn", "Menu_Credits", logic, "OnCreditsButtonClicked");
		Ui.Button(main, "QuitBtn", "Menu_Quit", logic, "OnQuitButtonClicked");

		// One slot prefab is shared by the slots panel and the saves panel, made clickable by its
		// box collider and button.
		GameObject slotPrefab = Ui.Prefab("Slot", go =>
		{
			go.AddComponent<BoxCollider>();
			go.AddComponent<UIButton>();
			Ui.Label(go.transform, "Label");
		});
		logic.SlotsScreenPanelAnimatorEvents = Panel<SlotsScreenPanelAnimatorEvents>(ui, "SlotsPanel");
		Ui.Fill(logic.SlotsScreenPanelAnimatorEvents);
		Ui.Set(logic.SlotsScreenPanelAnimatorEvents, "_slotRefGO", slotPrefab);
		Ui.Button(logic.SlotsScreenPanelAnimatorEvents.transform, "BackBtn", "Menu_Back", logic, "OnBackFromSlotsScreenButtonClicked");
		logic.SlotsScreenSavesPanelAnimatorEvents = Ui.Fill(Panel<SlotsScreenSavesPanelAnimatorEvents>(ui, "SavesPanel"));
		Ui.Set(logic.SlotsScreenSavesPanelAnimatorEvents, "_saveRefGO", slotPrefab);

		logic.ConfirmationPanelAnimatorEvents = Ui.Fill(Panel<ConfirmationPanelAnimatorEvents>(ui, "ConfirmationPanel"));
		Ui.Button(logic.ConfirmationPanelAnimatorEvents.transform, "OkBtn", "Menu_OK", logic, "OnOkFromConfirmationScreenButtonClicked");
		Ui.Button(logic.ConfirmationPanelAnimatorEvents.transform, "BackBtn", "Menu_Back", logic, "OnBackFromConfirmationScreenButtonClicked");

		logic.OptionsPanelAnimatorEvents = Panel<OptionsPanelAnimatorEvents>(ui, "OptionsPanel");
		Ui.Label(logic.OptionsPanelAnimatorEvents.transform, "TitleLbl", "Menu_Options_caps");
		// Skipping the tutorials: a toggle saved in the PlayerPrefs, with its tooltip on hover
		GameObject skipTuto = Ui.Go("SkipTutoToggle", logic.OptionsPanelAnimatorEvents.transform);
		skipTuto.AddComponent<BoxCollider>();
		Ui.Label(skipTuto.transform, "Label", "Option_SkipTuto");
		skipTuto.AddComponent<UIToggle>();
		skipTuto.AddComponent<UISavedOption>().keyName = Constants.__PLAYER_PREF_TUTO_SKIP;
		OptionEntry skipTutoEntry = skipTuto.AddComponent<OptionEntry>();
		skipTutoEntry.Id = "SkipTuto";
		UIEventTrigger skipTutoHover = skipTuto.AddComponent<UIEventTrigger>();
		// NGUI calls these OptionEntry methods by name when the pointer enters and leaves the
		// toggle.
		skipTutoHover.onHoverOver.Add(new EventDelegate(skipTutoEntry, "ShowTooltip"));
		skipTutoHover.onHoverOut.Add(new EventDelegate(skipTutoEntry, "HideTooltip"));
		// The tooltip that these hovers show and hide is built once for the whole menu.
		Tooltip(ui);
		Ui.Button(logic.OptionsPanelAnimatorEvents.transform, "BackBtn", "Menu_Back", logic, "OnBackFromOptionsScreenButtonClicked");
	}

	static void LoadingScreen()
	{
		LoadingScreenLogic logic = Ui.Add<LoadingScreenLogic>("LoadingScreenLogic");
		Ui.Set(logic, "_loadingLbl", Ui.Label(UiRoot(), "LoadingLbl", "Loading"));
	}

	// Intro and Outro: a movie on a renderer with its sound, then the next scene.
	static void Movie(string nextLevel)
	{
		IntroLogic logic = Ui.Add<IntroLogic>("IntroLogic");
		Renderer screen = Ui.Add<MeshRenderer>("MovieScreen");
		// Intro and Outro play a movie of the same 3 s length; the scene to load after it goes in
		// _nextLevelId.
		screen.material.mainTexture = new MovieTexture(__INTRO_MOVIE_DURATION);
		screen.gameObject.AddComponent<AudioSource>();
		Ui.Set(logic, "_movieTextureHolder", screen);
		Ui.Set(logic, "_nextLevelId", nextLevel);
		Ui.Add<Camera>("Camera").tag = "MainCamera";
		Ui.Label(UiRoot(), "EscapeToSkipLbl", "EscapeToSkip");
	}

	// The credits scroll up, then Finish returns to the main menu.
	static void Credits()
	{
		CreditsLogic logic = Ui.Add<CreditsLogic>("CreditsLogic");
		Transform ui = UiRoot();
		Ui.Set(logic, "_escapeToSkipLbl", Ui.Label(ui, "EscapeToSkipLbl", "EscapeToSkip"));
		GameObject scroll = Ui.Go("CreditsScroll", ui);
		Ui.Label(scroll.transform, "CreditsLbl", "Credits_Text");
		GameObject thanks = Ui.Label(scroll.transform, "ThanksLbl", "Credits_Thanks").gameObject;
		// The thanks label is the only object listed in _toDisableIfNotFinished.
		Ui.Set(logic, "_toDisableIfNotFinished", new[] { thanks });
		TweenPosition tween = scroll.AddComponent<TweenPosition>();
		tween.from = new Vector3(0f, -720f, 0f);
		tween.to = new Vector3(0f, 720f, 0f);
		tween.duration = __CREDITS_SCROLL_DURATION;
		tween.onFinished.Add(new EventDelegate(logic, "Finish"));
	}
}
