/*
 * Runs one game scene's session as a singleton component: it holds inspector references to rooms,
 * HUD buttons and popups, loads the game in a staged coroutine launched from Start, and then
 * handles keyboard shortcuts each frame. Loading instantiates characters and applies any saved
 * data to them, loads level data, distributes entities only for a new game, and opens the start
 * room. It then initialises game flags, the day manager and the quest manager in that order, each
 * a frame apart, before setting the init flag. A new game fades in and plays the opening dialogue
 * before setting the started flag, while a loaded game sets it at once. Leaving the scene goes
 * through a black screen fade whose callback loads the loading-screen scene after PlayerPrefs keys
 * are set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Other code reaches the one instance through TPSingleton&lt;Logic&gt;.Get(), as this class's own
/// callbacks do.
/// </summary>
public class Logic : TPSingleton<Logic>
{
	//// INSPECTOR PROPS //////////////////////////////////////////////////////////////
	//////////////////////////////////////////////////////////////
	////////////////////////////////////////////////

	//public props

	public Room StartRoom = null;
	/// <summary>
	/// FirstDialogue looks this up for new games and plays it only when the lookup returns a
	/// non-null dialogue.
	/// </summary>
	public DialoguerDialogues StartDialogue = DialoguerDialogues.None;

	/// <summary>
	/// Passed to LevelData.LoadLevelData during LoadGame, after the characters have been
	/// instantiated.
	/// </summary>
	public TextAsset LevelFile = null;

	/// <summary>
	/// Localization keys, one shown per loading stage. Null entries are skipped, so they only pad
	/// the sequence.
	/// </summary>
	[SerializeField] protected string[] _newGameLoadingMessages;

	public LogicDebug CustomDebug;

	/// <summary>
	/// LoadCharacters instantiates these prefabs in array order, one per frame.
	/// </summary>
	public GameObject[] Characters = new GameObject[5];

	public UIRoot UIRoot = null;
	public Camera UICam = null;
	public UICamera WorldCamAsUICam = null;
	public Transform HudPanelTR = null;
	[SerializeField] protected GameObject _campHudGO = null;
	[SerializeField] protected GameObject _campEntitiesOnlyHudGO = null;
	[SerializeField] protected GameObject _campEntitiesSlotsOnlyHudGO = null;

	public Notification MapButtonNotif = null;
	public Map Map = null;
	public ActionActorsChoicePopup ActionActorsChoicePopup = null;
	public CActionsPopup CActionsPopup = null;
	public InventoryPopup InventoryPopup = null;
	public CraftingPopup CraftingPopup = null;
	public CharacterSheetPopup CharacterSheetPopup = null;
	public UseItemPopup UseItemPopup = null;
	public ActionResultPopup ActionResultPopup = null;
	public SequencedActionResultPopup SequencedActionResultPopup = null;
	public GameOverPopup GameOverPopup = null;
	public WaterSuppliesPopup WaterSuppliesPopup = null;
	public DialogPopup DialogPopup = null;
	public EventPopup EventPopup = null;
	public ShareTheFoodPopup ShareTheFoodPopup = null;
	public TraitDiscoveredPopup TraitDiscoveredPopup = null;
	public TutoPopup TutoPopup = null;
	public OptionsPopup OptionsPopup = null;
	public FireCampPopup FireCampPopup = null;
	public OverviewPopup OverviewPopup = null;
	public WarningPopup WarningPopup = null;

	public UIButton AdvanceTimeBtn = null;
	public UIButton BackToCampBtn = null;
	public UIButton MapBtn = null;
	public UIButton OptionsBtn = null;
	public UIButton OverviewBtn;

	public EntityHighligther EntityHoverHighlighter = null;

	[SerializeField] protected GameObject _initOverlayGO;
	[SerializeField] protected GameObject _newGameTransitionOverlayGO;

	[SerializeField] protected UILabel _newGameLoadingMessageLbl = null;

	[SerializeField] protected SaveGameAnim _saveGameFeedbackAnimator = null;

	public Transform RoomsContainerTR = null;

	//custom getset

	public CampRoom CampRoom { get; set; }

	/// <summary>
	/// Backing field for CurrentRoom. Assign rooms through the property so that Close and Open run.
	/// </summary>
	protected Room _currentRoom = null;
	public Room CurrentRoom
	{
		get { return _currentRoom; }
		// Null or the same room is ignored, so a room is never closed and reopened by a repeated
		// assignment. The old room closes before the field changes, and the day-time LUT is
		// applied before the new room opens.
		set
		{
			if (value == _currentRoom || value == null) return;
			if (_currentRoom != null)
				_currentRoom.Close();

			_currentRoom = value;
			Map.Hide();

			//time related atm
			TPSingleton<DayManager>.Get().ApplyDayTimeLUT();

			_currentRoom.Open();
		}
	}

	public Room CurrentlyExploredRoom { get; set; }
	/// <summary>
	/// Awake sets this to TPHelpers.__VECTOR2_ERROR as an unset marker. LoadGame resolves it to a
	/// room only if something has replaced it by then.
	/// </summary>
	public Vector2 CurrentlyExploredRoomAtStartupPos { get; set; }

	/// <summary>
	/// Passed to DataLookup.ResetDialogues as the last step of LoadGame.
	/// </summary>
	public Dictionary<int, bool> LoadedDialoguesStates { get; set; }

	//misc props
	protected bool _gameIsOver = false;
	public bool GameIsOver { get { return _gameIsOver; } set { _gameIsOver = value; } }

	protected bool _isScreenFading = false;

	protected bool _isInited = false;
	/// <summary>
	/// Set at the end of LoadGame. Update shortcuts, GameOver, GameComplete and the camp HUD
	/// toggles all do nothing until it is true.
	/// </summary>
	public bool _IsInited { get { return _isInited; } protected set { _isInited = value; } }
	/// <summary>
	/// Set after the opening sequence, so shortcuts stay blocked during the first dialogue of a new
	/// game.
	/// </summary>
	public bool _IsStarted { get; protected set; }

	/// <summary>
	/// Reset to 100 both in Awake and in LoadGame after the start room has been opened.
	/// </summary>
	public float FireCampIntensityOnLoad { get; set; }
	public int PlaneUsesOnLoad { get; set; }

	/// <summary>
	/// Starts at -1 because DisplayNextNewGameLoadingMessage pre-increments it, so the first call
	/// reads entry 0.
	/// </summary>
	private int _newGameLoadingMessageIndex = -1;

	/// <summary>
	/// Keyed by CharacterEntity.Name. LoadCharacters consumes it and then clears it and sets it to
	/// null.
	/// </summary>
	public Dictionary<string, SavedData_Character> LoadedDataCharacters { get; set; }



	// LIFE CYCLE
	protected override void Awake()
	{
		_IsStarted = false;
		FireCampIntensityOnLoad = 100f;
		PlaneUsesOnLoad = -1;
		CurrentlyExploredRoomAtStartupPos = TPHelpers.__VECTOR2_ERROR;

		TPFlagsHelper.SetToZero<TPBehavior.CachedComponents>( ref _cacheMask );
		base.Awake();

		//HOTween init
		Holoville.HOTween.HOTween.Init(true, true, true);
		//Dialoguer init
		Dialoguer.Initialize();
		//setup
		CharacterEntity.CleanLookupRefs();
	}

	/// <summary>
	/// LoadGame runs as a coroutine across several frames, and Update ignores gameplay keys until
	/// it and the opening sequence finish.
	/// </summary>
	protected override void Start()
	{
		base.Start();

		StartCoroutine(LoadGame());
	}

	protected override void Update()
	{
		base.Update();

		// Checked before the init guard, so Pause works even while the game is loading.
		if (Input.GetKeyDown(KeyCode.Pause))
			TPDebug.ToggleAllInputs();

		if (!_IsInited || !_IsStarted) return;

		//ESC
		if (Input.GetKeyDown(KeyCode.Escape) && OptionsBtn.isEnabled && !IsAnyPopupVisible)
			OnOptionsBtnClicked();

		// Keys 1 to 8 map to character indices 0 to 7.
		if (Input.GetKeyDown(KeyCode.Alpha1)) CharacterEntity.FocusCharacter(0);
		if (Input.GetKeyDown(KeyCode.Alpha2)) CharacterEntity.FocusCharacter(1);
		if (Input.GetKeyDown(KeyCode.Alpha3)) CharacterEntity.FocusCharacter(2);
		if (Input.GetKeyDown(KeyCode.Alpha4)) CharacterEntity.FocusCharacter(3);
		if (Input.GetKeyDown(KeyCode.Alpha5)) CharacterEntity.FocusCharacter(4);
		if (Input.GetKeyDown(KeyCode.Alpha6)) CharacterEntity.FocusCharacter(5);
		if (Input.GetKeyDown(KeyCode.Alpha7)) CharacterEntity.FocusCharacter(6);
		if (Input.GetKeyDown(KeyCode.Alpha8)) CharacterEntity.FocusCharacter(7);

		// Up and Down both scroll to the middle spot, index 1.
		if (Input.GetKeyDown(KeyCode.LeftArrow)) CampRoom.AutoScrollCamToSpot(0);
		if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow)) CampRoom.AutoScrollCamToSpot(1);
		if (Input.GetKeyDown(KeyCode.RightArrow)) CampRoom.AutoScrollCamToSpot(2);

		//MAP & EXPLORATION
		if (Input.GetKeyDown(KeyCode.M))
		{
			// Each toggle key below hides its popup if it is already shown. Otherwise the popup
			// opens only when the game is not over, no other popup is visible and the matching HUD
			// button is enabled. M works in any room, but J requires the camp room.
			if (Map.Visible)
				Map.Hide();
			else if (!GameIsOver && !IsAnyPopupVisible && MapBtn.isEnabled)
				Map.DisplayStandardMode();
		}
		if (Input.GetKeyDown(KeyCode.J))
		{
			if (Map.Visible)
				Map.Hide();
			else if(!GameIsOver && !IsAnyPopupVisible && CurrentRoom == CampRoom && MapBtn.isEnabled)
				Map.DisplayExplorationMode();
		}

		//INVENTORY
		if (Input.GetKeyDown(KeyCode.I))
		{
			// The inventory, fire camp, water and crafting shortcuts are gated by OptionsBtn being
			// enabled, because they have no button of their own here.
			if (InventoryPopup.Visible)
				InventoryPopup.Hide();
			else if (!GameIsOver && !IsAnyPopupVisible && CurrentRoom == CampRoom && OptionsBtn.isEnabled)
				InventoryPopup.Display();
		}

		//FIRECAMP
		if (Input.GetKeyDown(KeyCode.F))
		{
			if (FireCampPopup.Visible)
				FireCampPopup.Hide();
			else if (!GameIsOver && !IsAnyPopupVisible && CurrentRoom == CampRoom && OptionsBtn.isEnabled)
				FireCampPopup.Display();
		}

		//WATER
		if (Input.GetKeyDown(KeyCode.W))
		{
			if (WaterSuppliesPopup.Visible)
				WaterSuppliesPopup.Hide();
			else if (!GameIsOver && !IsAnyPopupVisible && CurrentRoom == CampRoom && OptionsBtn.isEnabled)
				WaterSuppliesPopup.Display();
		}

		//CRAFT
		if (Input.GetKeyDown(KeyCode.C))
		{
			if (CraftingPopup.Visible)
				CraftingPopup.Hide();
			else if (!GameIsOver && !IsAnyPopupVisible && CurrentRoom == CampRoom && OptionsBtn.isEnabled)
				CraftingPopup.Display();
		}

		//OVERVIEW
		if (Input.GetKeyDown(KeyCode.O))
		{
			// The overview opens from any room, not just the camp.
			if (OverviewPopup.Visible)
				OverviewPopup.Hide();
			else if (!GameIsOver && !IsAnyPopupVisible && OverviewBtn.isEnabled)
				OverviewPopup.Display(false);
		}

		//RETURN / NEXT DAY
		if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			// ShareTheFoodPopup is not part of IsAnyPopupVisible, so it is tested separately. With
			// no popup open, Enter asks WarningPopup.DisplayIfNeeded when the advance-time button
			// is usable. Failing that, Enter puts a playing dynamic effects log into skip mode.
			// During food sharing, Enter ends the sharing.
			if (!GameIsOver)
			{
				if (!IsAnyPopupVisible && !ShareTheFoodPopup.Visible)
				{
					if (AdvanceTimeBtn.isEnabled && AdvanceTimeBtn.gameObject.activeInHierarchy)
						WarningPopup.DisplayIfNeeded();

					else if(TPSingleton<EffectsLog>.Get()._IsPlayingDLE)
					    TPSingleton<EffectsLog>.Get().SetDynamicLogToSkipMode();
				}
				else if (ShareTheFoodPopup.Visible)
				{
					TPSingleton<DayManager>.Get().EndFoodSharing();
				}
			}
		}

		//BACK TO CAMP / BACK UP + RETREAT
		if (Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Delete))
		{
			// Blocked while the day manager is advancing time and outside the camp room.
			if (!GameIsOver && !IsAnyPopupVisible && !TPSingleton<DayManager>.Get()._AdvancingTime && CurrentRoom == CampRoom)
				CharacterEntity.BackupAllSlotsAndGoToFireCamp(false, false);
		}
	}

	/// <summary>
	/// FixedUpdate, LateUpdate, OnEnable and OnDisable only forward to the base class.
	/// </summary>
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

	// GAME INIT
	protected IEnumerator LoadGame()
	{
		if(_extendedDebug.Logs)
			TPDebug.LogWarning("Game loading start", this);

		// Each message is followed by a yield so the label gets a frame to render before the next
		// heavy step runs.
		DisplayNextNewGameLoadingMessage();
		yield return null;

		yield return StartCoroutine(LoadCharacters());
		if (_extendedDebug.Logs)
			TPDebug.LogWarning("Characters loaded", this);

		DisplayNextNewGameLoadingMessage();
		yield return null;

		yield return StartCoroutine(LevelData.Get().LoadLevelData(LevelFile));
		if (_extendedDebug.Logs)
			TPDebug.LogWarning("Level loaded", this);
		yield return null;

		// Entity distribution runs only for a new game.
		if (!SaveManager.Get()._IsLoadedGame)
		{
			if (_extendedDebug.Logs)
				TPDebug.LogWarning("Entities distribution", this);
		    yield return StartCoroutine(LevelData.Get().DistributeEntities());
		}

		if (_extendedDebug.Logs)
			TPDebug.LogWarning("Entities loaded", this);

		DisplayNextNewGameLoadingMessage();
		yield return null;

		// The start room must be explored. An unexplored one has its exploration value set to the
		// needed value. An explored room that has not been generated is generated explicitly. The
		// CurrentRoom setter then opens the room.
		if (StartRoom != null)
		{
			if (!StartRoom._IsExplored)
			{
				if (_extendedDebug.Logs)
					TPDebug.Log("StartRoom cannot be unexplored! Auto-exploring it.", this);

				StartRoom.ExploredValue = StartRoom._ExplorationNeededValue;
			}
			else if (!StartRoom._IsExploredAndGenerated)
			{
				if (_extendedDebug.Logs)
					TPDebug.Log("StartRoom forced generation upon game load.", this);

				StartRoom.Generate();
			}

			CurrentRoom = StartRoom;
		}

		// Runs after the start room is open. Game flags, day manager and quest manager are
		// initialised in this order, each a frame apart.
		GameFlags.Get().Init();

		FireCampIntensityOnLoad = 100f;

		if (CurrentlyExploredRoomAtStartupPos != TPHelpers.__VECTOR2_ERROR)
			CurrentlyExploredRoom = Room.GetRoomAtPos(CurrentlyExploredRoomAtStartupPos);

		yield return null;
		if(_extendedDebug.Logs)
		    TPDebug.LogWarning("Game Flags inited", this);

		DayManager.Get().Init();

		yield return null;
		if(_extendedDebug.Logs)
		    TPDebug.LogWarning("Day Manager inited", this);

		QuestManager.Get().Init();

		yield return null;
		if(_extendedDebug.Logs)
		    TPDebug.LogWarning("Quest Manager inited", this);

		DataLookup.ResetDialogues(LoadedDialoguesStates);

		if(_extendedDebug.Logs)
		    TPDebug.LogWarning("Game loading done", this);
		// Set before the camp HUD work below, because EnableCampHUD and EnableCampEntitiesOnlyHUD
		// return early while it is false.
		_IsInited = true;

		//at start
		foreach (Entity ent in CampRoom._Entities)
		{
			// CampRoom must be assigned by this point, since its entity list is iterated directly.
			CampEntity campEnt = ent as CampEntity;
			if (campEnt != null)
				campEnt.DisplayHudInfo(true);
		}

		DisplayManager.Get().DontLetterboxUntilToldTo = false;

		// A new game fades in over 1 s and then starts FirstDialogue, which sets _IsStarted later.
		// A loaded game hides the transition overlay, starts a 1.5 s fade without waiting for it,
		// and is started immediately.
		if (!SaveManager.Get()._IsLoadedGame)
		{
			StartCoroutine(ScreenFade(true, 1f,
				() => StartCoroutine(FirstDialogue())));
		}
		else
		{
			_newGameTransitionOverlayGO.SetActive(false);
			StartCoroutine(ScreenFade(true));
			_IsStarted = true;
		}

		// Hidden as soon as the fade coroutine is launched, not after the fade ends.
		_initOverlayGO.SetActive(false);
	}

	public IEnumerator LoadCharacters()
	{
		for (int i = 0; i < Characters.Length; i++)
		{
			// Instantiate appends "(Clone)" to the instance name, so the prefab name is copied
			// back onto the instance.
			GameObject charGO = Instantiate(Characters[i]) as GameObject;
			if (charGO != null)
			{
				charGO.name = Characters[i].name;

				//context
				CharacterEntity character = charGO.GetComponent<CharacterEntity>();
				SavedData_Character loadedDataChar;
				// Saved state is applied only to instances that have a CharacterEntity whose Name
				// appears in the loaded data. Other characters keep their prefab defaults.
				if (character != null && LoadedDataCharacters != null
					&& LoadedDataCharacters.TryGetValue(character.Name, out loadedDataChar))
				{
					character.Load(loadedDataChar);
				}
			}
			yield return null;
		}

		// Cleared after use so that a later call does not reapply stale saved data.
		if (LoadedDataCharacters != null)
		{
			LoadedDataCharacters.Clear();
			LoadedDataCharacters = null;
		}


		yield break;
	}

	public void GameOver()
	{
		// Ignored before loading completes.
		if (!_IsInited) return;
		if (_extendedDebug.Logs)
			TPDebug.Log("\\___ GAME OVER ___/", this);

		// Set first. Quit reads this flag and skips saving after a game over.
		_gameIsOver = true;

		//data that shouldn't persist anymore
		SaveManager.Get().Delete();

		if (TPSingleton<UnityAnalyticsIntegration>.Get(true))
		{
            FireCampEntity fce = TPSingleton<Logic>.Get().CampRoom.GetCampEntity("FireCampEntity") as FireCampEntity;
	        // Intensity is rounded to an int and reported as -1 when the camp has no
	        // FireCampEntity.
	        int fceint = fce != null? Mathf.RoundToInt(fce.Intensity) : -1;
			TPSingleton<UnityAnalyticsIntegration>.Get().SendGameOverEvent(TPSingleton<DayManager>.Get()._DayNumber,
			    TPSingleton<WaterSupplies>.Get().Value, TPSingleton<Inventory>.Get().GetItemQuantity("Fruit"), fceint,
                TPSingleton<Inventory>.Get().GetItemQuantity("Wood"), CharacterEntity.__NbCharactersAlive, TPSingleton<QuestManager>.Get()._CurrentQuestIndex);
		}

		GameOverPopup.Display();
	}

	public IEnumerator GameComplete()
	{
		// Returns before loading completes, doing nothing.
		if (!_IsInited) yield break;

		if (_extendedDebug.Logs)
			TPDebug.Log("\\___ GAME COMPLETE! ___/", this);

		//steam achievements
		if (TPSingleton<SteamStatsAndAchievements>.Get(true))
			TPSingleton<SteamStatsAndAchievements>.Get().OnGameCompleted(CharacterEntity.__NbCharactersAlive);

		// SceneToLoad is set to "Outro" before the 1 s fade-out. The fade callback then loads the
		// loading-screen scene.
		PlayerPrefs.SetInt("ComingFromMenu", 0);
		PlayerPrefs.SetInt("CreditsUpg", 1);
		PlayerPrefs.SetString("SceneToLoad", "Outro");

		yield return StartCoroutine(ScreenFade(false, 1f, OnFadeOutToChangeSceneFinished));
	}

	//PUBLIC
	//quick function for when used as caller of background transitions
	IEnumerator FirstDialogue()
	{
		// The dialogue is looked up before the transition overlay starts fading, and played after
		// a 1.5 s wait.
		DataDialogue dialogue = DataLookup.GetDialogue(StartDialogue);

		TPSingleton<ParallaxScrollingCam>.Get().EnableManualScrolling(false, true);

		yield return StartCoroutine(WaitForNewGameTransition());

		if (dialogue != null) dialogue.Play();

		// Waits one frame at a time until the dialog closes. The music fades out, and after any
		// action result popup is dismissed, the next track fades in and the first quest is shown.
		while (TPSingleton<Logic>.Get().DialogPopup.Visible)
			yield return null;

		//make music things
		TPSingleton<SoundManager>.Get().FadeMusicAttenuation(0f, 1f);
		//wait for action result to have disappeared
		while(TPSingleton<Logic>.Get().ActionResultPopup.Visible)
			yield return null;
		//and start the normal game track
		TPSingleton<SoundManager>.Get().NextMusic();
		TPSingleton<SoundManager>.Get().FadeMusicAttenuation(1f, 0f);

		//then only display first quest to avoid 6+ pop ups hell
		TPSingleton<QuestManager>.Get().DisplayFirstQuest();

		//then make sure only game can play
		_IsStarted = true;
	}

	IEnumerator WaitForNewGameTransition()
	{
		//first wait all building up
		yield return new WaitForSeconds(1.5f);
		// With no TweenAlpha on the overlay, it is switched off directly. Otherwise the tween is
		// played forward.
		TweenAlpha tweener = _newGameTransitionOverlayGO.GetComponent<TweenAlpha>();
		if (tweener == null)
			DeactivateNewGameTransition();
		else
			tweener.Play(true);
	}

	public void DeactivateNewGameTransition()
	{
		_newGameTransitionOverlayGO.SetActive(false);
	}

	public void DisplayNextNewGameLoadingMessage()
	{
		// Loaded games and a missing message array hide the label instead of showing text.
		if (_newGameLoadingMessages == null || SaveManager.Get()._IsLoadedGame)
		{
			_newGameLoadingMessageLbl.gameObject.SetActive(false);
			return;
		}

		//take null entries for "spacing" into account
		string key = null;
		// Skips null entries. With entries {"A", null, "B"}, the first call shows A (index 0), the
		// second skips index 1 and shows B (index 2), and the third reaches index 3, equal to
		// Length, so it logs and leaves B shown.
		while (++_newGameLoadingMessageIndex < _newGameLoadingMessages.Length
			&& (key = _newGameLoadingMessages[_newGameLoadingMessageIndex]) == null) {}

		if (_newGameLoadingMessageIndex >= _newGameLoadingMessages.Length)
		{
			if(_extendedDebug.Logs)
				Debug.LogWarning("DisplayNextNewGameLoadingMessage => ALREADY FINISHED", this);
		    return;
		}

		_newGameLoadingMessageLbl.text = Localization.Get(key);
		if (_extendedDebug.Logs)
			TPDebug.Log("DisplayNextNewGameLoadingMessage => " + _newGameLoadingMessageLbl.text, this);

		if (!_newGameLoadingMessageLbl.gameObject.activeSelf)
			_newGameLoadingMessageLbl.gameObject.SetActive(true);
	}

	/// <summary>
	/// Fades out over the default 1.5 s, runs the callback while the screen is black, then fades
	/// back in.
	/// </summary>
	public IEnumerator ScreenFadeOutThenIn(Action OnFadeOutFinish)
	{
		yield return StartCoroutine(ScreenFade(false));

		if (OnFadeOutFinish != null)
			OnFadeOutFinish();

		yield return StartCoroutine(ScreenFade(true));
	}

	public IEnumerator ScreenFade(bool fadeIn, float duration = 1.5f, Action OnFadeFinish = null)
	{
		_isScreenFading = true;
		// OnScreenFadeFinish clears the flag when CameraFade completes. The flag is shared, so any
		// fade that finishes releases every ScreenFade that is waiting on it.
		CameraFade.StartAlphaFade( Color.black, fadeIn, duration, 0f, OnScreenFadeFinish, true );

		while (_isScreenFading)
			yield return null;

		if (OnFadeFinish != null)
			OnFadeFinish();
	}

	public void OnScreenFadeFinish()
	{
		_isScreenFading = false;
	}

	/// <summary>
	/// Hides only these eight panels. Dialog, options, game-over and other popups are left as they
	/// are.
	/// </summary>
	public void CloseAllPopups()
	{
		Map.Hide();
		ActionActorsChoicePopup.Hide();
		InventoryPopup.Hide();
		CraftingPopup.Hide();
		CharacterSheetPopup.Hide();
		WaterSuppliesPopup.Hide();
		FireCampPopup.Hide();
		OverviewPopup.Hide();
	}

	/// <summary>
	/// Eighteen popups are checked. ShareTheFoodPopup and SequencedActionResultPopup are not among
	/// them.
	/// </summary>
	public bool IsAnyPopupVisible
	{
		get { return CActionsPopup.Visible || Map.Visible || ActionResultPopup.Visible || UseItemPopup.Visible || CraftingPopup.Visible || CharacterSheetPopup.Visible
		       || ActionActorsChoicePopup.Visible || GameOverPopup.Visible || InventoryPopup.Visible || WaterSuppliesPopup.Visible || DialogPopup.Visible
		       || TraitDiscoveredPopup.Visible || FireCampPopup.Visible || OverviewPopup.Visible || OptionsPopup.Visible || WarningPopup.Visible || EventPopup.Visible || TutoPopup.Visible;
		}
	}

	/// <summary>
	/// Update reads these isEnabled flags, so disabling the HUD also blocks the matching keyboard
	/// shortcuts.
	/// </summary>
	public void EnableHUD(bool doEnable)
	{
		MapBtn.isEnabled = doEnable;
		MapButtonNotif._IsEnabled = doEnable;
		AdvanceTimeBtn.isEnabled = doEnable;
		BackToCampBtn.isEnabled = doEnable;
		OptionsBtn.isEnabled = doEnable;
		OverviewBtn.isEnabled = doEnable;
	}

	public void EnableCampEntitiesOnlyHUD(bool doEnable)
	{
		// Does nothing outside the camp room or before loading completes. Enabling first
		// deactivates the object, so an already active HUD still cycles through disable and
		// enable.
		if (CurrentRoom != CampRoom || !_IsInited) return;

		_campEntitiesOnlyHudGO.SetActive(false);

		if (doEnable)
			_campEntitiesOnlyHudGO.SetActive(true);
	}

	public void EnableCampHUD(bool doEnable)
	{
		// Same guard and deactivate-then-activate pattern as EnableCampEntitiesOnlyHUD.
		if (CurrentRoom != CampRoom || !_IsInited) return;

		_campHudGO.SetActive(false);

		if (doEnable)
			_campHudGO.SetActive(true);
	}

	/// <summary>
	/// Maps viewport coordinates (0 to 1) to NGUI space with the origin at the centre. For example,
	/// (0.75, 0.5) with manualWidth 1920 gives (480, 0).
	/// </summary>
	public Vector2 ViewportToNGUISpace(Vector2 point)
	{
		return new Vector2((point.x - 0.5f) * UIRoot.manualWidth,
											 (point.y - 0.5f) * UIRoot.manualHeight);
	}

	public void PlaySaveGameAnim()
	{
		// The coroutine runs on the animator's own component, so its lifetime follows that object
		// rather than this one.
		_saveGameFeedbackAnimator.StartCoroutine(_saveGameFeedbackAnimator.Play());
	}

	public void Quit()
	{
		// Saves only while the game is not over. After a game over the save has already been
		// deleted. The fade callback then loads the loading-screen scene.
		PlayerPrefs.SetString("SceneToLoad", "MainMenu");
		if (!_gameIsOver)
		{
			PlaySaveGameAnim();
			SaveManager.Get().Save();
		}
		CameraFade.StartAlphaFade( Color.black, false, 1f, 0.5f, OnFadeOutToChangeSceneFinished, true );
	}

	public void EnableCharactersStatesCantChangeCheats(bool enable)
	{
		// Null slots in the character list are skipped.
		for (int i = 0; i < CharacterEntity.__Characters.Count; i++)
		{
			if (CharacterEntity.__Characters[i] != null)
				CharacterEntity.__Characters[i].Cheat_statesCantChange = enable;
		}
	}

	public void ToggleCharactersStatesCantChangeCheats()
	{
		// Inverts the first character's flag and applies the result to all characters, which keeps
		// them in sync.
		bool enable = !CharacterEntity.__Characters[0].Cheat_statesCantChange;
		EnableCharactersStatesCantChangeCheats(enable);
	}

	public void EnableAllHUD(bool enable)
	{
		HudPanelTR.gameObject.SetActive(enable);
	}

	//ui callbacks
	public void OnClickBackToCampBtn()
	{
		// Goes through the CurrentRoom setter, so pressing the button while already in the start
		// room does nothing.
		TPSingleton<Logic>.Get().CurrentRoom = TPSingleton<Logic>.Get().StartRoom;
	}

	public void OnMainMenuBtnClicked()
	{
		Quit();
	}

	public void OnOptionsBtnClicked()
	{
		OptionsPopup.Display();
	}

	public void OnFadeOutToChangeSceneFinished()
	{
		Application.LoadLevel("LoadingScreen");
	}

	//DEBUG
	protected override void DebugInputs()
	{
		base.DebugInputs();

		//display
		if (Input.GetKeyDown(KeyCode.F1)) TPDebug.ToggleOnscreenDisplay();
		//graphs
		if (Input.GetKeyDown(KeyCode.F10)) TPDebug.ToggleFPS();
		//logs
		if (Input.GetKeyDown(KeyCode.F11)) TPDebug.ToggleAllLogs();

		if (Input.GetKeyDown(KeyCode.F5))
			LevelData.Get().UnlockAllRooms();

		if (Input.GetKeyDown(KeyCode.F6))
			ToggleCharactersStatesCantChangeCheats();

		if (Input.GetKeyDown(KeyCode.F7))
			EnableAllHUD(!HudPanelTR.gameObject.activeSelf);

		if (Input.GetKeyDown(KeyCode.R))
		{
			ActionResultPopup.PrepareForOther(string.Empty, "Test", "blablabla");
			ActionResultPopup.Display();
		}
	}

	/// <summary>
	/// Serializable so the CustomDebug field can be edited in the inspector.
	/// </summary>
	[Serializable]
	public class LogicDebug
	{
		public Color DebugColor;
		public bool GraphsOnStart = true;
		public bool InputsOnStart = true;
		public bool FPSOnStart = true;
	}
}
