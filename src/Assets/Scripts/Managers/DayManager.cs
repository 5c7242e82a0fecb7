/*
 * Runs the camp's day cycle. A day is split into DAYTIME_DIVISION time slots, and the player
 * advances them one at a time. Reaching the next-to-last slot plays the whole night sequence
 * before a new day starts. AdvanceTime hands off to EndDay, which chains screen fades,
 * PrepareCampForNight, dialogue, night state effects, food sharing, generic night costs and
 * PrepareCampForDay; StartDay then saves and raises OnDayStarted. Each slot change drives a sky
 * sprite crossfade and a colour LUT blend through DayTimeBlendValue. The class also holds the drag
 * and hover state used while food is shared out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Holoville.HOTween;

public class DayManager : TPSingleton<DayManager>
{
	#region ...Config.
	/// <summary>
	/// Number of time slots per day. SkySprites and the room LUTs are indexed by both the current
	/// slot and the next one.
	/// </summary>
	public const int DAYTIME_DIVISION = 4;
	
	public Sprite[] SkySprites = new Sprite[DAYTIME_DIVISION];
	public StereoscopicLabel DayNumberLabel;
	public StereoscopicLabel TimeOfDayLabel;
	public UILabel TimeOfDayAsIntLabel;
	
	public SpriteRenderer SkyRenderer;
	public SpriteRenderer SkyBlendRenderer;

	public AmplifyColorEffect DayTimeCamFilter;

	public FlickerAnim FireCampFlickerAnim;
	#endregion
	
	#region Members.
	[SerializeField]
	protected UISprite _currentlyDraggedFoodSprite;

	[SerializeField]
	protected Transform _shareTheFoodHungerGaugesContainerTR;


	[SerializeField]
	protected AudioClip _nightCampSfxClip;
	[SerializeField]
	protected AudioClip _nightCampNoFireSfxClip;
	
	[SerializeField]
	protected RenderColorMaskFadeAndBlocker _maskGenerator;


	/// <summary>
	/// -1 marks a value that is not yet set, so Init can tell whether Load already supplied one.
	/// </summary>
	private int _timeOfDay = -1;
	public int _TimeOfDay
	{
		get { return _timeOfDay; }
		// The labels only tell slot 0 apart from the rest: slots 1 to 3 all show PM and 2/2.
		protected set
		{
			_timeOfDay = value;

			if(_timeOfDay == 0)
			{
				TimeOfDayLabel.text = "AM";
				TimeOfDayAsIntLabel.text = "1/2";
			}
			else
			{
				TimeOfDayLabel.text = "PM";
				TimeOfDayAsIntLabel.text = "2/2";
			}
		}
	}

	private int _dayNumber;
	public int _DayNumber
	{
		get { return _dayNumber; }
		// Every assignment, including the refresh in OnLocalize, also records day - 1 as the
		// survived-days stat; reaching day 4 records 3.
		protected set
		{
			_dayNumber = value;
			
			if(TPSingleton<SteamStatsAndAchievements>.Get(true))
				TPSingleton<SteamStatsAndAchievements>.Get().MaxSurvivedDays = _dayNumber - 1;

			DayNumberLabel.text = string.Format(Localization.Get("Day#_caps"), _dayNumber);
		}
	}

	public bool _AdvancingTime { get; protected set; }
	public bool _ExecutingCampActions { get { return TPSingleton<Logic>.Get().CampRoom._ExecutingCampActions; } }
	public bool _ExecutingNightStatesChanges { get; protected set; }

	protected float _dayTimeBlendValue;
	protected Tweener _dayTimeVisualsTweener;

	public bool _SharingTheFood { get; protected set; }

	protected string _currentlyDraggedFoodId;
	public string CurrentlyDraggedFoodId
	{
		get { return _currentlyDraggedFoodId; }
		// A non-null id also serves as the sprite name of the drag icon, and null hides the icon.
		set
		{
			_currentlyDraggedFoodId = value;

			if(_currentlyDraggedFoodId != null)
			{
				_currentlyDraggedFoodSprite.spriteName = _currentlyDraggedFoodId;
				_currentlyDraggedFoodSprite.gameObject.SetActive(true);
			}
			else
			{
				_currentlyDraggedFoodSprite.gameObject.SetActive(false);
			}
		}
	}

	public FoodSlot CurrentlyDraggedFoodSlot { get; set; }

	protected CharacterEntity _currentlyHoveredCharacter;
	/// <summary>
	/// Pending hover target; the setter and Update together commit it on a later frame.
	/// </summary>
	protected CharacterEntity _currentlyHoveredCharacterTmp;
	public CharacterEntity CurrentlyHoveredCharacter
	{
		get { return _currentlyHoveredCharacter; }
		// This is a two-step commit. A value that differs from the pending one is only stored as
		// pending. Update then calls the setter again with it, and because it now matches the
		// pending value it replaces the current one. So hovering A and then B before the next
		// Update tints only B. The tint of the previous character is restored only if that
		// character can eat.
		set
		{
			if(_currentlyHoveredCharacter == value)
				return;

			if(value != _currentlyHoveredCharacterTmp)
			{
				_currentlyHoveredCharacterTmp = value;
				return;
			}

			if(_currentlyHoveredCharacter != null && _currentlyHoveredCharacter._CanEat)
				_currentlyHoveredCharacter.RestoreTint();

			_currentlyHoveredCharacter = value;

			if(_currentlyHoveredCharacter != null)
				_currentlyHoveredCharacter.Tint(TPSingleton<Logic>.Get().ShareTheFoodPopup.CharacterHoveredTint);
		}
	}

	public Transform _ShareTheFoodHungerGaugesContainerTR { get { return _shareTheFoodHungerGaugesContainerTR; } }


	#endregion

	#region Events.
	public event Constants.BasicDelegate OnDayStarted;
	#endregion

	#region MonoBehaviour
	#region Custom dbg.
	[System.Serializable]
	public class DayManagerDebug
	{
	}
	public DayManagerDebug CustomDebug;
	#endregion
	
	protected override void Awake()
	{
		base.Awake();
	}

	// Use this for initialization
	protected override void Start()
	{
		base.Start();
	}
	
	// Update is called once per frame
	protected override void Update()
	{
		base.Update();

		// Commits the pending hover target stored by the CurrentlyHoveredCharacter setter.
		if(_currentlyHoveredCharacterTmp != CurrentlyHoveredCharacter)
			CurrentlyHoveredCharacter = _currentlyHoveredCharacterTmp;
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
	
	#region TPSingleton implementation.
	public override void Init()
	{
		base.Init();

		// Keeps any day and slot set by Load before Init; otherwise starts at day 1, slot 0.
		if(_DayNumber <= 0)
			_DayNumber = 1;
		if(_TimeOfDay < 0)
			_TimeOfDay = 0;

		// Load only sets the values and labels, so the sky, LUT and room content are refreshed
		// here.
		ApplyTimeOfDayChanges();

		FireCampMaskEnabled = false;
	}
	#endregion
	
	#region API.
	/// <summary>
	/// Assigns through the property setters, so the labels and the survived-days stat update, but
	/// the visuals are not refreshed.
	/// </summary>
	public void Load(int dayNumber, int timeOfDay)
	{
		_DayNumber = dayNumber;
		_TimeOfDay = timeOfDay;
	}

	/// <summary>
	/// Wraps to 0 after the last slot: with DAYTIME_DIVISION 4, slot 3 gives Mathf.Repeat(4, 4) =
	/// 0.
	/// </summary>
	protected int _nextTimeOfDay { get { return Mathf.FloorToInt(Mathf.Repeat(_TimeOfDay + 1.0f, DAYTIME_DIVISION)); } }
	/// <summary>
	/// The last slot, 3, is the one PrepareCampForNight moves to.
	/// </summary>
	public bool _IsNight { get { return _TimeOfDay == DAYTIME_DIVISION - 1; } }
	/// <summary>
	/// Moves the time one slot forward. The non-instantaneous form is the player's action: it locks
	/// scrolling and the HUD and runs the camp actions. When the new slot is DAYTIME_DIVISION - 2,
	/// it also plays all of EndDay before unlocking. The instantaneous form, used by the night and
	/// day preparation, only changes the slot and its visuals. It reaches no yield, so it finishes
	/// inside the StartCoroutine call.
	/// </summary>
	public IEnumerator AdvanceTime(bool instantaneous = false)
	{
		//Parallax scroll lock & VFX.
		if(!instantaneous)
		{
			TPSingleton<ParallaxScrollingCam>.Get().EnableManualScrolling(false, true);

			_AdvancingTime = true;
			TPSingleton<Logic>.Get().EnableHUD(false);
			
			yield return StartCoroutine(TPSingleton<Logic>.Get().CampRoom.ExecuteCampActions(1.5f));
		}

		//Time changes.
		_TimeOfDay = _nextTimeOfDay;
		ApplyTimeOfDayChanges();
		

		if(!instantaneous)
		{
			// Example: advancing from 1 to 2 runs EndDay. Its night preparation moves to 3 and its
			// day preparation wraps to 0 of the next day, so the HUD comes back on a fresh day.
			if(_TimeOfDay == DAYTIME_DIVISION - 2)
				yield return StartCoroutine(EndDay());
			
			TPSingleton<Logic>.Get().EnableHUD(true);
			_AdvancingTime = false;

			//Parallax scroll lock release.
			TPSingleton<ParallaxScrollingCam>.Get().EnableManualScrolling(true, true);

			//Quest.
			if(TPSingleton<QuestManager>.Get()._CurrentQuestId == "TUTO_NEXT" || TPSingleton<QuestManager>.Get()._CurrentQuestId == "TUTO_FOOD")
				TPSingleton<QuestManager>.Get().ValidateCurrentQuestFlag(false);
		}
	}
	
	/// <summary>
	/// Runs at the end of EndDay. A finished game goes to GameOver instead of saving; otherwise the
	/// new day is saved before OnDayStarted listeners run, and scrolling is unlocked.
	/// </summary>
	public void StartDay()
	{
		if(TPSingleton<Logic>.Get().GameIsOver)
		{
			TPSingleton<Logic>.Get().GameOver();
			return;
		}

		TPSingleton<Logic>.Get().PlaySaveGameAnim();
		TPSingleton<SaveManager>.Get().Save(true);

		if(OnDayStarted != null)
			OnDayStarted();
		
		TPSingleton<ParallaxScrollingCam>.Get().EnableManualScrolling(true, true);
	}
	
	/// <summary>
	/// The order matters here: each fade and popup is awaited before the next step starts, and
	/// music is faded out around each screen fade and brought back after it.
	/// </summary>
	public IEnumerator EndDay()
	{
		if(_extendedDebug.Logs)
			TPDebug.Log("__________END OF THE DAY__________", this);

		//Day end, before night.

		//Camera VFX.
		TPSingleton<ParallaxScrollingCam>.Get().EnableManualScrolling(false, true);

		TPSingleton<Logic>.Get().CloseAllPopups();
		
		TPSingleton<SoundManager>.Get().FadeMusicAttenuation(0.0f, 1.5f);

		// PrepareCampForNight is the callback of this screen fade. In the demo it can set
		// GameIsOver, which is checked just below.
		yield return StartCoroutine(TPSingleton<Logic>.Get().ScreenFadeOutThenIn(PrepareCampForNight));

		//Demo end.
		if(TPSingleton<DemoManager>.Get(true) && TPSingleton<Logic>.Get().GameIsOver)
		{
			TPSingleton<Logic>.Get().GameOver();
			yield break;
		}


		TPSingleton<SoundManager>.Get().FadeMusicAttenuation(0.8f, 1.0f);

		// The dialogue can open the result popup, so the popup's closing is awaited before the
		// night effects start.
		yield return StartCoroutine(PlayNightDialogue());
		while(TPSingleton<Logic>.Get().ActionResultPopup.Visible)
			yield return null;
		
		yield return new WaitForSeconds(0.25f);

		yield return StartCoroutine(ApplyNightStatesEffects());


		// Blocks until EndFoodSharing clears _SharingTheFood.
		yield return StartCoroutine(ShareTheFood());


		// Adds the night's generic costs to the effects log before the result popup is prepared
		// and shown.
		ApplyNightGenericEffects();
		
		TPSingleton<Logic>.Get().ActionResultPopup.PrepareForNight();
		TPSingleton<Logic>.Get().ActionResultPopup.Display();
		while(TPSingleton<Logic>.Get().ActionResultPopup.Visible)
			yield return null;


		TPSingleton<SoundManager>.Get().FadeMusicAttenuation(0.0f, 1.5f);

		// PrepareCampForDay wraps the slot to 0 and increments the day number during this fade.
		yield return StartCoroutine(TPSingleton<Logic>.Get().ScreenFadeOutThenIn(PrepareCampForDay));

		TPSingleton<SoundManager>.Get().FadeMusicAttenuation(1.0f, 1.0f);


		//New day.
		StartDay();
	}
	
	/// <summary>
	/// Only a burning fire (Intensity &gt; 0) moves the flame sprite to the LUT mask layer and
	/// turns on the mask and the flicker; without one, the no-fire ambient plays. The instantaneous
	/// AdvanceTime moves the slot from 2 to 3. In the demo, reaching night on day 5 or later sets
	/// GameIsOver, which EndDay checks after the fade.
	/// </summary>
	public void PrepareCampForNight()
	{
		TPSingleton<SoundManager>.Get().SetMusic(Constants.__MUSIC_INDEX_NIGHT);
		CharacterEntity.BackupAllSlotsAndGoToFireCamp(false, true);
		
		FireCampEntity firecampEntity = TPSingleton<Logic>.Get().CampRoom.GetCampEntity("FireCampEntity") as FireCampEntity;
		if(firecampEntity.Intensity > 0.0f)
		{
			firecampEntity.FlameSprite.gameObject.layer = Constants.__LAYER_LUT_MASK_FULL;

			FireCampMaskEnabled = true;

			FireCampFlickerAnim.enabled = true;

			TPSingleton<Logic>.Get().CampRoom.ChangeAmbientSfx(_nightCampSfxClip);
		}
		else
		{
			TPSingleton<Logic>.Get().CampRoom.ChangeAmbientSfx(_nightCampNoFireSfxClip);
		}

		StartCoroutine(AdvanceTime(true));
		StartCoroutine(TPSingleton<ParallaxScrollingCam>.Get().AutoScrollTo(firecampEntity.transform.position.x, 0.0f, false, false));

		//Demo ends after a few days.
		if(TPSingleton<DemoManager>.Get(true) && _DayNumber >= 5)
			TPSingleton<Logic>.Get().GameIsOver = true;
	}

	/// <summary>
	/// Undoes the night setup and wraps the slot from 3 to 0. The day number goes up last, after
	/// the visuals for slot 0 have been applied.
	/// </summary>
	public void PrepareCampForDay()
	{
		TPSingleton<Logic>.Get().CampRoom.ChangeAmbientSfx(null);
		
		TPSingleton<SoundManager>.Get().SetMusic(Constants.__MUSIC_INDEX_DAY);

		FireCampMaskEnabled = false;

		FireCampFlickerAnim.enabled = false;


		CharacterEntity.BackupAllSlotsAndGoToFireCamp(true, true);
		
		StartCoroutine(AdvanceTime(true));

		++_DayNumber;
	}

	/// <summary>
	/// Gives each living character a hunger gauge that follows it. The gauge is not destroyed when
	/// its tween ends, so it stays visible until EndFoodSharing clears the container. The character
	/// count is read once, before the loop.
	/// </summary>
	public IEnumerator ShareTheFood()
	{
		_SharingTheFood = true;

		for(int i = 0, iMax = CharacterEntity.__Characters.Count; i < iMax; ++i)
		{
			CharacterEntity character = CharacterEntity.__Characters[i];

			if(character == null || character._IsDead)
				continue;


			CharacterStateGauge hungerGauge = NGUITools.AddChild(_shareTheFoodHungerGaugesContainerTR.gameObject, Resources.Load(string.Format("{0}CharStateTweeningGauge", "Prefabs/Interface/DynamicLogs/")) as GameObject).GetComponent<CharacterStateGauge>();
			hungerGauge.Init(character);

			FollowEntity followEntity = NGUITools.AddMissingComponent<FollowEntity>(hungerGauge.gameObject);
			followEntity.Target = character;
			hungerGauge.DestroyOnTweenEnd = false;

			character.ShareTheFoodHungerGauge = hungerGauge;
		}


		// Clears the hover target; the clear is committed on the next Update.
		CurrentlyHoveredCharacter = null;

		TPSingleton<Logic>.Get().ShareTheFoodPopup.Display();

		CharacterEntity.PrepareAllForFoodSharing(true);
		// Waits until EndFoodSharing is called.
		while(_SharingTheFood)
			yield return null;
	}
	
	/// <summary>
	/// Ends the wait in ShareTheFood and destroys every child of the gauge container.
	/// </summary>
	public void EndFoodSharing()
	{
		_SharingTheFood = false;

		TPSingleton<Logic>.Get().ShareTheFoodPopup.Hide();

		CharacterEntity.PrepareAllForFoodSharing(false);


		foreach(Transform transf in _shareTheFoodHungerGaugesContainerTR)
			Destroy(transf.gameObject);
	}

	/// <summary>
	/// Keeps _ExecutingNightStatesChanges set for its whole run. Offsets are computed and shown in
	/// the dynamic log before each living character's night state effects are applied. When the
	/// FireCamp flag is off, a warning rises from 60 units above the top of the fire camp. The
	/// aggregated log then shows for 3 seconds, deaths are checked and their popup awaited, and
	/// GameOver runs if the game ended.
	/// </summary>
	public IEnumerator ApplyNightStatesEffects()
	{
		_ExecutingNightStatesChanges = true;

		//Effects log.
		TPSingleton<EffectsLog>.Get().FlushDynamicLog();

		CharacterEntity.ComputeAllNightStatesOffsets();
		yield return StartCoroutine(TPSingleton<EffectsLog>.Get().DisplayCurrentDynamicLog(false, false, -1.0f));
		
		for(int i = 0, iMax = CharacterEntity.__Characters.Count; i < iMax; ++i)
		{
			if(CharacterEntity.__Characters[i] != null && !CharacterEntity.__Characters[i]._IsDead)
				CharacterEntity.__Characters[i].ApplyNightStatesEffects();
		}

		
		if(!TPSingleton<GameFlags>.Get().GetFlag("FireCamp").value)
		{
			GenericTweeningInfo campWarningInfo = (Instantiate(Resources.Load(string.Format("{0}GenericTweeningInfo", "Prefabs/Interface/DynamicLogs/"))) as GameObject).GetComponent<GenericTweeningInfo>();
			campWarningInfo.transform.parent = TPSingleton<Logic>.Get().HudPanelTR;
			campWarningInfo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			CampEntity campEntity = TPSingleton<Logic>.Get().CampRoom.GetCampEntity("FireCampEntity");
			campWarningInfo.transform.localPosition = campEntity.GetTop(true, true) + new Vector2(0.0f, 60.0f);

			campWarningInfo.Init(string.Format("{0}[b]{1}", "[FF0000]", Localization.Get("ANightWithoutFire")), null);
			TPSingleton<SoundManager>.Get().PlayDLEFloatingTextSound();
			TPSingleton<EffectsLog>.Get().StartCoroutine(campWarningInfo.TweenTo(new Vector2(0.0f, 150.0f), 2.0f, 1.0f));
		}


		//Effects+aggregates log.
		yield return StartCoroutine(TPSingleton<EffectsLog>.Get().DisplayCurrentDynamicLog(true, true, 3.0f));

		CharacterEntity.CheckForRecentlyDeceasedCharacters();
		while(TPSingleton<Logic>.Get().ActionResultPopup.Visible)
			yield return null;


		if(TPSingleton<Logic>.Get().GameIsOver)
			TPSingleton<Logic>.Get().GameOver();
		
		
		_ExecutingNightStatesChanges = false;
	}
	
	/// <summary>
	/// With a fire, its intensity drops by 1; without one, the night without fire is counted and
	/// logged. Water drops by one per living character: 5 water with 3 alive leaves 2. If the value
	/// then reads back as -1, the method returns before food spoils and before the character recaps
	/// are logged.
	/// </summary>
	private void ApplyNightGenericEffects()
	{
		TPSingleton<EffectsLog>.Get().Flush();

		//FireCamp intensity.
		if(TPSingleton<GameFlags>.Get().GetFlag("FireCamp").value)
		{
			FireCampEntity firecampEntity = FindObjectOfType<FireCampEntity>();
			if(firecampEntity != null)
				firecampEntity.DecreaseFireIntensity(1);
		}
		else
		{
			if(TPSingleton<SteamStatsAndAchievements>.Get(true))
				TPSingleton<SteamStatsAndAchievements>.Get().OnNightWithoutFire();

			// The localized text, {2}, is placed between the two colour tags {0} and {1}.
			TPSingleton<EffectsLog>.Get().AddEntry(string.Format("[b]{0}{2}{1}[/b]", "[FF0000]", "[9E393A]", Localization.Get("LOG_ANightWithoutFire")));
		}

		TPSingleton<EffectsLog>.Get().AddEmptyLine();



		//WaterSupplies.
		TPSingleton<WaterSupplies>.Get().Value -= CharacterEntity.__NbCharactersAlive;


		//Lost due to defeat.
		if(TPSingleton<WaterSupplies>.Get().Value == -1)
			return;


		TPSingleton<EffectsLog>.Get().AddEmptyLine();


		//Food spoiling.
		TPSingleton<Inventory>.Get().SpoilFood();

		TPSingleton<EffectsLog>.Get().AddEmptyLine();


		//Show starvation/thirst.
		for(int i = 0; i < CharacterEntity.__Characters.Count; ++i)
		{
			string effectTxt = CharacterEntity.__Characters[i].GetStatesTextRecap();
			if(!string.IsNullOrEmpty(effectTxt))
			{
				TPSingleton<EffectsLog>.Get().AddEntry(effectTxt);
				TPSingleton<EffectsLog>.Get().AddEmptyLine();
			}
		}
	}
	
	/// <summary>
	/// Does nothing when no dialogue is available; otherwise waits until both the dialog popup and
	/// the result popup are closed.
	/// </summary>
	private IEnumerator PlayNightDialogue()
	{
		DataDialogue dialogue = DataLookup.GetRandomAvailableDialogue();
		if(dialogue == null)
			yield break;
		
		
		dialogue.Play();
		while(TPSingleton<Logic>.Get().DialogPopup.Visible || TPSingleton<Logic>.Get().ActionResultPopup.Visible)
			yield return null;
	}

	/// <summary>
	/// Tweens DayTimeBlendValue by offset, relative to its current value, in a straight line over
	/// duration. A tween still running is completed first, so the new offset starts from its end
	/// value; a blend of 0.2 with offset 0.3 goes to 0.5. The coroutine returns at once and does
	/// not wait for the tween.
	/// </summary>
	public IEnumerator AdvanceTimeVisuals(float offset, float duration)
	{
		if(_dayTimeVisualsTweener != null)
			_dayTimeVisualsTweener.Complete();


		_dayTimeVisualsTweener = HOTween.To(
			this,
			duration,
			new TweenParms()
			.Id("DayTimeVisuals")
			.Prop("DayTimeBlendValue", offset, true)
			.AutoKill(true)
			.Ease(EaseType.Linear)
		);

		yield break;
	}
	
	/// <summary>
	/// Resetting the blend to 0 shows the current slot fully before the sky sprites and LUTs are
	/// swapped to the new current and next pair.
	/// </summary>
	public void ApplyTimeOfDayChanges()
	{
		if(_extendedDebug.Logs)
			Debug.Log(string.Format("_TimeOfDay changed, applying resulting effects."), this);


		DayTimeBlendValue = 0.0f;


		ApplyDayTimeSkyVisuals();
		ApplyDayTimeLUT();


		TPSingleton<Logic>.Get().CurrentRoom.UpdateMyDayTimeAffectedContent();
	}

	public void ApplyDayTimeSkyVisuals()
	{
		SkyRenderer.sprite = SkySprites[_TimeOfDay];
		SkyBlendRenderer.sprite = SkySprites[_nextTimeOfDay];
	}

	public void ApplyDayTimeLUT()
	{
		DayTimeCamFilter.LutTexture = TPSingleton<Logic>.Get().CurrentRoom.GetDayTimeLUT(_TimeOfDay);
		DayTimeCamFilter.LutBlendTexture = TPSingleton<Logic>.Get().CurrentRoom.GetDayTimeLUT(_nextTimeOfDay);
		DayTimeCamFilter.BlendAmount = _dayTimeBlendValue;
	}
	/// <summary>
	/// This property is the target of the HOTween tween; each set pushes the value to both the LUT
	/// blend and the sky crossfade.
	/// </summary>
	public float DayTimeBlendValue
	{
		get { return _dayTimeBlendValue; }
		set
		{
			_dayTimeBlendValue = value;
			DayTimeCamFilter.BlendAmount = _dayTimeBlendValue;
			SkyBlendAmount = _dayTimeBlendValue;
		}
	}
	/// <summary>
	/// Crossfades the two sky layers so their alphas add up to 1: a value of 0.25 gives the current
	/// sky 0.75 and the next 0.25. Both alphas are clamped to the range 0 to 1, and the getter
	/// reads the blend layer's alpha.
	/// </summary>
	public float SkyBlendAmount
	{
		get { return SkyBlendRenderer.color.a; }
		protected set
		{
			SkyRenderer.color = new Color(SkyRenderer.color.r, SkyRenderer.color.g, SkyRenderer.color.b, Mathf.Clamp01(1.0f - value));
			SkyBlendRenderer.color = new Color(SkyBlendRenderer.color.r, SkyBlendRenderer.color.g, SkyBlendRenderer.color.b, Mathf.Clamp01(value));
		}
	}

	/// <summary>
	/// Turning the mask off also clears the filter's mask texture.
	/// </summary>
	public bool FireCampMaskEnabled
	{
		get { return _maskGenerator.enabled; }
		set
		{
			_maskGenerator.enabled = value;

			if(!value)
				DayTimeCamFilter.MaskTexture = null;
		}
	}
	#endregion

	#region Events.
	/// <summary>
	/// Starts the full, player-driven advance, which includes EndDay when slot 2 is reached.
	/// </summary>
	public void AdvanceTimeCallback()
	{
		if(_extendedDebug.Logs)
			TPDebug.Log("__________ADVANCING TIME__________", this);

		StartCoroutine(AdvanceTime());
	}

	/// <summary>
	/// Reapplies the blend to the filter and the sky, just as the DayTimeBlendValue setter does.
	/// </summary>
	public void OnDayTimeVisualsTweenerUpdate()
	{
		DayTimeCamFilter.BlendAmount = _dayTimeBlendValue;
		SkyBlendAmount = _dayTimeBlendValue;
	}
	#endregion

	#region Localize.
	/// <summary>
	/// Assigning the value to itself reruns the setter, so the day label is localized again.
	/// </summary>
	private void OnLocalize()
	{
		_DayNumber = _DayNumber;
	}
	#endregion

	#region Debug dev inputs.
	/// <summary>
	/// Keypad plus raises the day number through its setter.
	/// </summary>
	protected override void DebugInputs()
	{
		base.DebugInputs();
		
		if(Input.GetKeyDown(KeyCode.KeypadPlus))
			_DayNumber++;
	}
	#endregion
}
