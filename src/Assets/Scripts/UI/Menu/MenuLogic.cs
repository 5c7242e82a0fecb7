using UnityEngine;
using System;

public class MenuLogic : TPSingleton<MenuLogic> 
{
	[System.Serializable]
	public class MenuLogicDebug
	{
	}
	
	
	public Animator BgCamAnimator;
	
	public MainMenuScreenPanelAnimatorEvents MainMenuScreenPanelAnimatorEvents;
	
	public SlotsScreenPanelAnimatorEvents SlotsScreenPanelAnimatorEvents;
	public SlotsScreenSavesPanelAnimatorEvents SlotsScreenSavesPanelAnimatorEvents;
	
	public ConfirmationPanelAnimatorEvents ConfirmationPanelAnimatorEvents;
	
	public OptionsPanelAnimatorEvents OptionsPanelAnimatorEvents;
	
	public enum E_MenuState { Main, NewGame, Continue, Credits, Options, ConfirmNewGame, ConfirmLoadCheckpoint } public E_MenuState MenuState;
	
	public MenuLogicDebug CustomDebug;
	
	
	public int SelectedProfile { get; set; }
	public int CheckpointIndex { get; set; }
	

	#region INIT - UPDATE - ...
	
	
	protected override void Awake()
	{
		base.Awake();
		
		SelectedProfile = -1;
		
		PlayerPrefs.SetInt("ComingFromMenu", 1);
	}
	
	protected override void Start()
	{
		base.Start();
		
		CameraFade.StartAlphaFade(Color.black, true, 0.5f, 0f, OnScreenFadeInFinish, false);
	}
	
	protected override void Update()
	{
		base.Update();
		
		
		if(Input.GetKeyDown(KeyCode.Pause))
		{
			TPDebug.ToggleAllInputs();
		}
		
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(MenuState == E_MenuState.ConfirmLoadCheckpoint || MenuState == E_MenuState.ConfirmNewGame)
			{
				if(ConfirmationPanelAnimatorEvents._IsVisible)
				{
					OnBackFromConfirmationScreenButtonClicked();
				}
			}
			else if(MenuState == E_MenuState.Continue || MenuState == E_MenuState.NewGame)
			{
				if(SlotsScreenPanelAnimatorEvents._IsVisible)
				{
					OnBackFromSlotsScreenButtonClicked();
				}
			}
			else if(MenuState == E_MenuState.Options)
			{
				if(OptionsPanelAnimatorEvents._IsVisible)
				{
					OnBackFromOptionsScreenButtonClicked();
				}
			}
			else if(MenuState == E_MenuState.Main)
			{
				if(MainMenuScreenPanelAnimatorEvents._IsVisible)
				{
					OnQuitButtonClicked();
				}
			}
		}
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
	
	
	
	public void BlurBG()
	{
		BgCamAnimator.ResetTrigger("UnBlur");
		BgCamAnimator.SetTrigger("Blur");
	}
	
	public void UnBlurBG()
	{
		BgCamAnimator.ResetTrigger("Blur");
		BgCamAnimator.SetTrigger("UnBlur");
	}
	
	public void StartGame(int checkpoint = -2)
	{
		TPSingleton<MenuSaveManager>.Get().SetProfileId(SelectedProfile);
		
		if(TPSingleton<UnityAnalyticsIntegration>.Get(true) != null)
		{
			if(checkpoint == -2)
			{
				TPSingleton<UnityAnalyticsIntegration>.Get().SendNewGameEvent();
			}
			else if(checkpoint != -1 && !TPSingleton<MenuSaveManager>.Get().IsLatestSave(checkpoint))
			{
				TPSingleton<UnityAnalyticsIntegration>.Get().SendCheckpointLoadedEvent();
			}
		}
		
		TPSingleton<MenuSaveManager>.Get().DeleteCheckpointsSuperiorTo(checkpoint);
		
		PlayerPrefs.SetInt("LoadProfileIndex", SelectedProfile);
		PlayerPrefs.SetInt("LoadCheckpointIndex", checkpoint);
		PlayerPrefs.SetString("SceneToLoad", checkpoint == -2 ? "Intro" : "Game");
		
		CameraFade.StartAlphaFade(Color.black, false, 1, 0,
		                          OnFadeOutToChangeSceneFinished, true);
	}
	
	public void HideMainMenu()
	{
		MainMenuScreenPanelAnimatorEvents.Hide();
	}
	
	public void ShowMainMenu()
	{
		MainMenuScreenPanelAnimatorEvents.Show();
	}
	
	public void HideSlotsMenu()
	{
		SlotsScreenPanelAnimatorEvents.Hide();
	}
	
	public void ShowSlotsMenu()
	{
		if(MenuState == E_MenuState.Continue)
		{
			SelectedProfile = PlayerPrefs.GetInt("LoadProfileIndex", 0);
		
			if(!TPSingleton<MenuSaveManager>.Get().ProfileExist(SelectedProfile))
			{
				SelectedProfile = -1;
			}
		}
		else
		{
			SelectedProfile = -1;
		}
		
		SlotsScreenPanelAnimatorEvents.Show();
	}
	
	
	public void HideSlotsMenuSavesPanel()
	{
		SlotsScreenSavesPanelAnimatorEvents.Hide();
	}
	
	public void ShowSlotsMenuSavesPanel()
	{
		SlotsScreenSavesPanelAnimatorEvents.Show();
	}
	
	
	public void HideOptionsMenuPanel()
	{
		OptionsPanelAnimatorEvents.Hide();
	}
	
	public void ShowOptionsMenuPanel()
	{
		OptionsPanelAnimatorEvents.Show();
	}
	
	
	public void HideConfirmationPanel()
	{
		if(MenuState == E_MenuState.ConfirmLoadCheckpoint)
		{
			MenuState = E_MenuState.Continue;
		}
		else if(MenuState == E_MenuState.ConfirmNewGame)
		{
			MenuState = E_MenuState.NewGame;
		}
		
		ConfirmationPanelAnimatorEvents.Hide();
	}
	
	public void ShowConfirmationPanel(E_MenuState state, int checkpoint)
	{
		CheckpointIndex = checkpoint;
		ConfirmationPanelAnimatorEvents.SetContent(state);
		ConfirmationPanelAnimatorEvents.Show();
		
		MenuState = state;
	}
	
	
	public void OnScreenFadeInFinish()
	{
		ShowMainMenu();
	}
	
	
	public void OnNewGameButtonClicked()
	{
		MenuState = E_MenuState.NewGame;
		
		HideMainMenu();
	}
	
	
	public void OnLoadGameButtonClicked()
	{
		MenuState = E_MenuState.Continue;
		
		HideMainMenu();
	}
	
	
	public void OnOptionsButtonClicked()
	{
		MenuState = E_MenuState.Options;

		HideMainMenu();
	}
	
	
	public void OnCreditsButtonClicked()
	{
		PlayerPrefs.SetString("SceneToLoad", "Credits");
		
		CameraFade.StartAlphaFade(Color.black, false, 1, 0,
		                          OnFadeOutToChangeSceneFinished, true);
	}
	
	
	public void OnQuitButtonClicked()
	{
		#if UNITY_EDITOR
		#else
        Application.Quit();
        #endif
	}
	
	
	public void OnBackFromSlotsScreenButtonClicked()
	{
		MenuState = E_MenuState.Main;
		
		HideSlotsMenu();
		HideSlotsMenuSavesPanel();
	}
	
	
	public void OnBackFromConfirmationScreenButtonClicked()
	{
		HideConfirmationPanel();
	}
	
	public void OnOkFromConfirmationScreenButtonClicked()
	{
		StartGame(CheckpointIndex);
	}
	
	
	public void OnBackFromOptionsScreenButtonClicked()
	{
		MenuState = E_MenuState.Main;
		
		HideOptionsMenuPanel();
	}
	
	public void OnFadeOutToChangeSceneFinished()
	{
		Application.LoadLevel("LoadingScreen");
	}
	
	protected override void DebugInputs()
	{
		base.DebugInputs();
		
		
		if(Input.GetKeyDown(KeyCode.L))
		{
            if(Localization.language == "English") 
                Localization.language = "Français"; 
            else
                Localization.language = "English";
		}
	}
}
