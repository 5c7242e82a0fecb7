/*
 * Models a camp character on top of LivingEntity. Each character has skills, five killing states,
 * a level with xp, opinions of others and traits, and most changes are written through into a
 * SavedData_Character. Awake registers the instance in the static __Characters list and builds its
 * pose visuals. Load may then replace the save object, and Init builds the runtime skills, states,
 * levels, opinions and traits from whatever _SavedData holds at that point. Overnight work runs in
 * two passes: ComputeAllNightStatesOffsets accumulates pending deltas, then
 * ApplyAllNightStatesEffects commits them. Deferred deaths wait in __justDeceasedCharacters and
 * are finalized one per CheckForRecentlyDeceasedCharacters call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;
using System.Xml.Serialization;

public class CharacterEntity : LivingEntity
{
	//Const
	protected const int __MAX_LEVEL = 100;

	//Inspector
	//Skills
	[SerializeField] private int _nbUnlockedTraitsOnStart = 2;
	/// <summary>
	/// Skill template list that InitSkillsDict copies into _skills. The reference is set to null
	/// once the copy is done, so from then on _skills is the only skill source.
	/// </summary>
	[SerializeField] private DataCharacterSkills _dataCharacterSkills = null;
	[SerializeField] private DataSkillValueToValueTable _dataAPsForAgilitySkillValue = null;
	/// <summary>
	/// Maps the Intelligence original value to the number of skill points granted per level.
	/// SkillPointsToDistributePerLevel reads it and rounds the result.
	/// </summary>
	[SerializeField] private DataSkillValueToValueTable _dataLevelUpSkillPointsForIntelligenceSkillValue = null;
	//Relationship
	[SerializeField] private DataCharacterOpinions _dataCharacterOpinions = null;
	/// <summary>
	/// Depression-to-fail-odds table. It backs _DepressionCoopActionOpinionFailChances and is the
	/// middle case of GetDepressionCoopActionOpinionFailChancesForValue.
	/// </summary>
	[SerializeField] private DataSkillValueToValueTable _dataOpinionFailOddsForDepressionValue = null;
	/// <summary>
	/// Chosen instead when the average relationship is above the y component of
	/// __CAMPACTIONBONUS_RELATIONSHIP_THRESHOLD_CHANGE_TABLE.
	/// </summary>
	[SerializeField] private DataSkillValueToValueTable _dataOpinionFailOddsForDepressionValueGood = null;
	/// <summary>
	/// Chosen when the average relationship is below that threshold's x component.
	/// </summary>
	[SerializeField] private DataSkillValueToValueTable _dataOpinionFailOddsForDepressionValueBad = null;
	//Traits
	[SerializeField] private DataCharacterTraits _dataCharacterTraits = null;


	//Tooltips datas
	[SerializeField] private DataValueToColorTable _dataTooltipsSkillValueToColor = null;
	/// <summary>
	/// Colors the state percentage in state tooltips and in GetColoredStateValue; the skill table
	/// above does the same for skill values.
	/// </summary>
	[SerializeField] private DataValueToColorTable _dataTooltipsStateValueToColor = null;

	//Level & skillpoints
	private float _xp;
	/// <summary>
	/// The _Xp, _Level and _SkillPointsToDistribute setters mirror each new value into _SavedData.
	/// Writes must therefore go through the properties; assigning a backing field directly leaves
	/// the save object out of date.
	/// </summary>
	public float _Xp { get { return _xp; } protected set { _xp = value; _SavedData.CharXp = _xp; } }

	private int _level;
	public int _Level { get { return _level; } protected set { _level = value; _SavedData.CharLvl = _level; } }

	private int _skillPointsToDistribute;
	public int _SkillPointsToDistribute { get { return _skillPointsToDistribute; } protected set { _skillPointsToDistribute = value; _SavedData.SkillPointsToDistribute = _skillPointsToDistribute; } }

	/// <summary>
	/// Per-state tables that map a state value to a localization key, read by GetStateTextRecap.
	/// </summary>
	[SerializeField] private DataValueToStringTable _dataHungerTextRecap = null;
	[SerializeField] private DataValueToStringTable _dataFatigueTextRecap = null;
	[SerializeField] private DataValueToStringTable _dataSicknessTextRecap = null;
	[SerializeField] private DataValueToStringTable _dataInjuryTextRecap = null;
	[SerializeField] private DataValueToStringTable _dataDepressionTextRecap = null;

	//States
	protected KillingState _hungerState;
	protected KillingState _fatigueState;
	protected KillingState _sicknessState;
	protected KillingState _injuryState;
	protected KillingState _depressionState;


	/// <summary>
	/// Pending overnight deltas. ComputeNightStatesOffsets adds to them with +=, so repeated calls
	/// stack. ApplyNightStatesEffects commits and then zeroes them, and InitStates also zeroes
	/// them.
	/// </summary>
	public float _HungerPostNightOffset { get; protected set; }
	public float _FatiguePostNightOffset { get; protected set; }
	public float _SicknessPostNightOffset { get; protected set; }
	public float _InjuryPostNightOffset { get; protected set; }
	public float _DepressionPostNightOffset { get; protected set; }

	/// <summary>
	/// True while this character can still receive food during food sharing. PrepareForFoodSharing
	/// sets it and SetCantEat clears it.
	/// </summary>
	public bool _CanEat { get; protected set; }
	/// <summary>
	/// Gauges shown while food is shared. Feed tweens the hunger gauge, so that gauge must be
	/// assigned before Feed runs. Feed creates the sickness gauge itself when sickness changes.
	/// </summary>
	public CharacterStateGauge ShareTheFoodHungerGauge { get; set; }
	public CharacterStateGauge ShareTheFoodSicknessGauge { get; set; }

	//Skills
	protected Dictionary<string, DataCharacterSkill> _skills = new Dictionary<string, DataCharacterSkill>();

	//Opinions
	protected Dictionary<string, DataCharacterOpinion> _opinions = new Dictionary<string, DataCharacterOpinion>();

	//Deaths backup
	public static List<CharacterEntity> __justDeceasedCharacters { get; protected set; }

	//Saved data
	public SavedData_Character _SavedData { get; protected set; }

	//Slots
	protected CampEntitySlot _currentSlot = null;
	/// <summary>
	/// Slot the character occupies. Assigning it releases the old slot, claims the new one and
	/// records its id in the save data. It also re-parents the character and applies the slot's
	/// position, pose, direction, sorting order and scale.
	/// </summary>
	public CampEntitySlot CurrentSlot
	{
		get
		{
			return _currentSlot;
		}
		set
		{
			//Make sure that the slot switched
			if(_currentSlot == value)
				return;

			//If first assignment, relase old slot
			if(_currentSlot != null)
			{
				// The slot being left is released. If a send-to order exists, and the owner of
				// that slot is active and has an action, the order's target becomes that owner's
				// name.
				_currentSlot.AssignedCharacter = null;

				//Retarget send to last entity action to the new one if it's active
				if(SendToLastEntityAction != null)
					if(_currentSlot.OwnerEntity.gameObject.activeInHierarchy && _currentSlot.OwnerEntity._Action != null)
						SendToLastEntityAction.TargetEntityId = _currentSlot.OwnerEntity.name;
			}

			//Switch slot
			_currentSlot = value;

			//If false slot setter, auto update char position
			if(_currentSlot != null)
			{
				//If true slot setter, go on
				_currentSlot.AssignedCharacter = this;
				// The stored slot id is what the save data uses for placement; a null slot stores
				// an empty id in the branch below.
				_SavedData.SlotId = _currentSlot._Id;

				// Parenting to the owning entity makes the character move with it. The z position
				// comes from the slot's _CharacterZPos rather than from the slot transform.
				transform.parent = _currentSlot.OwnerEntity.transform;
				transform.position = new Vector3(_currentSlot.transform.position.x, _currentSlot.transform.position.y, _currentSlot._CharacterZPos);

				// The pose must be set before the sprite lines below, because _CharacterSprite
				// reads the object of the current pose. Doing the sprite lines first would change
				// the previous pose's sprite instead.
				CurrentPose = _currentSlot._CharacterPose;
				CurrentDirection = _currentSlot._CharacterDirection;
				_CharacterSprite.SortingOrder = _currentSlot.ContentDisplayLayer;

				_CharacterSprite.transform.localScale = _currentSlot._CharacterScale;
			}
			else
			{
				// Without a slot, the character stays under its current parent and is snapped to
				// that parent's origin.
				_SavedData.SlotId = string.Empty;

				transform.localPosition = Vector3.zero;
			}
		}
	}
	//Save per day basis
	protected CampEntitySlot _slotBackup = null;

	//Characters container
	public static List<CharacterEntity> __Characters;

	//Hierarchy parents
	[SerializeField] protected Transform VisualsContainerTR;

	//Characters poses
	[SerializeField] public GameObject[] PosesGOs;
	protected E_CharacterPose _currentPose;
	/// <summary>
	/// Switching pose hides the object for the old pose and shows the one for the new pose.
	/// PosesGOs is indexed by TPHelpers.EnumAsIndex of the pose. Error is ignored, so the current
	/// pose stays, and null entries are skipped.
	/// </summary>
	public E_CharacterPose CurrentPose
	{
		get
		{
			return _currentPose;
		}
		set
		{
			if(value == E_CharacterPose.Error)
				return;

			//Disable current pose assigned
			int index = TPHelpers.EnumAsIndex(_currentPose);
			if(index != -1 && PosesGOs.Length > index && PosesGOs[index] != null)
				PosesGOs[index].SetActive(false);

			//Change pose
			_currentPose = value;

			//Enable new pose
			index = TPHelpers.EnumAsIndex(_currentPose);
			if(PosesGOs.Length > index && PosesGOs[index] != null)
				PosesGOs[index].SetActive(true);
		}
	}
	/// <summary>
	/// Renderer of the active pose object, used for the fire camp flicker. It returns null when the
	/// pose index lies past the end of PosesGOs.
	/// </summary>
	public Renderer CurrentPoseRenderer
	{
		get
		{
			int index = TPHelpers.EnumAsIndex(_currentPose);
			if(PosesGOs.Length > index)
				return PosesGOs[index].GetComponent<Renderer>();

			return null;
		}
	}

	//Direction
	public E_CharacterDirection CurrentDirection
	{
		set
		{
			// Direction is shown by mirroring. Left makes the x scale negative and any other
			// direction makes it positive, with the magnitude kept, so setting the same direction
			// twice does not flip the sprite back.
			if(value == E_CharacterDirection.Left)
				transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
			else
				transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
		}
	}

	//Sprite of the current pose
	public Uni2DSprite _CharacterSprite
	{
		get
		{
			// Sprite of the object for the current pose; it follows CurrentPose, so read it after
			// setting the pose.
			return PosesGOs[TPHelpers.EnumAsIndex(CurrentPose)].GetComponent<Uni2DSprite>();
		}
	}
	/// <summary>
	/// Clamps the index with Mathf.Clamp, then returns the Uni2DSprite of that pose object. The
	/// enum overload below converts the pose through TPHelpers.EnumAsIndex.
	/// </summary>
	public Uni2DSprite GetCharacterSpriteForPose(int index)
	{
		index = Mathf.Clamp(index, 0, PosesGOs.Length);
		return PosesGOs[index].GetComponent<Uni2DSprite>();
	}
	public Uni2DSprite GetCharacterSpriteForPose(E_CharacterPose pose)
	{
		return GetCharacterSpriteForPose(TPHelpers.EnumAsIndex(pose));
	}

	//Order in camp
	public CA_SendToCampEntity SendToLastEntityAction = null;

	//Drag behaviour
	protected bool _simulateDrag = false;
	/// <summary>
	/// Simulated drag mode, in which the drag follows the pointer without a button held. Setting it
	/// starts or ends the drag. The change is ignored when the value is the same or while a popup
	/// is visible, so a drag can neither begin nor end under a popup.
	/// </summary>
	public bool SimulateDrag
	{
		get
		{
			return _simulateDrag;
		}
		set
		{
			if(_simulateDrag == value || Logic.Get(false).IsAnyPopupVisible)
				return;

			_simulateDrag = value;

			if(_simulateDrag)
				StartDrag();
			else
				EndDrag();
		}
	}

	//Drag & drop
	protected GameObject _dragNDropGhostGO = null;

	//Camp actions results visuals
	public Animator CActionResultAnimator = null;

	//Debug
	[Serializable]
	public class CharacterEntityDebug
	{
		public enum E_StateDebug
		{
			Hunger,
			Fatigue,
			Sickness,
			Injury,
			Depression
		}

		public E_StateDebug StateToEdit = E_StateDebug.Hunger;
		public float StateValue = 10;

		public string SkillId = "Strength";
		public float SkillValueOffset = 10;
		public float SkillXpOffset = 50;

		public float XpOffset = 3;
		public int LevelOffset = 1;

		public float TraitXpOffset = 50;
		public string TraitId = "Hunger_State_Up_Mult_Down";
		public string OpinionOtherCharacterId = "Alejandro";
		public float OpinionOffset = 30;
	}
	public CharacterEntityDebug CustomDebug;

	//Base inspector data
	public string PortraitSpritename = "placeholder";
	public string PortraitLockedSpritename = "placeholder";

	//Defines the characters default color
	public Color Color = Color.white;

	//Color
	protected static float _uni2DSprtFadePercentage01;
	/// <summary>
	/// Vertex color saved by BackupTint and put back by RestoreTint around food sharing.
	/// </summary>
	protected Color _tintBackup;




	/// <summary>
	/// Runs before Init. It registers this instance in the shared lists, creates an empty save
	/// object unless one is already set, and instantiates the pose and result visuals.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		// The cheat flag starts off, so the state setters work normally.
		Cheat_statesCantChange = false;

		if(__Characters == null)
			__Characters = new List<CharacterEntity>();

		// The index passed to CharSlot just below is the position this character was just given in
		// __Characters, so registration order decides it.
		__Characters.Add(this);

		if(_SavedData == null)
			_SavedData = new SavedData_Character();

		CharSlot.AssignCharacterToNonNullableSlots(this, __Characters.Count - 1);

		if(__justDeceasedCharacters == null)
			__justDeceasedCharacters = new List<CharacterEntity>();

		// InitGraphs replaces the pose prefab references with instances, so it has to run before
		// anything shows a pose or reads _CharacterSprite.
		InitGraphs();

		_simulateDrag = false;
	}
	protected override void Start()
	{
		base.Start();
	}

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
		// The ghost follows the pointer in simulated drag. It also follows while slot picking is
		// active for this character and the camera is scrolling.
		base.LateUpdate();

		//Check if entity is currently dragged then UPDATE
		if(_simulateDrag || (CampEntitiesSlotsManager.Get(false)._SlotPickingMode && CampEntitiesSlotsManager.Get(false)._SlotPickingCharacter == this && ParallaxScrollingCam.Get(false)._IsScrolling))
			UpdateDrag();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
	}
	protected override void OnDisable()
	{
		base.OnDisable();
	}

	/// <summary>
	/// Builds runtime data from _SavedData, so Load must be called before this for loaded values to
	/// take effect.
	/// </summary>
	public override void Init()
	{
		base.Init();

		// Clearing _IsDeathFinalized lets FinalizeDeath run for this character later, since that
		// method returns at once while the flag is set.
		_IsDeathFinalized = false;

		//Order is important here, as skills are used to compute traits, opinions and traits are used to init states

		//Skills
		InitSkillsDict();

		//States
		InitStates();

		//Level & skillpoints
		InitLevels();

		//Opinions
		InitOpinionsDict();

		//Traits
		InitTraits();
	}
	/// <summary>
	/// Replaces the save object wholesale. Nothing is read from it until Init runs, and after that
	/// the property and state setters write into this loaded object.
	/// </summary>
	public void Load(SavedData_Character loadedData)
	{
		//Copy data
		_SavedData = loadedData;
	}

	/// <summary>
	/// The base hook does nothing here; handlers are attached per pose object by the overload
	/// below, which InitGraphs calls.
	/// </summary>
	protected override void SetupEventsTriggers()
	{
		//Nothing
	}
	/// <summary>
	/// Attaches this character's click, hover and drag handlers to the UIEventTrigger on a pose
	/// object. Each handler is added only when an equal delegate is not already registered, so
	/// calling this again on the same object does not double the callbacks.
	/// </summary>
	protected void SetupEventsTriggers(Transform target)
	{
		UIEventTrigger triggerTarget = target.GetComponent<UIEventTrigger>();

		//OnClick
		EventDelegate del1 = new EventDelegate(OnClick);
		if(!triggerTarget.onClick.Contains(del1))
			triggerTarget.onClick.Add(del1);

		//onHoverOver
		EventDelegate del2 = new EventDelegate(OnHoverOver);
		if(!triggerTarget.onHoverOver.Contains(del2))
			triggerTarget.onHoverOver.Add(del2);

		//onHoverOut
		EventDelegate del3 = new EventDelegate(OnHoverOut);
		if(!triggerTarget.onHoverOut.Contains(del3))
			triggerTarget.onHoverOut.Add(del3);

		//OnDragOut
		EventDelegate del4 = new EventDelegate(OnDragOut);
		if(!triggerTarget.onDragOut.Contains(del4))
			triggerTarget.onDragOut.Add(del4);

		//OnDragOver
		EventDelegate del5 = new EventDelegate(OnDragOver);
		if(!triggerTarget.onDragOver.Contains(del5))
			triggerTarget.onDragOver.Add(del5);

		//OnDragStart
		EventDelegate del7 = new EventDelegate(OnDragStart);
		if(!triggerTarget.onDragStart.Contains(del7))
			triggerTarget.onDragStart.Add(del7);

		//OnDrag
		EventDelegate del8 = new EventDelegate(OnDrag);
		if(!triggerTarget.onDrag.Contains(del8))
			triggerTarget.onDrag.Add(del8);

		//OnDragEnd
		EventDelegate del9 = new EventDelegate(OnDragEnd);
		if(!triggerTarget.onDragEnd.Contains(del9))
			triggerTarget.onDragEnd.Add(del9);
	}

	/// <summary>
	/// The static lists outlive any single instance, so they are emptied here to drop references to
	/// earlier characters; the list objects themselves are kept.
	/// </summary>
	public static void CleanLookupRefs()
	{
		if(__Characters != null)
			__Characters.Clear();

		if(__justDeceasedCharacters != null)
			__justDeceasedCharacters.Clear();
	}
	/// <summary>
	/// Looks characters up by GameObject name, not by the display _Name. With onlyIfAlive set, a
	/// dead character and a missing one both give null; without it a dead character is still
	/// returned.
	/// </summary>
	public static CharacterEntity GetCharacter(string id, bool onlyIfAlive = false)
	{
		//Not available if no characters in the Game
		if(__Characters == null)
			return null;

		//Find character with good id
		CharacterEntity character = __Characters.Find(c => c.name == id);

		//Return if not looking for alive cheraracters only
		if(!onlyIfAlive)
			return character;

		//Return null if did not find character, or if the character is not alive
		return character == null || character._IsDead ? null : character;
	}
	/// <summary>
	/// Walks backwards from current until it reaches a living character, wrapping from index 0 to
	/// the last entry. The loop only stops on a living character, so at least one must exist.
	/// Current itself comes back if it is the only one alive. If current is not in the list,
	/// FindIndex gives -1, which wraps straight to the last entry.
	/// </summary>
	public static CharacterEntity GetPreviousLivingCharacter(CharacterEntity current)
	{
		//Not available if no characters in the Game
		if(__Characters == null)
			return null;

		//Find current index
		int newIndex = __Characters.FindIndex(c => current == c);

		//Keep looping until previous living character is found
        CharacterEntity newChar;
        do
        {
            if (--newIndex < 0)
                newIndex = __Characters.Count - 1;

            newChar = __Characters[newIndex];

        } while(newChar._IsDead);

        //Return
        return newChar;
    }
	/// <summary>
	/// Forward mirror of the previous search, wrapping from the last entry to 0. For a current that
	/// is not in the list, -1 becomes 0, so the search starts at the first entry.
	/// </summary>
	public static CharacterEntity GetNextLivingCharacter(CharacterEntity current)
	{
		//Not available if no characters in the Game
		if(__Characters == null)
			return null;

		//Find current index
		int newIndex = __Characters.FindIndex(c => current == c);

		//Keep looping until next living character is found
        CharacterEntity newChar;
        do
        {
            if (++newIndex > __Characters.Count - 1)
                newIndex = 0;

            newChar = __Characters[newIndex];

        } while(newChar._IsDead);

        //Return
        return newChar;
    }

	public override void LoadPotentialSavedCActionsInfo()
	{
		//Nothing
	}

	//Bio
	public string _Biography
	{
		get
		{
			// The biography comes from localization, using the key CharacterBio_ followed by the
			// GameObject name.
			return Localization.Get("CharacterBio_" + name);
		}
	}

	//We want to display the Name not the name
	public override string _Name
	{
		get
		{
			// Returns the Name member instead of the GameObject name, so logs and tooltips show
			// Name.
			return Name;
		}
	}

	//Overnight unlock a trait system
	public string _ContaminatedCharacter { get; protected set; }

	//Camera autoscroll
	protected IEnumerator AutoScrollCamTo()
	{
		//Check
		if(ParallaxScrollingCam.Get(false)._IsAutoScrolling || Logic.Get(false).IsAnyPopupVisible || _IsDead || DayManager.Get(false)._AdvancingTime)
			yield break;

		// The HUD is hidden for the duration of the scroll and shown again once the AutoScrollTo
		// coroutine finishes. The checks above skip the whole move when an autoscroll is already
		// running, a popup is open, the character is dead or time is advancing.
		Logic.Get(false).EnableHUD(false);

		//Play sound
		SoundManager.Get(false).PlayCamSwipeInSound();

		//Scroll the cam
		yield return StartCoroutine(ParallaxScrollingCam.Get(false).AutoScrollTo(_transform.position.x, 0.3f, false, true));

		Logic.Get(false).EnableHUD(true);
	}
	/// <summary>
	/// Runs the scroll coroutine on the character itself. A null target is logged; an inactive
	/// character is skipped without a log, since an inactive GameObject cannot start coroutines.
	/// </summary>
	public static void AutoScrollCamToCharacter(CharacterEntity character)
	{
		if(character == null)
		{
			TPDebug.LogError("Can't AutoScrollCamToCharacter if target is null! Aborting...");
			return;
		}

		if(!character.gameObject.activeInHierarchy)
			return;

		//Start the camera move
		character.StartCoroutine(character.AutoScrollCamTo());
	}
	/// <summary>
	/// Index-based variant over __Characters; an out-of-range index is logged and ignored.
	/// </summary>
	public static void AutoScrollCamToCharacter(int index)
	{
		if(index < 0 || index >= __Characters.Count)
		{
			TPDebug.LogError("Can't AutoScrollCamToCharacter if index is out of bounds! Aborting...");
			return;
		}

		AutoScrollCamToCharacter(__Characters[index]);
	}
	/// <summary>
	/// Focuses a character by roster index, in order of priority. An open character sheet switches
	/// to this character. Otherwise an open use-item popup is retargeted. Otherwise the camera
	/// scrolls to the character. Null or dead entries do nothing.
	/// </summary>
	public static void FocusCharacter(int index)
	{
		if(index < 0 || index >= __Characters.Count)
		{
			TPDebug.LogError("Can't FocusCharacter if index is out of bounds! Aborting...");
			return;
		}

		if(__Characters[index] == null || __Characters[index]._IsDead)
			return;

		//Character sheet popup is opened => focus
		if(Logic.Get(false).CharacterSheetPopup.Visible)
		{
			Logic.Get(false).CharacterSheetPopup.SetContent(__Characters[index]);
		}
		//Use item on character popup is opened => focus
		else if(Logic.Get(false).UseItemPopup.Visible)
		{
			// The use-item popup receives the second entry of this character's GetActions list.
			Logic.Get(false).UseItemPopup.SetContent(__Characters[index].GetActions()[1]);
		}
		//No popup opened => autoscroll
		else
		{
			AutoScrollCamToCharacter(__Characters[index]);
		}
	}

	//Cheaty cheaty behaviour
	public bool Cheat_statesCantChange { get; set; }

	//Death
	protected void DisableEntity()
	{
		// Marks the character dead and finalized at once, with no popup, log or sound. InitStates
		// uses this for characters saved with a maxed state, and FinalizeDeath uses it before
		// giving its own feedback.
		_IsDead = true;
		_IsDeathFinalized = true;

		_collidersContainerTR.gameObject.SetActive(false);

		// Colliders are turned off first so the character stops receiving pointer hits. Clearing
		// the slot then frees it for others and stores an empty slot id.
		CurrentSlot = null;

		gameObject.SetActive(false);
	}
	/// <summary>
	/// The base death hook finalizes immediately while camp actions are executing; otherwise the
	/// death is deferred.
	/// </summary>
	protected override void OnDeath()
	{
		OnDeath(DayManager.Get(false)._ExecutingCampActions);
	}
	/// <summary>
	/// With instantaneous false, the character is queued for CheckForRecentlyDeceasedCharacters;
	/// with true, FinalizeDeath runs now.
	/// </summary>
	public void OnDeath(bool instantaneous)
	{
		//False if at the bedroom after the end of day
		if(!instantaneous)
			__justDeceasedCharacters.Add(this);
		//True if before the end of day at the camp
		else
			FinalizeDeath();
	}
	/// <summary>
	/// A second call does nothing because of _IsDeathFinalized. The method removes the character
	/// from the deferred queue and disables it. It then flushes the effects log, writes a death
	/// entry and shows the result popup with text keyed by State_Kill_Desc_ plus _DeathCause.
	/// Finally it plays a sound and reports the death to Steam stats and Unity Analytics when those
	/// are present.
	/// </summary>
	public void FinalizeDeath()
	{
		if(_IsDeathFinalized)
			return;

		if(__justDeceasedCharacters.Contains(this))
			__justDeceasedCharacters.Remove(this);

		DisableEntity();

		//Log
		EffectsLog.Get(false).Flush();
		EffectsLog.Get(false).AddEntry(_Name + " " + Localization.Get("IsDead") + ".");

		//Show result popup
		Logic.Get(false).ActionResultPopup.PrepareForCharacter(this, Localization.Get("DeathIsUnavoidable_caps"), _Name + " " + Localization.Get("State_Kill_Desc_" + _DeathCause) + "\n\n" + Localization.Get("DeathCharacterDesc"));
		Logic.Get(false).ActionResultPopup.Display();
		SoundManager.Get(false).PlayCharacterDeadSound();

		_IsDeathFinalized = true;

		//Analytics
		if(SteamStatsAndAchievements.Get(true))
			SteamStatsAndAchievements.Get(false).OnCharacterDied(_DeathCause);
		// The state values are read after DisableEntity and rounded to integers for the analytics
		// event.
		if(UnityAnalyticsIntegration.Get(true))
			UnityAnalyticsIntegration.Get(false).SendCharacterDeadEvent(_Name, DayManager.Get(false)._DayNumber, Mathf.RoundToInt(HungerStateValue), Mathf.RoundToInt(FatigueStateValue), Mathf.RoundToInt(SicknessStateValue), Mathf.RoundToInt(InjuryStateValue), Mathf.RoundToInt(DepressionStateValue));
	}
	/// <summary>
	/// Finalizes immediately, then waits frame by frame until the result popup closes, so a caller
	/// that yields on this resumes after the death message is dismissed.
	/// </summary>
	public IEnumerator OnDeathCoroutine()
	{
		OnDeath(true);

		//Wait for popup to close
		while(Logic.Get(false).ActionResultPopup.Visible)
			yield return null;
	}
	/// <summary>
	/// Finalizes one queued death per call, taking the oldest first, so draining the queue takes
	/// one call per queued death. Only an empty queue leads on to the game-over check.
	/// </summary>
	public static void CheckForRecentlyDeceasedCharacters()
	{
		//Start dead characters actions
		if(__justDeceasedCharacters.Count > 0)
			__justDeceasedCharacters[0].FinalizeDeath();
		//End of game check
		else
			CheckIfAllDead();
	}
	/// <summary>
	/// Game over requires every registered character to be both dead and finalized, so a queued
	/// death that is still pending keeps the game running. An empty roster passes the loop and also
	/// ends the game.
	/// </summary>
	public static bool CheckIfAllDead()
	{
		for(int i = 0; i < __Characters.Count; i ++)
		{
			if(!__Characters[i]._IsDead || !__Characters[i]._IsDeathFinalized)
				return false;
		}

		//Start game over phase
		Logic.Get(false).GameIsOver = true;

		return true;
	}

	/// <summary>
	/// Counts characters whose _IsDead is false, whether or not a death has been finalized.
	/// </summary>
	public static int __NbCharactersAlive
	{
		get
		{
			int res = 0;

			for(int i = 0; i < __Characters.Count; i ++)
			{
				if(!__Characters[i]._IsDead)
				{
					res ++;
				}
			}

			return res;
		}
	}

	/// <summary>
	/// Saves or restores this character's slot around the night. Restoring puts the saved slot back
	/// and clears the backup; a null backup takes the character out of its slot. Dead characters
	/// are left alone.
	/// </summary>
	public void BackupCampEntitySlot(bool restore)
	{
		if(_IsDead)
			return;

		if(restore)
		{
			CurrentSlot = _slotBackup;
			_slotBackup = null;
		}
		else
		{
			_slotBackup = CurrentSlot;
		}
	}
	/// <summary>
	/// Night setup and teardown for the roster. Going to the fire camp, living characters back up
	/// their slot and take the first default slot available. With night effects on, they also get
	/// that slot's masking layer, and on full-mask slots their pose renderer joins the fire flicker
	/// targets. Restoring puts the backed-up slots back and resets the layer to default.
	/// </summary>
	public static void BackupAllSlotsAndGoToFireCamp(bool restore, bool enableNightFx = true)
	{
		//Clear FireCamp flicker anim last targets remains
		if(!restore && enableNightFx)
			DayManager.Get(false).FireCampFlickerAnim._targetRenderers.Clear();

		// The flicker target list is cleared just above, but only when entering night with effects
		// on, so targets from a previous night are dropped before new ones are added.
		for(int i = 0; i < __Characters.Count; i ++)
		{
			if(__Characters[i]._IsDead)
				continue;

			//Restore
			if(restore)
			{
				__Characters[i].BackupCampEntitySlot(true);

				if(enableNightFx)
				{
					//Restore initial layer
					TPHelpers.SetLayerRecursively(__Characters[i].gameObject, Constants.__LAYER_DEFAULT);
				}
			}
			else
			{
				__Characters[i].BackupCampEntitySlot(false);

				//Add in first available slot, because we can't be sure that it's the 1st one (some may be disabled)
				Logic.Get(false).CampRoom.PlaceCharacterInFirstDefaultSlotAvailable(__Characters[i]);

				if(enableNightFx)
				{
					//Affect layer if needed
					int layer = __Characters[i].CurrentSlot._MaskingLayer;
					if(layer != -1)
					{
						TPHelpers.SetLayerRecursively(__Characters[i].gameObject, layer);
					}

					// CurrentSlot here is the fire camp slot just assigned. The renderer read here
					// belongs to the pose that slot just activated.
					if(DayManager.Get(false).FireCampFlickerAnim != null && __Characters[i].CurrentSlot._MaskingType == E_MaskingType.FullMask)
						DayManager.Get(false).FireCampFlickerAnim._targetRenderers.Add(__Characters[i].CurrentPoseRenderer);
				}
			}
		}
	}

	//Visuals
	private void InitGraphs()
	{
		//Error
		if (VisualsContainerTR == null)
		{
			TPDebug.LogError ("InitGraphs() problem => VisualsContainerTR is null. Aborting..", this);
			return;
		}

		//Pose
		for(int i = 0; i < PosesGOs.Length; i ++)
		{
			// Each non-null pose prefab in PosesGOs is replaced by its own instance. The instance
			// is parented under VisualsContainerTR at unit scale and zero local position, wired
			// for input and hidden; CurrentPose later shows one of them. Null entries stay null.
			if(PosesGOs[i] != null)
            {
                PosesGOs[i] = Instantiate(PosesGOs[i]) as GameObject;

                PosesGOs[i].transform.parent = VisualsContainerTR;
                PosesGOs[i].transform.localScale = new Vector3(1, 1, 1);
                PosesGOs[i].transform.localPosition = Vector3.zero;

                SetupEventsTriggers(PosesGOs[i].transform);

                PosesGOs[i].SetActive(false);
            }
		}

		//CActions results visuals
		CActionResultAnimator = (Instantiate(CActionResultAnimator.gameObject) as GameObject).GetComponent<Animator>();
		// The result animator reference is swapped for an instance in the same way and then placed
		// by SetupCActionResultAnimator.
		SetupCActionResultAnimator();
	}
	/// <summary>
	/// Parents the result animator under the visuals container at unit scale and zero local
	/// position, and deactivates it.
	/// </summary>
	public void SetupCActionResultAnimator()
	{
		CActionResultAnimator.transform.parent = VisualsContainerTR;
		CActionResultAnimator.transform.localScale = new Vector3(1, 1, 1);
		CActionResultAnimator.transform.localPosition = Vector3.zero;
		CActionResultAnimator.gameObject.SetActive(false);
	}

	//Saved data
	public string _Portrait
	{
		// Dead characters show the locked portrait name.
		get
		{
			return _IsDead ? PortraitLockedSpritename : PortraitSpritename;
		}
	}

	//Drag behaviour
	public void StartDrag()
	{
		// Dragging is refused while time advances, while an action result is shown outside the
		// camp, while slot picking is already active, or while a popup is visible.
		if(DayManager.Get(false)._AdvancingTime || EffectsLog.Get(false)._DisplayingActionResultOutsideCamp || EffectsLog.Get(false)._DisplayingActionResultOutsideCamp || CampEntitiesSlotsManager.Get(false)._SlotPickingMode || Logic.Get(false).IsAnyPopupVisible)
			return;

		if(_extendedDebug.Logs)
			TPDebug.Log("StartDrag", this);

		SoundManager.Get(false).PlayDragSound();

		// Slot picking mode takes this character as the picker, and the current slot's owner
		// forces its HUD slots on. This reads CurrentSlot.OwnerEntity, so the character must be in
		// a slot.
		CampEntitiesSlotsManager.Get(false).EnableCharacterSlotPickingMode(this);
		CurrentSlot.OwnerEntity.ForceHUDSlotsActivation(true);

		//Copy current pose & 60% alpha
		int poseId = TPHelpers.EnumAsIndex(E_CharacterPose.Standing);
		// The ghost is a fresh copy of the Standing pose object, whatever pose is active, at 60%
		// alpha on the Camp_Slots sorting layer. Its collider is disabled so it takes no pointer
		// hits while it follows the cursor. It has no parent and is destroyed in EndDrag.
		if(PosesGOs.Length > poseId && PosesGOs[poseId] != null)
		{
			_dragNDropGhostGO = Instantiate(PosesGOs[poseId]) as GameObject;
			_dragNDropGhostGO.transform.localScale = new Vector3(1, 1, 1);

            _dragNDropGhostGO.GetComponent<Collider2D>().enabled = false;

            var ghostSprt = _dragNDropGhostGO.GetComponent<Uni2DSprite>();

            ghostSprt.VertexColor = new Color(1, 1, 1, 0.6f);
			ghostSprt.SortingLayerName = "Camp_Slots";
			ghostSprt.SortingOrder = 1;
            
			_dragNDropGhostGO.SetActive(true);
		}

		// The HUD stays hidden until EndDrag shows it again.
		Logic.Get(false).EnableHUD(false);
	}
	public void UpdateDrag()
	{
		if(DayManager.Get(false)._AdvancingTime || EffectsLog.Get(false)._DisplayingActionResultOutsideCamp)
			return;

		Vector3 mousePos;
		// ScreenToWorldPoint takes a distance from the camera. Passing minus the camera's z puts
		// the point on the plane z = 0: with the camera at z = -10, the distance is 10. The ghost
		// then keeps the character sprite's z.
		mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));

		if(_dragNDropGhostGO != null)
			_dragNDropGhostGO.transform.position = new Vector3(mousePos.x, mousePos.y, _CharacterSprite.transform.position.z);
	}
	/// <summary>
	/// Ends a drag. It reads the object the touch last reached, destroys the ghost and leaves slot
	/// picking mode. It then either moves into that slot or plays the fail sound, and turns the HUD
	/// back on in both cases.
	/// </summary>
	public void EndDrag()
	{
		if(DayManager.Get(false)._AdvancingTime || EffectsLog.Get(false)._DisplayingActionResultOutsideCamp)
			return;

		if(_extendedDebug.Logs)
			TPDebug.Log("EndDrag", this);

		//Get infos
		CampEntitySlot finalSlot = null;
		// Only a CampEntitySlot component on UICamera.currentTouch.last counts as a drop target;
		// releasing anywhere else leaves finalSlot null.
		if(UICamera.currentTouch != null)
		{
			if(UICamera.currentTouch.last != null)
				finalSlot = UICamera.currentTouch.last.GetComponent<CampEntitySlot>();
		}

		//Destroy ghost model
		Destroy(_dragNDropGhostGO);
		_dragNDropGhostGO = null;

		CampEntitiesSlotsManager.Get(false).EnableCharacterSlotPickingMode(null);

		if(finalSlot != null)
		{
			SoundManager.Get(false).PlayDropSound();

			//Exchange
			if(finalSlot.AssignedCharacter != null && finalSlot.AssignedCharacter != this)
			{
				// Swap order: this character first leaves its slot, which frees it. The occupant
				// then moves into that freed slot, which releases the target slot, and this
				// character finally claims the target. If A sits in S1 and drops on S2 held by B,
				// B ends in S1 and A in S2. Dropping on its own slot changes nothing, because the
				// setter returns early.
				CampEntitySlot backupSlot = CurrentSlot;
				CurrentSlot = null;
				finalSlot.AssignedCharacter.CurrentSlot = backupSlot;
			}

			//Move
			CurrentSlot = finalSlot;
		}
		else
		{
			SoundManager.Get(false).PlayDropFailSound();
		}

		OnHoverOut();

		Logic.Get(false).EnableHUD(true);
	}

	/// <summary>
	/// Places the character in the first free slot of a camp entity found by id; a missing or
	/// inactive entity is ignored.
	/// </summary>
	public void SendToCampEntity(string targetEntityId)
	{
		CampEntity campEntity = Logic.Get(false).CampRoom.GetCampEntity(targetEntityId);

		if(campEntity == null || !campEntity.gameObject.activeInHierarchy)
			return;

		campEntity.PlaceCharacterInFirstSlotAvailable(this);
	}

	/// <summary>
	/// Viewport position of the top of the current pose sprite. It is the sprite position plus the
	/// renderer's bounds height, minus the pivot's y scaled by the sprite's local y scale. The
	/// result can be converted to NGUI space, and NameDisplayOffset is added after any conversion,
	/// so the offset is in whichever space is returned.
	/// </summary>
	public override Vector2 GetTop(bool nguiSpace = false, bool addDisplayOffset = false)
	{
		Uni2DSprite sprt = _CharacterSprite;
        SkinnedMeshRenderer drr = sprt.GetComponent<SkinnedMeshRenderer>();

		Vector2 screenSpace = (Vector2)Camera.main.WorldToViewportPoint(sprt.transform.position + new Vector3(0f, drr.bounds.size.y - (sprt.SpriteData.ScaledPivotCoords.y * sprt.transform.localScale.y), 0f));

		if(nguiSpace)
			screenSpace = Logic.Get(false).ViewportToNGUISpace(screenSpace);

		if(addDisplayOffset)
			screenSpace += NameDisplayOffset;

		return screenSpace;
	}
	/// <summary>
	/// Static form of the same top calculation for any Uni2DSprite, without the display offset.
	/// </summary>
	public static Vector2 GetUniSpriteTop(Uni2DSprite uniSprite, bool nguiSpace = false)
    {
        SkinnedMeshRenderer drr = uniSprite.GetComponent<SkinnedMeshRenderer>();

        Vector2 screenSpace = (Vector2)Camera.main.WorldToViewportPoint(uniSprite.transform.position + new Vector3(0f, drr.bounds.size.y - (uniSprite.SpriteData.ScaledPivotCoords.y * uniSprite.transform.localScale.y), 0f));

        if (nguiSpace)
            screenSpace = Logic.Get(false).ViewportToNGUISpace(screenSpace);

        return screenSpace;
    }

	//Color
	public void BackupTint()
	{
		_tintBackup = _CharacterSprite.VertexColor;
	}
	/// <summary>
	/// Overwrites the vertex color; call BackupTint first if RestoreTint should bring the earlier
	/// color back.
	/// </summary>
	public void Tint(Color tint)
	{
		_CharacterSprite.VertexColor = tint;
	}
	public void RestoreTint()
	{
		_CharacterSprite.VertexColor = _tintBackup;
	}
	/// <summary>
	/// Fades alpha from 1 to 0 over __FADE_DURATION, one step per frame; at a quarter of the
	/// duration, alpha is 0.75. The RGB values are kept. The current alpha lives in a static field
	/// that both fade coroutines write, so overlapping fades share it.
	/// </summary>
	public static IEnumerator FadeOutUni2DSprite(Uni2DSprite sprt, bool destroyAfter = false)
    {
        float t = 0f;

        _uni2DSprtFadePercentage01 = 1f;
        sprt.VertexColor = new Color(sprt.VertexColor.r, sprt.VertexColor.g, sprt.VertexColor.b, _uni2DSprtFadePercentage01);

        while (t < __FADE_DURATION)
        {
            t += Time.deltaTime;
            _uni2DSprtFadePercentage01 = Mathf.Clamp01(1f - (t / __FADE_DURATION));

            sprt.VertexColor = new Color(sprt.VertexColor.r, sprt.VertexColor.g, sprt.VertexColor.b, _uni2DSprtFadePercentage01);

            yield return null;
        }

		// Optionally destroys the sprite's GameObject once the fade loop ends.
		if (destroyAfter)
			Destroy(sprt.gameObject);

	}
	/// <summary>
	/// Sets sorting order 1 and alpha 0 before activating the sprite, so it appears from
	/// transparent. It then raises alpha to 1 over __FADE_DURATION.
	/// </summary>
	public static IEnumerator ActivateAndFadeInUni2DSprite(Uni2DSprite sprt)
    {
        float t = 0f;

        _uni2DSprtFadePercentage01 = 0f;
        sprt.SortingOrder = 1;
        sprt.VertexColor = new Color(sprt.VertexColor.r, sprt.VertexColor.g, sprt.VertexColor.b, _uni2DSprtFadePercentage01);

        sprt.gameObject.SetActive(true);

        while (t < __FADE_DURATION)
        {
            t += Time.deltaTime;
            _uni2DSprtFadePercentage01 = Mathf.Clamp01(t / __FADE_DURATION);

            sprt.VertexColor = new Color(sprt.VertexColor.r, sprt.VertexColor.g, sprt.VertexColor.b, _uni2DSprtFadePercentage01);

            yield return null;
        }
	}

	//Skills
	private void InitSkillsDict()
	{
		// Builds _skills from the template list. A saved entry is restored from its Vector2: x is
		// the original value and y the xp, the same order UpdateSkill stores them in. Otherwise a
		// fresh copy is randomized by InitSkill and written to the save data. When template ids
		// are duplicated, the first entry is kept.
		string id;
		Vector2 savedData;
		foreach(DataCharacterSkill data in _dataCharacterSkills.Skills)
		{
			id = data.Skill.name;

			if(_skills.ContainsKey(id))
				continue;

			//Add skill, initialized with saved data if available
			DataCharacterSkill newSkill;
			if(_SavedData.Skills.TryGetValue(id, out savedData))
			{
				newSkill = new DataCharacterSkill(data.Skill, savedData.x, savedData.y);
			}
			//OR init with data from the original skill
			else
			{
				newSkill = new DataCharacterSkill(data);

				//Skill init here is IMPORTANT as some skill values will modify the initial skill value, affecting traits and other future stuff
				InitSkill(newSkill);

				//And update saved data
				_SavedData.UpdateSkill(id, newSkill.GetOriginalValue(false), newSkill.GetXp());
			}

			_skills.Add(id, newSkill);
		}

		_dataCharacterSkills = null;
	}
	/// <summary>
	/// Only Learnable skills are randomized. Random.Range with integers excludes its upper bound,
	/// hence the + 1, so the offset is drawn inclusively from -__MAX_SKILL_RANDOM_VARIATION to
	/// +__MAX_SKILL_RANDOM_VARIATION.
	/// </summary>
	private void InitSkill(DataCharacterSkill skill)
	{
		if (skill.Skill._Type == E_SkillType.Learnable)
		{
			//Inits the value for the skills from -5 to +5
			skill.AddToValue(UnityEngine.Random.Range(-DataLookup.__MAX_SKILL_RANDOM_VARIATION, DataLookup.__MAX_SKILL_RANDOM_VARIATION + 1));
		}
	}

	/// <summary>
	/// The skill getters below share one contract. An unknown skill id returns -1 instead of
	/// throwing. Otherwise the value comes from the matching DataCharacterSkill method, and several
	/// of those take this character as context.
	/// </summary>
	public float GetSkillOriginalValue(string skillId, bool roundValue = false)
	{
		DataCharacterSkill skill;
		if(!_skills.TryGetValue(skillId, out skill))
			return -1;

		return skill.GetOriginalValue(roundValue);
	}
	public float GetSkillModifierValue(string skillId, bool roundValue = false)
	{
		DataCharacterSkill skill;
		if(!_skills.TryGetValue(skillId, out skill))
			return -1;

		return skill.GetModifier(this, roundValue);
	}
	public float GetSkillModifiedValue(string skillId, bool roundValue = false)
	{
		DataCharacterSkill skill;
		if(!_skills.TryGetValue(skillId, out skill))
			return -1;

		return skill.GetModifiedValue(this, roundValue);
	}
	public float GetSkillFinalValue(string skillId)
	{
		DataCharacterSkill skill;
		if(!_skills.TryGetValue(skillId, out skill))
			return -1;

		return skill.GetFinalValue(this);
	}
	public float GetSkillActionModifier(string skillId)
    {
        DataCharacterSkill skill;
        if (!_skills.TryGetValue(skillId, out skill))
            return -1;

        return skill.GetActionModifier(this);
    }
	public float GetSkillDisplayActionModifier(string skillId)
    {
        DataCharacterSkill skill;
        if (!_skills.TryGetValue(skillId, out skill))
            return -1;

        return skill.GetDisplayActionModifier(this);
    }

	/// <summary>
	/// Changes the original value and saves it with the current xp. The change is logged twice: a
	/// dynamic entry with the floored difference, and a localized line with the old and new values.
	/// A move from 12.4 to 14.9 logs a difference of 2. Unknown ids do nothing.
	/// </summary>
	public void AddToSkillValue(string skillId, float offset)
	{
		DataCharacterSkill skill;
		if(!_skills.TryGetValue(skillId, out skill))
			return;

		float originalVal = skill.GetOriginalValue(false);
		skill.AddToValue(offset);
		_SavedData.UpdateSkill(skillId, skill.GetOriginalValue(false), skill.GetXp());

		EffectsLog.Get(false).AddDynamicLogEntry(new DLE_SkillOffset(this, skill.Skill.name, Mathf.FloorToInt(skill.GetOriginalValue(false) - originalVal)));
        EffectsLog.Get(false).AddEntry(Localization.Format("LOG_SkillOffset", _Name, skill.Skill._Name, originalVal, skill.GetOriginalValue(false)));

	}

	public string GetSkillName(string skillId)
	{
		DataCharacterSkill skill;
		if(!_skills.TryGetValue(skillId, out skill))
			return "Error";

		return skill.Skill._Name;
	}

	/// <summary>
	/// Rolls Random.value * 100, a number from 0 to 100, against the modified skill value and
	/// succeeds when the roll is at or below it. A modified value of 65 succeeds about 65% of the
	/// time, and 100 or more always succeeds. The outcome is written to the effects log.
	/// </summary>
	public bool SkillCheck(string skillId)
	{
		DataCharacterSkill skill;
		if(!_skills.TryGetValue(skillId, out skill))
		{
			TPDebug.LogError(string.Format("Can't SkillCheck() for skillId \"{0}\" because this id doesn't exist! Aborting..", skillId), this);
			return false;
		}

		// A modified value of exactly -1 is treated as the not-found sentinel, and the check
		// fails.
		float skillVal = skill.GetModifiedValue(this);
		if(skillVal == -1)
		{
			TPDebug.LogError(string.Format("Can't SkillCheck() for skillId \"{0}\" because this id doesn't exist! Aborting..", skillId), this);
			return false;
		}

		Debug.Log("skillVal " + skillVal);

		float rdm = UnityEngine.Random.value * 100;

		Debug.Log("rdm " + rdm);

		bool res = rdm <= skillVal;

		EffectsLog.Get(false).AddEntry(string.Format("{0} {1}", Localization.Format("LOG_SkillCheck", _Name, skill.Skill._Name), Localization.Get(res ? "Success_caps" : "Fail_caps")));

		return res;
	}
	/// <summary>
	/// Runs the check and passes a one-element list holding this character to onSuccess or onFail;
	/// both delegates must be non-null.
	/// </summary>
	public void SkillCheckWithEffects(string skillId, Constants.CharacterTargetsDelegate onSuccess, Constants.CharacterTargetsDelegate onFail)
	{
		if(SkillCheck(skillId))
			onSuccess(new List<CharacterEntity>() { this });
		else
			onFail(new List<CharacterEntity>() { this });
	}
	/// <summary>
	/// Group check. Null entries are skipped, and a target missing the skill aborts the check with
	/// false. The roll is compared to the mean of the remaining modified values: 60 and 40 average
	/// 50, so the group succeeds when the 0-100 roll is at or below 50. An empty or all-null list
	/// fails without rolling.
	/// </summary>
	public static bool CommonSkillCheck(List<CharacterEntity> targets, string skillId)
	{
		float avgSkillVal = 0;
		DataCharacterSkill skill;
		float skillVal;
		int targetsCount = 0;
		string skillName = string.Empty;

		for(int i = 0; i < targets.Count; i ++)
		{
			if(targets[i] == null)
				continue;

			if(!targets[i]._skills.TryGetValue(skillId, out skill))
			{
				TPDebug.LogError(string.Format("Can't CommonSkillCheck() for skillId \"{0}\" on character \"{1}\" because this id doesn't exist! Aborting..", skillId, targets[i]._Name), targets[i]);
				return false;
			}

			skillVal = skill.GetModifiedValue(targets[i]);
			if(skillVal == -1)
			{
				TPDebug.LogError(string.Format("Can't CommonSkillCheck() for skillId \"{0}\" on character \"{1}\" because this id doesn't exist! Aborting..", skillId, targets[i]._Name), targets[i]);
				return false;
			}

			// The skill name shown in the log is taken from the first valid target.
			if(string.IsNullOrEmpty(skillName))
				skillName = skill.Skill._Name;

			avgSkillVal += skillVal;
			targetsCount ++;
		}

		if(targetsCount == 0)
			return false;

		avgSkillVal /= targetsCount;

		float rdm = UnityEngine.Random.value * 100;

		bool res = rdm <= avgSkillVal;

		EffectsLog.Get(false).AddEntry(string.Format("{0} {1}", Localization.Format("LOG_GroupSkillCheck", skillName), Localization.Get(res ? "Success_caps" : "Fail_caps")));

		return res;
	}
	/// <summary>
	/// Same as CommonSkillCheck, but the whole target list, nulls included, is handed to the chosen
	/// callback.
	/// </summary>
	public static void CommonSkillCheckWithEffects(List<CharacterEntity> targets, string skillId, Constants.CharacterTargetsDelegate onSuccess, Constants.CharacterTargetsDelegate onFail)
	{
		if(CommonSkillCheck(targets, skillId))
			onSuccess(targets);
		else
			onFail(targets);
	}

	/// <summary>
	/// Adds xp to a skill. AddToXp reports how many skill levels were crossed, and that many points
	/// are added to the skill value. One standard character xp gain follows, however many levels
	/// were crossed.
	/// </summary>
	public void AddToSkillXp(string skillId, float offset)
	{
		DataCharacterSkill skill;
		if(!_skills.TryGetValue(skillId, out skill))
			return;

		int levelOffsets = skill.AddToXp(this, offset);

		//The skill graph level ups :)
		if(levelOffsets > 0)
		{
			AddToSkillValue(skillId, levelOffsets);

			//Also win character level up xp
			GainStandardXp();
		}

		// Saved again here because AddToSkillValue only runs on a level up, while the xp changes
		// on every call.
		_SavedData.UpdateSkill(skillId, skill.GetOriginalValue(false), skill.GetXp());
	}

	public void SkillGainStandardXp(string skillId)
	{
		DataCharacterSkill skill;
		if(!_skills.TryGetValue(skillId, out skill))
			return;

		//If success, give some Xp
		SkillGainStandardXp(skill);
	}
	/// <summary>
	/// Same level-up handling as AddToSkillXp, except that DataCharacterSkill.GainStandardXp
	/// decides the xp amount.
	/// </summary>
	public void SkillGainStandardXp(DataCharacterSkill dataCharacterSkill)
	{
		if(dataCharacterSkill == null)
			return;

		if(_extendedDebug.Logs)
			TPDebug.Log(_Name + "'s " + dataCharacterSkill.Skill._Name + " skill gained standard Xp for being used.");

		//Only use modified value for skill check, then add standard Xp without modifications
		int levelOffsets = dataCharacterSkill.GainStandardXp(this);

		//The skill graph level ups :)
		if(levelOffsets > 0)
		{
			AddToSkillValue(dataCharacterSkill.Skill.name, levelOffsets);

			//Also win character level up xp
			GainStandardXp();
		}

		_SavedData.UpdateSkill(dataCharacterSkill.Skill.name, dataCharacterSkill.GetOriginalValue(false), dataCharacterSkill.GetXp());
	}
	/// <summary>
	/// Unknown ids report 0 progress, not the -1 the value getters use.
	/// </summary>
	public float GetSkillXpAsPercentage01(string skillId)
	{
		DataCharacterSkill skill;
		if(!_skills.TryGetValue(skillId, out skill))
			return 0;

		return skill.GetXpAsPercentage01();
	}

	/// <summary>
	/// Spends one point on a skill; AddToSkillValue logs the change. The counter is decremented
	/// without a check, so callers must make sure a point is available.
	/// </summary>
	public void DistributeSkillPoint(string skillId)
	{
		AddToSkillValue(skillId, 1);
		_SkillPointsToDistribute --;
	}

	/// <summary>
	/// Builds an NGUI-markup tooltip: a header with the colored original and modified values, then
	/// lines for the specific skill. Most branches add the modifier and the two states behind it,
	/// plus the efficiency line; some add estimated camp action results or state modifiers. An id
	/// that GetSkillName cannot find returns null; a known id without a branch here gets an error
	/// text.
	/// </summary>
	public string GetSkillTooltipText(string id)
	{
		string name = GetSkillName(id);

		//Error
		if(name == "Error")
		{
			TPDebug.LogError(string.Format("GetSkillTooltipText() => id \"{0}\" not found! Aborting..", id), this);
			return null;
		}

		//Headband
		string txt;

		float val = GetSkillOriginalValue(id, true);
		txt = string.Format("[b]{0}   [{1}]{2}[-][/b]", name.ToUpper(), NGUIText.EncodeColor(_dataTooltipsSkillValueToColor.GetColorForValue(val)), val);
		float modVal = GetSkillModifiedValue(id, true);
		txt = string.Format("{0}\n{3} [b][{1}]{2}[-][/b]", txt, NGUIText.EncodeColor(_dataTooltipsSkillValueToColor.GetColorForValue(modVal)), modVal, Localization.Get("ModifiedValueColon"));

		string skillBasedEffDisplay = Localization.Format("TOOLTIP_Skill_SkillBasedEfficiency", TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetSkillDisplayActionModifier(id), false, false, true), name);

		if(id == "Agility")
		{
			txt = string.Format("{0} ([b]{1}[/b] {4} [b]{2}[/b] {5} [b]{3}[/b])", txt,
				TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetSkillModifierValue(id, true), false, true, false), DataLookup.GetStateName("Injury"), DataLookup.GetStateName("Fatigue"), Localization.Get("DueTo"), Localization.Get("And"));
			txt = string.Format("{0}\n\n• {1}", txt, skillBasedEffDisplay);
			txt = string.Format("{0}\n• {1}", txt, Localization.Format("TOOLTIP_Skill_CampActionStateChange_Agility", TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(-GetSkillDisplayActionModifier(id), true, false, true), DataLookup.GetStateName("Fatigue")));
		}
		else if(id == "Strength")
		{
			txt = string.Format("{0} ([b]{1}[/b] {4} [b]{2}[/b] {5} [b]{3}[/b])", txt,
				TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetSkillModifierValue(id, true), false, true, false), DataLookup.GetStateName("Injury"), DataLookup.GetStateName("Fatigue"), Localization.Get("DueTo"), Localization.Get("And"));

			txt = string.Format("{0}\n\n• {1}", txt, skillBasedEffDisplay);
			txt = string.Format("{0}\n• {1}", txt, Localization.Format("TOOLTIP_Skill_CampActionStateChange_Strength", TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(-GetSkillDisplayActionModifier(id), true, false, true), DataLookup.GetStateName("Fatigue")));
		}
		else if(id == "Constitution")
		{
			txt = string.Format("{0} ([b]{1}[/b] {4} [b]{2}[/b] {5} [b]{3}[/b])", txt,
				TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetSkillModifierValue(id, true), false, true, false), DataLookup.GetStateName("Injury"), DataLookup.GetStateName("Fatigue"), Localization.Get("DueTo"), Localization.Get("And"));

			// Constitution shrinks sickness and injury increases by a third of its final value, in
			// percent, and the tooltip shows that negated. A final value of 30 shows -10, since 30
			// * 0.33 = 9.9 rounds to 10. AddToSicknessStateValue and AddToInjuryStateValue apply
			// the same factor.
			int stateModifier = Mathf.RoundToInt(-GetSkillFinalValue(id) * 0.33f);
			txt = string.Format("{0}\n\n• {1}", txt, Localization.Format("TOOLTIP_Generic_State_Increase_Modifier", TPHelpers.NguiFormattedSignedAndColoredIntDisplay(stateModifier, true, true, true), DataLookup.GetStateName("Sickness")));
			txt = string.Format("{0}\n• {1}", txt, Localization.Format("TOOLTIP_Generic_State_Increase_Modifier", TPHelpers.NguiFormattedSignedAndColoredIntDisplay(stateModifier, true, true, true), DataLookup.GetStateName("Injury")));

			// The sleeping area entity is found by id and asked for estimated results with 0 and a
			// list holding only this character. The absolute rounded y and then x values go into
			// the text.
			CampEntity campEntityForFatigue = Logic.Get(false).CampRoom.GetCampEntity("SleepingAreaEntity");
			Vector2 estimatedResultsForFatigue = campEntityForFatigue.GetActionEstimatedResults(0, new List<CharacterEntity>() { this });

			txt = string.Format("{0}\n• {1}", txt, Localization.Format("TOOLTIP_Skill_CampActionStateChange2_Constitution", DataLookup.GetStateName("Fatigue"), TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(Mathf.Abs(estimatedResultsForFatigue.y)), false, false), TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(Mathf.Abs(estimatedResultsForFatigue.x)), false, false)));
			txt = string.Format("{0}\n\n• {1}", txt, skillBasedEffDisplay);
			txt = string.Format("{0}\n• {1}", txt, Localization.Format("TOOLTIP_Skill_CampActionStateChange_Constitution", TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(-GetSkillDisplayActionModifier(id), true, false, true), DataLookup.GetStateName("Fatigue")));
		}
		else if(id == "Fighting")
		{
			txt = string.Format("{0} ([b]{1}[/b] {4} [b]{2}[/b] {5} [b]{3}[/b])", txt,
				TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetSkillModifierValue(id, true), false, true, false), DataLookup.GetStateName("Injury"), DataLookup.GetStateName("Fatigue"), Localization.Get("DueTo"), Localization.Get("And"));

			txt = string.Format("{0}\n\n• {1}", txt, skillBasedEffDisplay);
			txt = string.Format("{0}\n• {1}", txt, Localization.Format("TOOLTIP_Skill_CampActionStateChange_Fighting", TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(-GetSkillDisplayActionModifier(id), true, false, true), DataLookup.GetStateName("Injury")));
		}
		else if(id == "Intelligence")
		{
			txt = string.Format("{0} ([b]{1}[/b] {4} [b]{2}[/b] {5} [b]{3}[/b])", txt,
				TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetSkillModifierValue(id, true), false, true, false), DataLookup.GetStateName("Depression"), DataLookup.GetStateName("Fatigue"), Localization.Get("DueTo"), Localization.Get("And"));

			txt = string.Format("{0}\n\n• {1}", txt, Localization.Format("TOOLTIP_Skill_Intelligence_Bonus_Skillpoints", TPHelpers.NguiFormattedColoredIntDisplay(SkillPointsToDistributePerLevel(), false, false)));
			txt = string.Format("{0}\n\n• {1}", txt, skillBasedEffDisplay);
			txt = string.Format("{0}\n• {1}", txt, Localization.Format("TOOLTIP_Skill_CampActionStateChange_Intelligence", TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(-GetSkillDisplayActionModifier(id), true, false, true), DataLookup.GetStateName("Fatigue")));
		}
		else if(id == "Discussion")
		{
			txt = string.Format("{0} ([b]{1}[/b] {4} [b]{2}[/b] {5} [b]{3}[/b])", txt,
				TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetSkillModifierValue(id, true), false, true, false), DataLookup.GetStateName("Depression"), DataLookup.GetStateName("Fatigue"), Localization.Get("DueTo"), Localization.Get("And"));

			txt = string.Format("{0}\n\n• {1}", txt, skillBasedEffDisplay);

			CampEntity campEntityForDepression = Logic.Get(false).CampRoom.GetCampEntity("FireCampEntity");
			Vector2 estimatedResultsForDepression = campEntityForDepression.GetActionEstimatedResults(0, new List<CharacterEntity> { this });

			txt = string.Format("{0}\n• {1}", txt, Localization.Format("TOOLTIP_Skill_CampActionStateChange_Discussion", DataLookup.GetStateName("Depression"), TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(Mathf.Abs(estimatedResultsForDepression.y)), false, false), TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(Mathf.Abs(estimatedResultsForDepression.x)), false, false)));
		}
		else if(id == "Medecine")
		{
			txt = string.Format("{0} ([b]{1}[/b] {4} [b]{2}[/b] {5} [b]{3}[/b])", txt,
				TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetSkillModifierValue(id, true), false, true, false), DataLookup.GetStateName("Depression"), DataLookup.GetStateName("Fatigue"), Localization.Get("DueTo"), Localization.Get("And"));

			txt = string.Format("{0}\n\n• {1}", txt, skillBasedEffDisplay);

			CampEntity campEntityForStates = Logic.Get(false).CampRoom.GetCampEntity("InfirmaryEntity");
			Vector2 estimatedResultsForStates = campEntityForStates.GetActionEstimatedResults(0, new List<CharacterEntity> { this });

			txt = string.Format("{0}\n• {1}", txt, Localization.Format("TOOLTIP_Skill_CampActionStateChange_Medecine", DataLookup.GetStateName("Sickness"), TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(Mathf.Abs(estimatedResultsForStates.y)), false, false), TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(Mathf.Abs(estimatedResultsForStates.x)), false, false)));
			txt = string.Format("{0}\n• {1}", txt, Localization.Format("TOOLTIP_Skill_CampActionStateChange_Medecine", DataLookup.GetStateName("Injury"), TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(Mathf.Abs(estimatedResultsForStates.y)), false, false), TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(Mathf.Abs(estimatedResultsForStates.x)), false, false)));
		}
		else if(id == "Knowledge")
		{
			txt = string.Format("{0} ([b]{1}[/b] {4} [b]{2}[/b] {5} [b]{3}[/b])", txt,
				TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetSkillModifierValue(id, true), false, true, false), DataLookup.GetStateName("Depression"), DataLookup.GetStateName("Fatigue"), Localization.Get("DueTo"), Localization.Get("And"));

			txt = string.Format("{0}\n\n• {1}", txt, skillBasedEffDisplay);
		}
		else if(id == "Stealth")
		{
			txt = string.Format("{0} ([b]{1}[/b] {4} [b]{2}[/b] {5} [b]{3}[/b])", txt,
				TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetSkillModifierValue(id, true), false, true, false), DataLookup.GetStateName("Hunger"), DataLookup.GetStateName("Fatigue"), Localization.Get("DueTo"), Localization.Get("And"));

			// The attack chance shown is 100 minus the modified Stealth value, colored by the
			// modified value itself; a modified 70 shows 30%.
			float atkFail = 100f - modVal;

			txt = string.Format("{0}\n\n• [b][{1}]{2}%[-][/b] {3}", txt, NGUIText.EncodeColor(_dataTooltipsSkillValueToColor.GetColorForValue(modVal)), atkFail, Localization.Get("TOOLTIP_Skill_Stealth_AttackChances"));
			txt = string.Format("{0}\n\n• {1}", txt, skillBasedEffDisplay);

			txt = string.Format("{0}\n• {1}", txt, Localization.Format("TOOLTIP_Skill_CampActionStateChange_Stealth", TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(-GetSkillDisplayActionModifier(id), true, false, true), DataLookup.GetStateName("Injury")));
		}
		else if(id == "Crafting")
		{
			txt = string.Format("{0} ([b]{1}[/b] {4} [b]{2}[/b] {5} [b]{3}[/b])", txt,
				TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetSkillModifierValue(id, true), false, true, false), DataLookup.GetStateName("Hunger"), DataLookup.GetStateName("Fatigue"), Localization.Get("DueTo"), Localization.Get("And"));

			txt = string.Format("{0}\n\n• {1}", txt, skillBasedEffDisplay);
		}
		else if(id == "Exploration")
		{
			txt = string.Format("{0} ([b]{1}[/b] {4} [b]{2}[/b] {5} [b]{3}[/b])", txt,
				TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetSkillModifierValue(id, true), false, true, false), DataLookup.GetStateName("Hunger"), DataLookup.GetStateName("Fatigue"), Localization.Get("DueTo"), Localization.Get("And"));

			txt = string.Format("{0}\n\n• {1}", txt, skillBasedEffDisplay);
		}
		else if(id == "Scavenging")
		{
			txt = string.Format("{0} ([b]{1}[/b] {4} [b]{2}[/b] {5} [b]{3}[/b])", txt,
				TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetSkillModifierValue(id, true), false, true, false), DataLookup.GetStateName("Hunger"), DataLookup.GetStateName("Fatigue"), Localization.Get("DueTo"), Localization.Get("And"));

			txt = string.Format("{0}\n\n• {1}", txt, skillBasedEffDisplay);
		}
		else if(id == "Hunting")
		{
			txt = string.Format("{0} ([b]{1}[/b] {4} [b]{2}[/b] {5} [b]{3}[/b])", txt,
				TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetSkillModifierValue(id, true), false, true, false), DataLookup.GetStateName("Sickness"), DataLookup.GetStateName("Fatigue"), Localization.Get("DueTo"), Localization.Get("And"));

			txt = string.Format("{0}\n\n• {1}", txt, skillBasedEffDisplay);
		}
		else if(id == "Fishing")
		{
			txt = string.Format("{0} ([b]{1}[/b] {4} [b]{2}[/b] {5} [b]{3}[/b])", txt,
				TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetSkillModifierValue(id, true), false, true, false), DataLookup.GetStateName("Sickness"), DataLookup.GetStateName("Fatigue"), Localization.Get("DueTo"), Localization.Get("And"));

			txt = string.Format("{0}\n\n• {1}", txt, skillBasedEffDisplay);
		}
		else if(id == "Harvesting")
		{
			txt = string.Format("{0} ([b]{1}[/b] {4} [b]{2}[/b] {5} [b]{3}[/b])", txt,
				TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetSkillModifierValue(id, true), false, true, false), DataLookup.GetStateName("Sickness"), DataLookup.GetStateName("Fatigue"), Localization.Get("DueTo"), Localization.Get("And"));

			txt = string.Format("{0}\n\n• {1}", txt, skillBasedEffDisplay);
		}
		else if(id == "Cooking")
		{
			txt = string.Format("{0} ([b]{1}[/b] {4} [b]{2}[/b] {5} [b]{3}[/b])", txt,
				TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetSkillModifierValue(id, true), false, true, false), DataLookup.GetStateName("Sickness"), DataLookup.GetStateName("Fatigue"), Localization.Get("DueTo"), Localization.Get("And"));

			txt = string.Format("{0}\n\n• {1}", txt, skillBasedEffDisplay);
		}
		else
		{
			// Ids without a branch get a visible error text instead of null.
			TPDebug.LogError(string.Format("GetSkillTooltipText() => id \"{0}\" not found! Aborting..", id), this);
			txt = "[i][b]ERR. 404: Skill not found[/b][/i]";
		}

		return txt;
	}
	/// <summary>
	/// Returns the rounded modified value wrapped in an NGUI color tag picked from the skill color
	/// table, optionally in bold.
	/// </summary>
	public string GetColoredSkillValue(string skillId, bool bold = true)
	{
		float val = GetSkillModifiedValue(skillId, true);

		return string.Format("{0}[{1}]{2}[-]{3}", bold ? "[b]" : string.Empty, NGUIText.EncodeColor(_dataTooltipsSkillValueToColor.GetColorForValue(val)), val, bold ? "[/b]" : string.Empty);
	}
	/// <summary>
	/// Returns the underlying DataSkill, or null for an unknown id.
	/// </summary>
	public DataSkill GetDataSkill(string skillId)
	{
		DataCharacterSkill skillBase;
		if(!_skills.TryGetValue(skillId, out skillBase))
			return null;

		if(skillBase == null)
			return null;

		return skillBase.Skill;
	}

	//Level & skillpoints
	public void InitLevels()
	{
		// Levels are read back into the properties, whose setters write the same values into
		// _SavedData again.
		_Level = _SavedData.CharLvl;
		_Xp = _SavedData.CharXp;
		_SkillPointsToDistribute = _SavedData.SkillPointsToDistribute;
	}
	/// <summary>
	/// Adds character xp, then applies any levels it produced through LevelUp.
	/// </summary>
	public void AddToXpAndLevelUp(float offset)
	{
		//Store potential levels
		int levelOffset = AddToXp(offset);

		//Level up!
		if(levelOffset > 0)
			LevelUp(levelOffset);
	}
	/// <summary>
	/// Recursive xp accumulator, where levelOffset counts levels already crossed in this chain.
	/// Trait multipliers apply only on the first call, and excess xp carries into the next level.
	/// Example, with a base threshold of 10 at level 3 (threshold 13), xp 10 and offset 20: xp 30
	/// crosses 13 and 17 carries over; level 4 needs 14, so 3 carries over. The call returns 2 with
	/// _Xp at 3, and _Level is unchanged until LevelUp.
	/// </summary>
	public int AddToXp(float offset, int levelOffset = 0)
	{
		//Can't get xp anymore if max level reached
		if(_Level == __MAX_LEVEL)
			return 0;

		//If passing from level 99 to 100, give exactly xp needed to level up
		if(_Level + levelOffset == __MAX_LEVEL)
		{
			// Reaching the cap stops the recursion: xp is pinned at the cap threshold and the
			// levels gained so far are returned. At level 99, one level up returns 1 here; at
			// level 100, the first check returns 0.
			_Xp = GetXpThresholdForLevel(__MAX_LEVEL);
			return levelOffset;
		}

		//Apply trait mult if not called by self
		if(levelOffset == 0)
		{
			// When both traits are held, both multipliers apply and stack.
			if(HasTrait("Character_Xp_Up"))
				offset *= DataLookup.__TRAITS_CHARACTERS_XP_POSITIVE_MULTIPLIER;

			if(HasTrait("Character_Xp_Down"))
				offset *= DataLookup.__TRAITS_CHARACTERS_XP_NEGATIVE_MULTIPLIER;
		}

		//Add xp
		_Xp = Mathf.Max(0, _Xp + offset);

		float thresholdForCurrentLevel = GetXpThresholdForLevel(_Level + levelOffset);

		//When reach threshold
		if(_Xp >= thresholdForCurrentLevel)
		{
			//Recompute xp
			offset = _Xp - thresholdForCurrentLevel;

			//Reset
			_Xp = 0;

			//Add xp & check if the character might level up again
			levelOffset = AddToXp(offset, levelOffset + 1);
		}

		return levelOffset;
	}
	/// <summary>
	/// The threshold grows by one xp per level on top of __CHARACTER_XP_BASE_THRESHOLD.
	/// </summary>
	public float GetXpThresholdForLevel(int level)
	{
		return DataLookup.__CHARACTER_XP_BASE_THRESHOLD + level;
	}
	/// <summary>
	/// Fraction of the current level's threshold; at the cap, xp equals the threshold and the
	/// result is 1.
	/// </summary>
	public float GetXpAsPercentage01()
	{
		return _Xp / GetXpThresholdForLevel(_Level);
	}
	/// <summary>
	/// Grants the standard character xp amount, as on a skill level up, and applies any resulting
	/// levels.
	/// </summary>
	public void GainStandardXp()
	{
		//Store potential levels
		int levelOffset = AddToXp(DataLookup.__CHARACTER_XP_STANDARD);

		//Level up!
		if(levelOffset > 0)
			LevelUp(levelOffset);
	}
	/// <summary>
	/// Applies level ups. The level is capped at __MAX_LEVEL and the log shows the actual change.
	/// Skill points are granted for nbLevels at the current per-level rate from Intelligence. At
	/// the cap, xp is pinned so that GetXpAsPercentage01 returns 1.
	/// </summary>
	public void LevelUp(int nbLevels)
	{
		int originalLevel = _Level;

		//Also add skill point
		_Level = Mathf.Min(_Level + nbLevels, __MAX_LEVEL);
		EffectsLog.Get(false).AddDynamicLogEntry(new DLE_CharacterLevelOffset(this, _Level - originalLevel));
		EffectsLog.Get(false).AddEntry(Localization.Format("LOG_LevelUp", _Name, originalLevel, _Level));
		_SkillPointsToDistribute += SkillPointsToDistributePerLevel() * nbLevels;

		//Max Xp
		if(_Level == __MAX_LEVEL)
			_Xp = GetXpThresholdForLevel(__MAX_LEVEL);
	}
	/// <summary>
	/// Looks up the Intelligence original value, not the modified one, in the table and rounds the
	/// result.
	/// </summary>
	public int SkillPointsToDistributePerLevel()
	{
		return Mathf.RoundToInt(_dataLevelUpSkillPointsForIntelligenceSkillValue.GetValueForSkillValue(GetSkillOriginalValue("Intelligence")));
	}

	//States
	public void InitStates()
	{
		// Saved states form a five-slot array in the order hunger, fatigue, sickness, injury,
		// depression, and the Set*StateValue methods use the same indexes. A saved value equal to
		// CharacterState.__MAX_VALUE disables the entity through DisableEntity, with no death
		// feedback; the state object is still created afterwards.
		float value = _SavedData.StatesValues[0];
		if(value == CharacterState.__MAX_VALUE)
			DisableEntity();
		_hungerState = new KillingState(value, this, "Hunger");

		value = _SavedData.StatesValues[1];
		if(value == CharacterState.__MAX_VALUE)
			DisableEntity();
		_fatigueState = new KillingState(value, this, "Fatigue");

		value = _SavedData.StatesValues[2];
		if(value == CharacterState.__MAX_VALUE)
			DisableEntity();
		_sicknessState = new KillingState(value, this, "Sickness");

		value = _SavedData.StatesValues[3];
		if(value == CharacterState.__MAX_VALUE)
			DisableEntity();
		_injuryState = new KillingState(value, this, "Injury");

		value = _SavedData.StatesValues[4];
		if(value == CharacterState.__MAX_VALUE)
			DisableEntity();
		_depressionState = new KillingState(value, this, "Depression");

		_HungerPostNightOffset = 0;
		_SicknessPostNightOffset = 0;
		_FatiguePostNightOffset = 0;
		_InjuryPostNightOffset = 0;
		_DepressionPostNightOffset = 0;
	}
	/// <summary>
	/// Accumulates tonight's pending deltas from the current state values, which are not yet
	/// changed. Hunger and depression rise by random rounded amounts. A sick character also gains
	/// sickness, gains fatigue scaled by sickness, and may infect others. Overnight traits add to
	/// each state, and without the FireCamp flag every state gets a fixed extra increase.
	/// </summary>
	public void ComputeNightStatesOffsets()
	{
		//Apply standard overnight offset
		_HungerPostNightOffset += Mathf.Round(UnityEngine.Random.Range(_OvernightHungerIncreaseRange.x, _OvernightHungerIncreaseRange.y));

		//Apply sickness overnight offset, state increase phenomenon, on current not yet increased value
		if(SicknessStateValue > 0)
		{
			_SicknessPostNightOffset += Mathf.Round(UnityEngine.Random.Range(_OvernightSicknessIncreaseRange.x, _OvernightSicknessIncreaseRange.y));
			Debug.Log(string.Format("SICKNESS RANGE FOR {0} is [{1}-{2}]", _Name, _OvernightSicknessIncreaseRange.x, _OvernightSicknessIncreaseRange.y));
			// The fatigue from sickness arrives already rounded by
			// _OvernightFatigueIncreaseDueToSickness.
			_FatiguePostNightOffset += _OvernightFatigueIncreaseDueToSickness;

			// Only one of a state's two overnight traits counts; when both are held, the Down
			// trait wins.
			if(HasTrait("Sickness_State_Down_Overnight"))
			{
				_SicknessPostNightOffset += Mathf.Round(UnityEngine.Random.Range(DataLookup.__TRAITS_OVERNIGHT_DECREASE_RANGE.x, DataLookup.__TRAITS_OVERNIGHT_DECREASE_RANGE.y));
			}
			else if(HasTrait("Sickness_State_Up_Overnight"))
			{
				_SicknessPostNightOffset += Mathf.Round(UnityEngine.Random.Range(DataLookup.__TRAITS_OVERNIGHT_INCREASE_RANGE.x, DataLookup.__TRAITS_OVERNIGHT_INCREASE_RANGE.y));
			}

			//Make a loop again to contaminate chars, this time with computed values
			_ContaminatedCharacter = null;
			// Each living character with no sickness rolls separately against this character's
			// contamination chance, which is a percentage, so it is divided by 100 to match
			// Random.value. Characters with any sickness or a nonzero pending sickness offset are
			// skipped, which covers this character. _ContaminatedCharacter ends as the name of the
			// last one infected, or null.
			for(int i = 0; i < __Characters.Count; i ++)
			{
				//Make sure the character is alive, and that it can be contaminated
				if(__Characters[i]._IsDead || __Characters[i]._sicknessState.Value != 0 || __Characters[i]._SicknessPostNightOffset != 0)
					continue;

				//Sickness value contagion probability
				if(UnityEngine.Random.value <= _OvernightSicknessContaminationChance / 100)
				{
					_ContaminatedCharacter = __Characters[i].name;
					// The contamination value is re-rolled on each read of the property, so every
					// infected character gets its own amount.
					__Characters[i]._SicknessPostNightOffset = _OvernightSicknessContaminationValue;

					//Big log
					EffectsLog.Get(false).AddEntry(Localization.Format("LOG_Contamination", _Name, __Characters[i]._Name));
					//Dynmic log
					EffectsLog.Get(false).AddDynamicLogEntry(new DLE_CharacterContamination(this, __Characters[i]));

					if(_extendedDebug.Logs)
						TPDebug.Log(_Name + " contaminates " + __Characters[i]._Name + " with his illness!", this);
				}
			}
			// A blank log line follows the contamination entries when at least one infection
			// happened.
			if(_ContaminatedCharacter != null)
				EffectsLog.Get(false).AddEmptyLine();
		}

		if(HasTrait("Fatigue_State_Down_Overnight"))
			_FatiguePostNightOffset += Mathf.Round(UnityEngine.Random.Range(DataLookup.__TRAITS_OVERNIGHT_DECREASE_RANGE.x, DataLookup.__TRAITS_OVERNIGHT_DECREASE_RANGE.y));
		else if(HasTrait("Fatigue_State_Up_Overnight"))
			_FatiguePostNightOffset += Mathf.Round(UnityEngine.Random.Range(DataLookup.__TRAITS_OVERNIGHT_INCREASE_RANGE.x, DataLookup.__TRAITS_OVERNIGHT_INCREASE_RANGE.y));

		if(HasTrait("Injury_State_Down_Overnight"))
			_InjuryPostNightOffset += Mathf.Round(UnityEngine.Random.Range(DataLookup.__TRAITS_OVERNIGHT_DECREASE_RANGE.x, DataLookup.__TRAITS_OVERNIGHT_DECREASE_RANGE.y));
		else if(HasTrait("Injury_State_Up_Overnight"))
			_InjuryPostNightOffset += Mathf.Round(UnityEngine.Random.Range(DataLookup.__TRAITS_OVERNIGHT_INCREASE_RANGE.x, DataLookup.__TRAITS_OVERNIGHT_INCREASE_RANGE.y));

		// Depression's base increase is rolled in the summed range from
		// _OvernightDepressionIncreaseRange.
		_DepressionPostNightOffset += Mathf.Round(UnityEngine.Random.Range(_OvernightDepressionIncreaseRange.x, _OvernightDepressionIncreaseRange.y));

		if(HasTrait("Depression_State_Down_Overnight"))
			_DepressionPostNightOffset += Mathf.Round(UnityEngine.Random.Range(DataLookup.__TRAITS_OVERNIGHT_DECREASE_RANGE.x, DataLookup.__TRAITS_OVERNIGHT_DECREASE_RANGE.y));
		else if(HasTrait("Depression_State_Up_Overnight"))
			_DepressionPostNightOffset += Mathf.Round(UnityEngine.Random.Range(DataLookup.__TRAITS_OVERNIGHT_INCREASE_RANGE.x, DataLookup.__TRAITS_OVERNIGHT_INCREASE_RANGE.y));

		//Disable Fire => you don't get back your stuffs
		if(!GameFlags.Get(false).GetFlag("FireCamp").value)
		{
			// With the FireCamp flag off, a fixed amount is added to each of the five pending
			// offsets.
			_HungerPostNightOffset += DataLookup.__NIGHT_STATE_INCREASE_HUNGER_DUE_TO_NO_FIRE;
			_SicknessPostNightOffset += DataLookup.__NIGHT_STATE_INCREASE_SICKNESS_DUE_TO_NO_FIRE;
			_FatiguePostNightOffset += DataLookup.__NIGHT_STATE_INCREASE_FATIGUE_DUE_TO_NO_FIRE;
			_InjuryPostNightOffset += DataLookup.__NIGHT_STATE_INCREASE_INJURY_DUE_TO_NO_FIRE;
			_DepressionPostNightOffset += DataLookup.__NIGHT_STATE_INCREASE_DEPRESSION_DUE_TO_NO_FIRE;
		}
	}

	/// <summary>
	/// The overnight hunger range is a constant that does not depend on the character.
	/// </summary>
	public Vector2 _OvernightHungerIncreaseRange
	{
		get
		{
			return DataLookup.__NIGHT_STATE_INCREASE_HUNGER_RANGE;
		}
	}
	/// <summary>
	/// Sickness grows with itself. val = sickness * multiplier + 1, and the range runs from
	/// round(val * min-range multiplier) to round(val). With a multiplier of 0.1 and a min
	/// multiplier of 0.6, sickness 40 gives val 5 and a range of 3 to 5. With no sickness, the
	/// range is 0 to 0.
	/// </summary>
	public Vector2 _OvernightSicknessIncreaseRange
	{
		get
		{
			if(SicknessStateValue == 0)
				return new Vector2(0, 0);
			else
			{
				float val = SicknessStateValue * DataLookup.__NIGHT_STATE_INCREASE_SICKNESS_VALUE_MULTIPLIER + 1;
				return new Vector2(Mathf.Round(val * DataLookup.__NIGHT_STATE_INCREASE_SICKNESS_VALUE_MULTIPLIER_MIN_RANGE), Mathf.Round(val));
			}
		}
	}
	/// <summary>
	/// Overnight fatigue caused by sickness, proportional to the sickness value and rounded; zero
	/// when the character is healthy.
	/// </summary>
	public float _OvernightFatigueIncreaseDueToSickness
	{
		get
		{
			return SicknessStateValue == 0 ? 0 : Mathf.Round(SicknessStateValue * DataLookup.__NIGHT_STATE_INCREASE_FATIGUE_DUE_TO_SICKNESS_MULTIPLIER);
		}
	}
	/// <summary>
	/// Contamination chance as a rounded percentage proportional to sickness;
	/// ComputeNightStatesOffsets divides it by 100 before rolling.
	/// </summary>
	public float _OvernightSicknessContaminationChance
	{
		get
		{
			return SicknessStateValue == 0 ? 0 : Mathf.Round(SicknessStateValue * DataLookup.__NIGHT_STATE_SICKNESS_CONTAMINATION_CHANCES_MULTIPLIER);
		}
	}
	/// <summary>
	/// A random rounded amount from the contamination value range, rolled again on every read; zero
	/// when the character is healthy.
	/// </summary>
	public float _OvernightSicknessContaminationValue
	{
		get
		{
			return SicknessStateValue == 0 ? 0 : Mathf.Round(UnityEngine.Random.Range(DataLookup.__NIGHT_STATE_SICKNESS_CONTAMINATION_VALUE_RANGE.x, DataLookup.__NIGHT_STATE_SICKNESS_CONTAMINATION_VALUE_RANGE.y));
		}
	}
	/// <summary>
	/// Each of the four per-state ranges is that state's value times one shared Vector2 multiplier
	/// range; hunger 50 with a multiplier range of (0.1, 0.2) gives (5, 10).
	/// </summary>
	public Vector2 _OvernightDepressionIncreaseDueToHungerRange
	{
		get
		{
			return HungerStateValue * DataLookup.__NIGHT_STATE_INCREASE_DEPRESSION_PER_STATE_MULTIPLIER_RANGE;
		}
	}
	public Vector2 _OvernightDepressionIncreaseDueToFatigueRange
	{
		get
		{
			return FatigueStateValue * DataLookup.__NIGHT_STATE_INCREASE_DEPRESSION_PER_STATE_MULTIPLIER_RANGE;
		}
	}
	public Vector2 _OvernightDepressionIncreaseDueToSicknessRange
	{
		get
		{
			return SicknessStateValue * DataLookup.__NIGHT_STATE_INCREASE_DEPRESSION_PER_STATE_MULTIPLIER_RANGE;
		}
	}
	public Vector2 _OvernightDepressionIncreaseDueToInjuryRange
	{
		get
		{
			return InjuryStateValue * DataLookup.__NIGHT_STATE_INCREASE_DEPRESSION_PER_STATE_MULTIPLIER_RANGE;
		}
	}
	/// <summary>
	/// Sums the four ranges component by component; ComputeNightStatesOffsets rolls between the
	/// resulting x and y.
	/// </summary>
	public Vector2 _OvernightDepressionIncreaseRange
	{
		get
		{
			return _OvernightDepressionIncreaseDueToHungerRange + _OvernightDepressionIncreaseDueToFatigueRange + _OvernightDepressionIncreaseDueToSicknessRange + _OvernightDepressionIncreaseDueToInjuryRange;
		}
	}

	/// <summary>
	/// Fail chance for a cooperative action, looked up in the regular table at the current
	/// depression and rounded.
	/// </summary>
	public float _DepressionCoopActionOpinionFailChances
	{
		get
		{
			return Mathf.Round(_dataOpinionFailOddsForDepressionValue.GetValueForSkillValue(DepressionStateValue));
		}
	}
	/// <summary>
	/// Same lookup at a given depression, with the table chosen by the average relationship. Above
	/// the threshold's y it uses the good table and below its x the bad table. Values in between,
	/// or equal to either bound, use the regular table.
	/// </summary>
	public float GetDepressionCoopActionOpinionFailChancesForValue(float val, float avgRelationship)
	{
		DataSkillValueToValueTable dataTable;
		//Good?
		if(avgRelationship > DataLookup.__CAMPACTIONBONUS_RELATIONSHIP_THRESHOLD_CHANGE_TABLE.y)
			dataTable = _dataOpinionFailOddsForDepressionValueGood;
		//Bad?
		else if(avgRelationship < DataLookup.__CAMPACTIONBONUS_RELATIONSHIP_THRESHOLD_CHANGE_TABLE.x)
			dataTable = _dataOpinionFailOddsForDepressionValueBad;
		//Or just regular
		else
			dataTable = _dataOpinionFailOddsForDepressionValue;

		return Mathf.Round(dataTable.GetValueForSkillValue(val));
	}

	/// <summary>
	/// Injury increase from using a physical skill, shown in tooltips; zero when the character is
	/// uninjured.
	/// </summary>
	public float _InjuryIncreaseDueToPhysicalSkillUse
	{
		get
		{
			return InjuryStateValue == 0 ? 0 : Mathf.Round(DataLookup.__STATE_INJURY_INCREASE_DUE_TO_PHYSICAL_SKILL_USE);
		}
	}

	/// <summary>
	/// Commits the pending overnight offsets. All five new values are computed first with
	/// doNotAddNow, so trait multipliers and the Constitution reduction apply and each result uses
	/// the states from before any change. The values are then set through SetStateValueFromId,
	/// which logs only real changes, and the offsets are zeroed.
	/// </summary>
	public void ApplyNightStatesEffects()
	{
		if(_extendedDebug.Logs)
			TPDebug.Log("------------------- Applying overnight States updates.", this);

		float h = AddToHungerStateValue(_HungerPostNightOffset, true);
		float f = AddToFatigueStateValue(_FatiguePostNightOffset, true);
		float s = AddToSicknessStateValue(_SicknessPostNightOffset, true);
		float j = AddToInjuryStateValue(_InjuryPostNightOffset, true);
		float d = AddToDepressionStateValue(_DepressionPostNightOffset, true);

		if(_extendedDebug.Logs)
			TPDebug.Log("-------------------", this);

		SetStateValueFromId("Hunger", h);
		SetStateValueFromId("Fatigue", f);
		SetStateValueFromId("Sickness", s);
		SetStateValueFromId("Injury", j);
		SetStateValueFromId("Depression", d);

		_HungerPostNightOffset = 0;
		_SicknessPostNightOffset = 0;
		_FatiguePostNightOffset = 0;
		_InjuryPostNightOffset = 0;
		_DepressionPostNightOffset = 0;
	}
	/// <summary>
	/// First night pass. Run it for the whole roster before ApplyAllNightStatesEffects, because
	/// contamination writes other characters' pending sickness. Null and dead entries are skipped.
	/// </summary>
	public static void ComputeAllNightStatesOffsets()
	{
		for(int i = 0, l = __Characters.Count; i < l; i ++)
		{
			if(__Characters[i] == null || __Characters[i]._IsDead)
				continue;

			__Characters[i].ComputeNightStatesOffsets();
		}
	}
	/// <summary>
	/// Second night pass: commits the pending offsets of each living character.
	/// </summary>
	public static void ApplyAllNightStatesEffects()
	{
		for(int i = 0, l = __Characters.Count; i < l; i ++)
		{
			if(__Characters[i] == null || __Characters[i]._IsDead)
				continue;

			__Characters[i].ApplyNightStatesEffects();
		}
	}

	/// <summary>
	/// Read-only views of the KillingState values; they need InitStates to have run first.
	/// </summary>
	public float HungerStateValue
	{
		get
		{
			return _hungerState.Value;
		}
	}
	public float FatigueStateValue
	{
		get
		{
			return _fatigueState.Value;
		}
	}
	public float SicknessStateValue
	{
		get
		{
			return _sicknessState.Value;
		}
	}
	public float InjuryStateValue
	{
		get
		{
			return _injuryState.Value;
		}
	}
	public float DepressionStateValue
	{
		get
		{
			return _depressionState.Value;
		}
	}

	/// <summary>
	/// The state setters do nothing while Cheat_statesCantChange is on. What gets saved is the
	/// value read back from the KillingState after assignment, not the raw argument.
	/// </summary>
	public void SetHungerStateValue(float val)
	{
		if(Cheat_statesCantChange)
			return;

		_hungerState.Value = val;
		_SavedData.StatesValues[0] = _hungerState.Value;
	}
	public void SetFatigueStateValue(float val)
	{
		if(Cheat_statesCantChange)
			return;

		_fatigueState.Value = val;
		_SavedData.StatesValues[1] = _fatigueState.Value;
	}
	public void SetSicknessStateValue(float val)
	{
		if(Cheat_statesCantChange)
			return;

		_sicknessState.Value = val;
		_SavedData.StatesValues[2] = _sicknessState.Value;
	}
	public void SetInjuryStateValue(float val)
	{
		if(Cheat_statesCantChange)
			return;

		_injuryState.Value = val;
		_SavedData.StatesValues[3] = _injuryState.Value;
	}
	public void SetDepressionStateValue(float val)
	{
		if(Cheat_statesCantChange)
			return;

		_depressionState.Value = val;
		_SavedData.StatesValues[4] = _depressionState.Value;
	}

	/// <summary>
	/// Increases are scaled by the Up traits and decreases by the Down traits; if both traits of a
	/// pair are held, both apply. The result is rounded. With doNotAddNow, the new value is
	/// returned without being applied. Otherwise it is applied and 0 is returned, so the return
	/// value only carries the new value in the first mode.
	/// </summary>
	public float AddToHungerStateValue(float offset, bool doNotAddNow = false)
	{
		//Apply traits mults
		TPDebug.Log(string.Format("Hunger offset before applying traits mults => {0}", offset));

		if(offset > 0)
		{
			if(HasTrait("Hunger_State_Up_Mult_Up"))
				offset *= DataLookup.__TRAITS_STATES_UP_MULT_UP;

			if(HasTrait("Hunger_State_Up_Mult_Down"))
				offset *= DataLookup.__TRAITS_STATES_UP_MULT_DOWN;
		}
		else if(offset < 0)
		{
			if(HasTrait("Hunger_State_Down_Mult_Up"))
				offset *= DataLookup.__TRAITS_STATES_DOWN_MULT_UP;

			if(HasTrait("Hunger_State_Down_Mult_Down"))
				offset *= DataLookup.__TRAITS_STATES_DOWN_MULT_DOWN;
		}

		if(_extendedDebug.Logs)
			TPDebug.Log(string.Format("Hunger: {0} => {1}", HungerStateValue, HungerStateValue + offset), this);

		//Apply
		float res = Mathf.Round(HungerStateValue + offset);

		if(doNotAddNow)
			return res;

		SetHungerStateValue(res);

		return 0;
	}
	/// <summary>
	/// Fatigue follows the same trait and return scheme as hunger.
	/// </summary>
	public float AddToFatigueStateValue(float offset, bool doNotAddNow = false)
	{
		//Apply traits mults
		if(offset > 0)
		{
			if(HasTrait("Fatigue_State_Up_Mult_Up"))
				offset *= DataLookup.__TRAITS_STATES_UP_MULT_UP;

			if(HasTrait("Fatigue_State_Up_Mult_Down"))
				offset *= DataLookup.__TRAITS_STATES_UP_MULT_DOWN;
		}
		else if(offset < 0)
		{
			if(HasTrait("Fatigue_State_Down_Mult_Up"))
				offset *= DataLookup.__TRAITS_STATES_DOWN_MULT_UP;

			if(HasTrait("Fatigue_State_Down_Mult_Down"))
				offset *= DataLookup.__TRAITS_STATES_DOWN_MULT_DOWN;
		}

		if(_extendedDebug.Logs)
			TPDebug.Log(string.Format("Fatigue: {0} => {1}", FatigueStateValue, FatigueStateValue + offset), this);
		
		//Apply
		float res = Mathf.Round(FatigueStateValue + offset);

		if(doNotAddNow)
			return res;

		SetFatigueStateValue(res);

		return 0;
	}
	/// <summary>
	/// Sickness increases are first reduced by Constitution: offset * (1 - final * 0.33 / 100),
	/// floored at 0. With Constitution 30, an increase of 10 becomes 10 * 0.901 = 9.01 before
	/// traits and rounding. Decreases are not reduced.
	/// </summary>
	public float AddToSicknessStateValue(float offset, bool doNotAddNow = false)
	{
		//Apply constitution skill modifier
		if(offset > 0)
			offset = Mathf.Max(0, offset * (1 - ((GetSkillFinalValue("Constitution") * 0.33f) / 100)));

		//Apply traits mults
		if(offset > 0)
		{
			if(HasTrait("Sickness_State_Up_Mult_Up"))
				offset *= DataLookup.__TRAITS_STATES_UP_MULT_UP;

			if(HasTrait("Sickness_State_Up_Mult_Down"))
				offset *= DataLookup.__TRAITS_STATES_UP_MULT_DOWN;
		}
		else if(offset < 0)
		{
			if(HasTrait("Sickness_State_Down_Mult_Up"))
				offset *= DataLookup.__TRAITS_STATES_DOWN_MULT_UP;

			if(HasTrait("Sickness_State_Down_Mult_Down"))
				offset *= DataLookup.__TRAITS_STATES_DOWN_MULT_DOWN;
		}

		if(_extendedDebug.Logs)
			TPDebug.Log(string.Format("Sickness: {0} => {1}", SicknessStateValue, SicknessStateValue + offset), this);
		
		//Apply
		float res = Mathf.Round(SicknessStateValue + offset);

		if(doNotAddNow)
			return res;

		SetSicknessStateValue(res);

		return 0;
	}
	/// <summary>
	/// Injury uses the same Constitution reduction as sickness before its trait multipliers.
	/// </summary>
	public float AddToInjuryStateValue(float offset, bool doNotAddNow = false)
	{
		//Apply constitution skill modifier
		if(offset > 0)
			offset = Mathf.Max(0, offset * (1 - ((GetSkillFinalValue("Constitution") * 0.33f) / 100)));

		//Apply traits mults
		if(offset > 0)
		{
			if(HasTrait("Injury_State_Up_Mult_Up"))
				offset *= DataLookup.__TRAITS_STATES_UP_MULT_UP;

			if(HasTrait("Injury_State_Up_Mult_Down"))
				offset *= DataLookup.__TRAITS_STATES_UP_MULT_DOWN;
		}
		else if(offset < 0)
		{
			if(HasTrait("Injury_State_Down_Mult_Up"))
				offset *= DataLookup.__TRAITS_STATES_DOWN_MULT_UP;

			if(HasTrait("Injury_State_Down_Mult_Down"))
				offset *= DataLookup.__TRAITS_STATES_DOWN_MULT_DOWN;
		}

		if(_extendedDebug.Logs)
			TPDebug.Log(string.Format("Injury: {0} => {1}", InjuryStateValue, InjuryStateValue + offset), this);
		
		//Apply
		float res = Mathf.Round(InjuryStateValue + offset);

		if(doNotAddNow)
			return res;

		SetInjuryStateValue(res);

		return 0;
	}
	/// <summary>
	/// Depression follows the same trait and return scheme as hunger.
	/// </summary>
	public float AddToDepressionStateValue(float offset, bool doNotAddNow = false)
	{
		//Apply traits mults
		if(offset > 0)
		{
			if(HasTrait("Depression_State_Up_Mult_Up"))
				offset *= DataLookup.__TRAITS_STATES_UP_MULT_UP;

			if(HasTrait("Depression_State_Up_Mult_Down"))
				offset *= DataLookup.__TRAITS_STATES_UP_MULT_DOWN;
		}
		else if(offset < 0)
		{
			if(HasTrait("Depression_State_Down_Mult_Up"))
				offset *= DataLookup.__TRAITS_STATES_DOWN_MULT_UP;

			if(HasTrait("Depression_State_Down_Mult_Down"))
				offset *= DataLookup.__TRAITS_STATES_DOWN_MULT_DOWN;
		}

		if(_extendedDebug.Logs)
			TPDebug.Log(string.Format("Depression: {0} => {1}", DepressionStateValue, DepressionStateValue + offset), this);
		
		//Apply
		float res = Mathf.Round(DepressionStateValue + offset);

		if(doNotAddNow)
			return res;

		SetDepressionStateValue(res);

		return 0;
	}

	/// <summary>
	/// Maps a state id to its value; an unknown id is logged and returns -1.
	/// </summary>
	public float GetStateValueFromId(string id)
	{
		if(id == "Hunger")
			return HungerStateValue;

		if(id == "Fatigue")
			return FatigueStateValue;

		if(id == "Sickness")
			return SicknessStateValue;

		if(id == "Injury")
			return InjuryStateValue;

		if(id == "Depression")
			return DepressionStateValue;

		TPDebug.LogError(string.Format("GetStateValueFromId() => id \"{0}\" not found!", id), this);

		return -1;
	}
	/// <summary>
	/// Applies an offset by id and logs the old and new values unless dontWriteInLog is set. The
	/// log is written even when the value did not change. An unknown id is logged and ignored.
	/// </summary>
	public void AddToStateValueFromId(string id, float offset, bool dontWriteInLog = false)
	{
		float originalVal = -1;
		float newVal = -1;

		if(id == "Hunger")
		{
			originalVal = HungerStateValue;
			AddToHungerStateValue(offset);
			newVal = HungerStateValue;
		}
		else if(id == "Fatigue")
		{
			originalVal = FatigueStateValue;
			AddToFatigueStateValue(offset);
			newVal = FatigueStateValue;
		}
		else if(id == "Sickness")
		{
			originalVal = SicknessStateValue;
			AddToSicknessStateValue(offset);
			newVal = SicknessStateValue;
		}
		else if(id == "Injury")
		{
			originalVal = InjuryStateValue;
			AddToInjuryStateValue(offset);
			newVal = InjuryStateValue;
		}
		else if(id == "Depression")
		{
			originalVal = DepressionStateValue;
			AddToDepressionStateValue(offset);
			newVal = DepressionStateValue;
		}
		else
		{
			TPDebug.LogError(string.Format("AddToStateValueFromId() => id \"{0}\" not found! Aborting..", id), this);
			return;
		}

		if(!dontWriteInLog)
		{
			EffectsLog.Get(false).AddEntry(Localization.Format("LOG_StateOffset", _Name, DataLookup.GetStateName(id), originalVal, newVal));
			EffectsLog.Get(false).AddDynamicLogEntry(new DLE_StateChange(this, id, originalVal));
		}
	}
	/// <summary>
	/// Sets a state by id and logs only when the value actually changed; when
	/// Cheat_statesCantChange blocks the write, nothing is logged.
	/// </summary>
	public void SetStateValueFromId(string id, float val)
	{
		float originalVal;
		float newVal;

		if(id == "Hunger")
		{
			originalVal = HungerStateValue;
			SetHungerStateValue(val);
			newVal = HungerStateValue;
		}
		else if(id == "Fatigue")
		{
			originalVal =FatigueStateValue;
			SetFatigueStateValue(val);
			newVal = FatigueStateValue;
		}
		else if(id == "Sickness")
		{
			originalVal = SicknessStateValue;
			SetSicknessStateValue(val);
			newVal = SicknessStateValue;
		}
		else if(id == "Injury")
		{
			originalVal = InjuryStateValue;
			SetInjuryStateValue(val);
			newVal = InjuryStateValue;
		}
		else if(id == "Depression")
		{
			originalVal = DepressionStateValue;
			SetDepressionStateValue(val);
			newVal = DepressionStateValue;
		}
		else
		{
			TPDebug.LogError(string.Format("SetStateValueFromId() => id \"{0}\" not found! Aborting..", id), this);
			return;
		}

		if(originalVal != newVal)
		{
			EffectsLog.Get(false).AddEntry(Localization.Format("LOG_StateOffset", _Name, DataLookup.GetStateName(id), originalVal, newVal));
			EffectsLog.Get(false).AddDynamicLogEntry(new DLE_StateChange(this, id, originalVal));
		}
	}
	/// <summary>
	/// Average of a state over living characters, or -1 if none are alive. With an unknown id every
	/// term is -1, so the sum divided by the living count is exactly -1 and an error is logged.
	/// </summary>
	public static float GetStateAverageValueFromId(string id)
	{
		if(__NbCharactersAlive == 0)
			return -1;

		float finalVal = 0;

		for(int i = 0; i < __Characters.Count; i ++)
		{
			if(!__Characters[i]._IsDead)
				finalVal += __Characters[i].GetStateValueFromId(id);
		}

		finalVal /= __NbCharactersAlive;

		if(finalVal == -1)
			TPDebug.LogError(string.Format("GetStateAverageValueFromId() => id \"{0}\" not found!", id));

		return finalVal;
	}

	/// <summary>
	/// Skill penalty from a state: minus the value times a multiplier, rounded. Fatigue has its own
	/// multiplier and the other four share one. An unknown id logs an error and returns 1.
	/// </summary>
	public float GetStateModifier(string id)
	{
		if(id == "Hunger")
		{
			return Mathf.Round(-HungerStateValue * DataLookup.__SKILL_STATE_MALUS_MODIFIER);
		}

		if(id == "Fatigue")
		{
			return Mathf.Round(-FatigueStateValue * DataLookup.__SKILL_FATIGUE_MALUS_MODIFIER);
		}
		
		if(id == "Sickness")
		{
			return Mathf.Round(-SicknessStateValue * DataLookup.__SKILL_STATE_MALUS_MODIFIER);
		}
		
		if(id == "Injury")
		{
			return Mathf.Round(-InjuryStateValue * DataLookup.__SKILL_STATE_MALUS_MODIFIER);
		}
		
		if(id == "Depression")
		{
			return Mathf.Round(-DepressionStateValue * DataLookup.__SKILL_STATE_MALUS_MODIFIER);
		}

		TPDebug.LogError(string.Format("GetStateModifier() => id \"{0}\" not found! Aborting..", id), this);

		return 1;
	}

	/// <summary>
	/// Tooltip for one state: a colored header percentage, the state's effect lines, then one line
	/// for each matching trait held. Trait ids are built from the state id plus a suffix, so traits
	/// must follow that naming. An unknown id returns null.
	/// </summary>
	public string GetStateTooltipText(string id)
	{
		string traitTxt = string.Empty;

		string traitId = id + "_State_Up_Overnight";
		if(HasTrait(traitId))
			traitTxt = string.Format("{0}\n• {1}{2}", traitTxt, Localization.Format("TOOLTIP_Trait", TPHelpers.NguiFormattedColoredStringDisplay(DataLookup.GetTraitName(traitId), Color.red)), Localization.Format("TOOLTIP_Trait_StateIncreaseEveryNight", "[-]", "[FF0000]", Mathf.Round(Mathf.Abs(DataLookup.__TRAITS_OVERNIGHT_DECREASE_RANGE.y)), Mathf.Round(Mathf.Abs(DataLookup.__TRAITS_OVERNIGHT_DECREASE_RANGE.x)), string.Empty));

		traitId = id + "_State_Down_Overnight";
		if(HasTrait(traitId))
			traitTxt = string.Format("{0}\n• {1}{2}", traitTxt, Localization.Format("TOOLTIP_Trait", TPHelpers.NguiFormattedColoredStringDisplay(DataLookup.GetTraitName(traitId), Color.green)), Localization.Format("TOOLTIP_Trait_StateDecreaseEveryNight", "[-]", "[00FF00]", Mathf.Round(Mathf.Abs(DataLookup.__TRAITS_OVERNIGHT_DECREASE_RANGE.y)), Mathf.Round(Mathf.Abs(DataLookup.__TRAITS_OVERNIGHT_DECREASE_RANGE.x)), string.Empty));

		traitId = id + "_State_Up_Mult_Up";
		if(HasTrait(traitId))
			traitTxt = string.Format("{0}\n• {1}{2} {3}", traitTxt, Localization.Format("TOOLTIP_Trait", TPHelpers.NguiFormattedColoredStringDisplay(DataLookup.GetTraitName(traitId), Color.red)), Localization.Format("TOOLTIP_Trait_StateIncreaseQuicker", "[-]", string.Empty), string.Format("({0}[b]x{1}[/b]{2})", "[FF0000]", DataLookup.__TRAITS_STATES_UP_MULT_UP, "[-]"));

		traitId = id + "_State_Up_Mult_Down";
		if(HasTrait(traitId))
			traitTxt = string.Format("{0}\n• {1}{2} {3}", traitTxt, Localization.Format("TOOLTIP_Trait", TPHelpers.NguiFormattedColoredStringDisplay(DataLookup.GetTraitName(traitId), Color.green)), Localization.Format("TOOLTIP_Trait_StateIncreaseSlower", "[-]", string.Empty), string.Format("({0}[b]x{1}[/b]{2})", "[00FF00]", DataLookup.__TRAITS_STATES_UP_MULT_DOWN, "[-]"));

		traitId = id + "_State_Down_Mult_Up";
		if(HasTrait(traitId))
			traitTxt = string.Format("{0}\n• {1}{2} {3}", traitTxt, Localization.Format("TOOLTIP_Trait", TPHelpers.NguiFormattedColoredStringDisplay(DataLookup.GetTraitName(traitId), Color.red)), Localization.Format("TOOLTIP_Trait_StateDecreaseSlower", "[-]", string.Empty), string.Format("({0}[b]x{1}[/b]{2})", "[FF0000]", DataLookup.__TRAITS_STATES_DOWN_MULT_UP, "[-]"));

		traitId = id + "_State_Down_Mult_Down";
		if(HasTrait(traitId))
			traitTxt = string.Format("{0}\n• {1}{2} {3}", traitTxt, Localization.Format("TOOLTIP_Trait", TPHelpers.NguiFormattedColoredStringDisplay(DataLookup.GetTraitName(traitId), Color.green)), Localization.Format("TOOLTIP_Trait_StateDecreaseQuicker", "[-]", string.Empty), string.Format("({0}[b]x{1}[/b]{2})", "[00FF00]", DataLookup.__TRAITS_STATES_DOWN_MULT_DOWN, "[-]"));

		float val = GetStateValueFromId(id);
		string txt = string.Format("[b]{0}   [{1}]{2}%[-][/b]", DataLookup.GetStateName(id).ToUpper(), NGUIText.EncodeColor(_dataTooltipsStateValueToColor.GetColorForValue(val)), val);

		if(id == "Hunger")
		{
			txt = string.Format("{0}\n• {1}", txt, Localization.Format("TOOLTIP_State_EffectOnSkillCategory", TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetStateModifier("Hunger"), false, true, true), Localization.Get("Utility")));
			txt = string.Format("{0}\n• {1}", txt, Localization.Format("TOOLTIP_State_IncreaseOtherOvernightRange", TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(_OvernightDepressionIncreaseDueToHungerRange.x), true, false), TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(_OvernightDepressionIncreaseDueToHungerRange.y), true, false), DataLookup.GetStateName("Depression")));
			txt = string.Format("{0}\n\n• {1}", txt, Localization.Format("TOOLTIP_State_SelfIncreaseEveryNightRange", TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(_OvernightHungerIncreaseRange.x), true, false), TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(_OvernightHungerIncreaseRange.y), true, false)));
		}
		else if(id == "Fatigue")
		{
			txt = string.Format("{0}\n• {1}", txt, Localization.Format("TOOLTIP_State_EffectOnAllSkills", TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetStateModifier("Fatigue"), false, true, true)));
			txt = string.Format("{0}\n• {1}", txt, Localization.Format("TOOLTIP_State_IncreaseOtherOvernightRange", TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(_OvernightDepressionIncreaseDueToFatigueRange.x), true, false), TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(_OvernightDepressionIncreaseDueToFatigueRange.y), true, false), DataLookup.GetStateName("Depression")));
			txt = string.Format("{0}\n\n• {1}", txt, Localization.Format("TOOLTIP_State_IncreaseDueToOtherOvernight", TPHelpers.NguiFormattedColoredFloatDisplay(_OvernightFatigueIncreaseDueToSickness, true, false), DataLookup.GetStateName("Sickness")));
		}
		else if(id == "Sickness")
		{
			txt = string.Format("{0}\n• {1}", txt, Localization.Format("TOOLTIP_State_EffectOnSkillCategory", TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetStateModifier("Sickness"), false, true, true), Localization.Get("Food")));
			txt = string.Format("{0}\n• {1}", txt, Localization.Format("TOOLTIP_State_IncreaseOtherOvernightRange", TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(_OvernightDepressionIncreaseDueToSicknessRange.x), true, false), TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(_OvernightDepressionIncreaseDueToSicknessRange.y), true, false), DataLookup.GetStateName("Depression")));
			txt = string.Format("{0}\n• {1}", txt, Localization.Format("TOOLTIP_State_IncreaseOtherOvernight", TPHelpers.NguiFormattedColoredFloatDisplay(_OvernightFatigueIncreaseDueToSickness, true, false), DataLookup.GetStateName("Fatigue")));
			txt = string.Format("{0}\n\n• {1}", txt, Localization.Format("TOOLTIP_State_SelfIncreaseOvernightRange", TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(_OvernightSicknessIncreaseRange.x), true, false), TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(_OvernightSicknessIncreaseRange.y), true, false)));
			txt = string.Format("{0}\n• [b]{1}[/b] {2}", txt, TPHelpers.NguiFormattedColoredFloatDisplay(_OvernightSicknessContaminationChance, true, true), Localization.Format("TOOLTIP_State_SicknessContamination", TPHelpers.NguiFormattedColoredFloatDisplay(_OvernightSicknessContaminationValue, true, false), DataLookup.GetStateName("Sickness")));
		}
		else if(id == "Injury")
		{
			txt = string.Format("{0}\n• {1}", txt, Localization.Format("TOOLTIP_State_EffectOnSkillCategory", TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetStateModifier("Injury"), false, true, true), Localization.Get("Physical")));
			txt = string.Format("{0}\n• {1}", txt, Localization.Format("TOOLTIP_State_IncreaseOtherOvernightRange", TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(_OvernightDepressionIncreaseDueToInjuryRange.x), true, false), TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(_OvernightDepressionIncreaseDueToInjuryRange.y), true, false), DataLookup.GetStateName("Depression")));
			txt = string.Format("{0}\n\n• {1}", txt, Localization.Format("TOOLTIP_State_IncreaseDueToSkillUse", TPHelpers.NguiFormattedColoredFloatDisplay(_InjuryIncreaseDueToPhysicalSkillUse, true, false), Localization.Get("Physical")));
		}
		else if(id == "Depression")
		{
			txt = string.Format("{0}\n• {1}", txt, Localization.Format("TOOLTIP_State_EffectOnSkillCategory", TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetStateModifier("Depression"), false, true, true), Localization.Get("Mental")));
			txt = string.Format("{0}\n• {1}", txt, Localization.Get("TOOLTIP_State_IncreaseNegativeOpinion"));
			txt = string.Format("{0}\n\n• {1}", txt, Localization.Format("TOOLTIP_State_IncreaseDueToOtherOvernightRange", TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(_OvernightDepressionIncreaseDueToHungerRange.x), true, false), TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(_OvernightDepressionIncreaseDueToHungerRange.y), true, false), DataLookup.GetStateName("Hunger")));
			txt = string.Format("{0}\n• {1}", txt, Localization.Format("TOOLTIP_State_IncreaseDueToOtherOvernightRange", TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(_OvernightDepressionIncreaseDueToSicknessRange.x), true, false), TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(_OvernightDepressionIncreaseDueToSicknessRange.y), true, false), DataLookup.GetStateName("Sickness")));
			txt = string.Format("{0}\n• {1}", txt, Localization.Format("TOOLTIP_State_IncreaseDueToOtherOvernightRange", TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(_OvernightDepressionIncreaseDueToFatigueRange.x), true, false), TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(_OvernightDepressionIncreaseDueToFatigueRange.y), true, false), DataLookup.GetStateName("Fatigue")));
			txt = string.Format("{0}\n• {1}", txt, Localization.Format("TOOLTIP_State_IncreaseDueToOtherOvernightRange", TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(_OvernightDepressionIncreaseDueToInjuryRange.x), true, false), TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(_OvernightDepressionIncreaseDueToInjuryRange.y), true, false), DataLookup.GetStateName("Injury")));
		}
		else
		{
			TPDebug.LogError(string.Format("GetStateTooltipText() => id \"{0}\" not found! Aborting..", id), this);
			return null;
		}

		// Trait lines are appended only when at least one trait matched.
		if(!string.IsNullOrEmpty(traitTxt))
			txt = string.Format("{0}\n{1}", txt, traitTxt);

		return txt;
	}

	/// <summary>
	/// Returns the state value wrapped in an NGUI color tag from the state color table, optionally
	/// in bold.
	/// </summary>
	public string GetColoredStateValue(string stateId, bool bold = true)
	{
		float val = GetStateValueFromId(stateId);

		return string.Format("{0}[{1}]{2}[-]{3}", bold ? "[b]" : string.Empty, NGUIText.EncodeColor(_dataTooltipsStateValueToColor.GetColorForValue(val)), val, bold ? "[/b]" : string.Empty);
	}
	/// <summary>
	/// Short text for one state: the table's localization key for the value plus the rounded
	/// percentage. Above 40 it is bold, and above 80 also red: 85 gives bold red, 50 bold only, 40
	/// plain.
	/// </summary>
	public string GetStateTextRecap(string stateId)
	{
		string res;
		float val;

		if(stateId == "Hunger")
		{
			val = HungerStateValue;
			res = _dataHungerTextRecap.GetStringForValue(val);
		}
		else if(stateId == "Fatigue")
		{
			val = FatigueStateValue;
			res = _dataFatigueTextRecap.GetStringForValue(val);
		}
		else if(stateId == "Sickness")
		{
			val = SicknessStateValue;
			res = _dataSicknessTextRecap.GetStringForValue(val);
		}
		else if(stateId == "Injury")
		{
			val = InjuryStateValue;
			res = _dataInjuryTextRecap.GetStringForValue(val);
		}
		else if(stateId == "Depression")
		{
			val = DepressionStateValue;
			res = _dataDepressionTextRecap.GetStringForValue(val);
		}
		else
		{
			TPDebug.LogError(string.Format("GetStateTextRecap() => id \"{0}\" not found!", stateId), this);
			res = "ERROR";
			val = 0;
		}

		if(!string.IsNullOrEmpty(res))
			res = string.Format("{0} ({1}%)", Localization.Get(res), Mathf.RoundToInt(val));

		if(val > 40)
		{
			res = "[b]" + res + "[/b]";

			if(val > 80)
				res = string.Format("{1}{0}[-]", res, "[FF0000]");
		}

		return res;
	}
	/// <summary>
	/// One sentence naming the notable states, from lines collected in the order injury, fatigue,
	/// depression, sickness, hunger. Each new line is prepended, so the output is reversed and the
	/// word "and" sits before the first collected line: A, B, C give "C, B and A". The result is
	/// null for dead characters or when no state gives text.
	/// </summary>
	public string GetStatesTextRecap()
	{
		string txt = string.Empty;
		string and = string.Empty;

		//Dead char equivalent msg (Error)
		if(_IsDead)
			return null;

		//Store lines to be written
		List<string> lines = new List<string>();

		//Inspect states
		string current;
		current = GetStateTextRecap("Injury");
		if(!string.IsNullOrEmpty(current))
			lines.Add(current);

		current = GetStateTextRecap("Fatigue");
		if(!string.IsNullOrEmpty(current))
			lines.Add(current);

		current = GetStateTextRecap("Depression");
		if(!string.IsNullOrEmpty(current))
			lines.Add(current);

		current = GetStateTextRecap("Sickness");
		if(!string.IsNullOrEmpty(current))
			lines.Add(current);

		current = GetStateTextRecap("Hunger");
		if(!string.IsNullOrEmpty(current))
			lines.Add(current);

		//All content greens
		if(lines.Count == 0)
			return null;

		//Write lines
		for(int i = 0; i < lines.Count; i ++)
		{
			txt = string.Format("{0}{1}{2}", lines[i], and, txt);

			//Write comma?
			if(i != lines.Count - 1)
				and = string.IsNullOrEmpty(and) ? " " + Localization.Get("And") + " " : ", ";
		}

		// The output is a color tag, the name, a second color tag, the localized Is, the joined
		// text and a period.
		return string.Format("{3}{0}{4} {2} {1}.", _Name, txt, Localization.Get("Is"), "[FF8E8E]", "[9E393A]");
	}

	//Relationship
	private void InitOpinionsDict()
	{
		// Builds _opinions keyed by target character id. A saved entry is rebuilt from its
		// Vector2, with x passed as the value and y as the second argument; other entries are
		// copied from the template, and duplicate ids keep the first. The template reference is
		// dropped afterwards.
		string id;
		Vector2 savedData;
		foreach(DataCharacterOpinion data in _dataCharacterOpinions.Opinions)
		{
			id = data._TargetCharacter;

			if(_opinions.ContainsKey(id))
				continue;

			//Add opinion, initialized with saved data if available
			DataCharacterOpinion newOpinion;
			if(_SavedData.Opinions.TryGetValue(id, out savedData))
			{
				newOpinion = new DataCharacterOpinion(id, savedData.x, savedData.y);
			}
			//OR init with data from the original opinion
			else
			{
				newOpinion = new DataCharacterOpinion(data);
			}

			_opinions.Add(id, newOpinion);
		}

		_dataCharacterOpinions = null;
	}

	/// <summary>
	/// Returns -101 as a sentinel for an unknown id and for this character's own name.
	/// </summary>
	public float GetOpinionValue(string characterId)
	{
		DataCharacterOpinion opinion;
		if(!_opinions.TryGetValue(characterId, out opinion) || characterId == name)
			return -101;

		return opinion.GetValue();
	}
	/// <summary>
	/// Changes this character's opinion of another character, who must be alive. The multipliers
	/// come from the target's Opinions_On_Me traits. When both opinions reach the maximum, or both
	/// reach the minimum, Steam stats are notified. The new value is saved with 0 as its second
	/// field, and the multiplied offset is logged.
	/// </summary>
	public void AddToOpinionValue(string characterId, float offset)
	{
		CharacterEntity targetChar = GetCharacter(characterId);
		if(targetChar == null || targetChar._IsDead)
			return;

		DataCharacterOpinion opinion;
		if(!_opinions.TryGetValue(characterId, out opinion) || characterId == name)
			return;

		//Apply traits mult
		if(offset > 0)
		{
			if(targetChar.HasTrait("Opinions_On_Me_Up_Mult_Up"))
				offset *= DataLookup.__TRAITS_OPINIONS_OF_OTHERS_UP_MULT_UP;

			if(targetChar.HasTrait("Opinions_On_Me_Up_Mult_Down"))
				offset *= DataLookup.__TRAITS_OPINIONS_OF_OTHERS_UP_MULT_DOWN;
		}
		else if(offset < 0)
		{
			if(targetChar.HasTrait("Opinions_On_Me_Down_Mult_Up"))
				offset *= DataLookup.__TRAITS_OPINIONS_OF_OTHERS_DOWN_MULT_UP;

			if(targetChar.HasTrait("Opinions_On_Me_Down_Mult_Down"))
				offset *= DataLookup.__TRAITS_OPINIONS_OF_OTHERS_DOWN_MULT_DOWN;
		}

		opinion.AddToValue(offset);

		//Success? check for both opinions to be max
		if(opinion.GetValue() == DataCharacterOpinion.__MAX_OPINION_VALUE && targetChar.GetOpinionValue(Name) == DataCharacterOpinion.__MAX_OPINION_VALUE)
		{
			if(SteamStatsAndAchievements.Get(true))
				SteamStatsAndAchievements.Get(false).OnCharactersRelationshipReachedValue(DataCharacterOpinion.__MAX_OPINION_VALUE);
		}
		//Fail? check for both opinions to be min
		else if(opinion.GetValue() == DataCharacterOpinion.__MIN_OPINION_VALUE && targetChar.GetOpinionValue(Name) == DataCharacterOpinion.__MIN_OPINION_VALUE)
		{
			if(SteamStatsAndAchievements.Get(true))
                SteamStatsAndAchievements.Get(false).OnCharactersRelationshipReachedValue(DataCharacterOpinion.__MIN_OPINION_VALUE);
		}

		//And save changes
		_SavedData.UpdateOpinion(characterId, opinion.GetValue(), 0);

		EffectsLog.Get(false).AddEntry(Localization.Format("LOG_OpinionOffset", _Name, targetChar._Name, offset, (offset > 0 ? "+" : string.Empty)));
	}
	/// <summary>
	/// Scales an opinion offset by this character's own Opinions_On_Me traits, the same scaling
	/// AddToOpinionValue applies using the target; call it on the character being judged.
	/// </summary>
	public float GetOpinionRealOffset(float offset)
	{
		//Use real offset
		//Apply traits mult
		if(offset > 0)
		{
			if(HasTrait("Opinions_On_Me_Up_Mult_Up"))
				offset *= DataLookup.__TRAITS_OPINIONS_OF_OTHERS_UP_MULT_UP;

			if(HasTrait("Opinions_On_Me_Up_Mult_Down"))
				offset *= DataLookup.__TRAITS_OPINIONS_OF_OTHERS_UP_MULT_DOWN;
		}
		else if(offset < 0)
		{
			if(HasTrait("Opinions_On_Me_Down_Mult_Up"))
				offset *= DataLookup.__TRAITS_OPINIONS_OF_OTHERS_DOWN_MULT_UP;

			if(HasTrait("Opinions_On_Me_Down_Mult_Down"))
				offset *= DataLookup.__TRAITS_OPINIONS_OF_OTHERS_DOWN_MULT_DOWN;
		}

		return offset;
	}
	/// <summary>
	/// Mean opinion over ordered pairs of distinct living characters, so each pair counts in both
	/// directions. If A rates B at 20 and B rates A at 40, the score is (20 + 40) / 2 = 30. Fewer
	/// than two entries give 0, and Max(1, pairs) avoids dividing by zero when no living pair
	/// remains.
	/// </summary>
	public static float GetTotalRelationshipScore(List<CharacterEntity> characters)
	{
		if(characters == null || characters.Count <= 1)
			return 0;

		float res = 0;
		int nbPairs = 0;

		for(int i = 0; i < characters.Count; i ++)
		{
			if(characters[i] == null || characters[i]._IsDead)
				continue;

			for(int j = 0; j < characters.Count; j ++)
			{
				if(characters[j] == null || characters[j]._IsDead)
					continue;
				
				if(i == j)
					continue;

				res += characters[i].GetOpinionValue(characters[j].Name);
				nbPairs ++;
			}
		}

		res /= Mathf.Max(1, nbPairs);

		return res;
	}

	/// <summary>
	/// Returns true when a 0-100 roll is at or above the fail chance, so a fail chance of 30 yields
	/// true about 70% of the time.
	/// </summary>
	public bool OpinionFailAgainstDepressionCheck()
	{
		return UnityEngine.Random.value * 100 >= _DepressionCoopActionOpinionFailChances;
	}
	/// <summary>
	/// Group version. It averages depression over the non-null actors and scores their
	/// relationships. It then rolls against the fail chance from the first actor's tables for that
	/// depression and score. A null list, or one with no non-null actors, returns false.
	/// </summary>
	public static bool OpinionFailAgainstDepressionCheck(List<CharacterEntity> actors)
	{
		if(actors == null)
			return false;
		
		//Get average depression
		float averageDepression = 0;
		int nb = 0;
		for(int i = 0; i < actors.Count; i ++)
		{
			if(actors[i] == null)
				continue;
			
			averageDepression += actors[i].DepressionStateValue;
			nb ++;
		}
		
		if(nb == 0)
			return false;
		
		averageDepression /= nb;
		
		//Compute total opinions
		float totalOpinions = GetTotalRelationshipScore(actors);
		
		return UnityEngine.Random.value * 100 >= actors[0].GetDepressionCoopActionOpinionFailChancesForValue(averageDepression, totalOpinions);
	}

	public string GetOpinionTooltipText(CharacterEntity other)
	{
		if(other == null)
		{
			TPDebug.LogError("GetOpinionTooltipText() => other is null! Aborting..", this);
			return null;
		}

		// Format arguments: {0} is the two characters' total relationship score, {1} the title,
		// and the rest each character's opinion text and value about the other.
		return string.Format("[b]{1}   {0}[/b]\n• {2} {3}\n• {4} {5}",
			GetTotalRelationshipScore(new List<CharacterEntity>() { this, other }),
			Localization.Get("Relationship_caps"),
			Localization.Format("TOOLTIP_Relationship_OpinionAboutOther", _Name, other._Name),
			GetOpinionValue(other._Name),
			Localization.Format("TOOLTIP_Relationship_OpinionAboutOther", other._Name, _Name),
			other.GetOpinionValue(_Name));
	}

	//Traits
	protected void InitTraits()
	{
		// The trait data object initializes itself with this character, after skills, states,
		// levels and opinions exist.
		_dataCharacterTraits.Init(this);
	}

	/// <summary>
	/// True when the trait data has no traits left to discover;
	/// GetCharactersFromListThatCanUnlockTraits filters on it.
	/// </summary>
	public bool _AllTraitsDiscovered
	{
		get
		{
			return _dataCharacterTraits._AllTraitsDiscovered;
		}
	}

	public void UnlockRandomTrait()
	{
		_dataCharacterTraits.UnlockNewRandomTrait(this);
	}
	public void UnlockGivenTrait(string traitId)
	{
		_dataCharacterTraits.UnlockGivenTrait(this, traitId);
	}
	public void AddToTraitXp(float offset)
	{
		_dataCharacterTraits.AddToXp(this, offset);
	}
	/// <summary>
	/// A trait id unknown to DataLookup counts as not held. Otherwise, membership in the unlocked
	/// ids list decides.
	/// </summary>
	public bool HasTrait(string traitId)
	{
		DataTrait trait = DataLookup.GetTrait(traitId);
		if(trait == null)
			return false;

		return _dataCharacterTraits._TraitsIds.Contains(traitId);
	}

	/// <summary>
	/// Returns a new list of the non-null, living characters that still have traits to discover; a
	/// null input gives null.
	/// </summary>
	public static List<CharacterEntity> GetCharactersFromListThatCanUnlockTraits(List<CharacterEntity> originalList)
	{
		if(originalList == null)
			return null;

		List<CharacterEntity> res = new List<CharacterEntity>();

		for(int i = 0; i < originalList.Count; i ++)
		{
			CharacterEntity character = originalList[i];

			if(character == null || character._IsDead || character._AllTraitsDiscovered)
				continue;

			res.Add(character);
		}

		return res;
	}

	public List<string> _TraitsIds
	{
		get
		{
			return _dataCharacterTraits._TraitsIds;
		}
	}

	public int NbUnlockedTraitsOnStart
	{
		get
		{
			return _nbUnlockedTraitsOnStart;
		}
	}

	//Food Sharing
	public static void PrepareAllForFoodSharing(bool start)
	{
		// No filter is needed here, because PrepareForFoodSharing returns early for dead
		// characters.
		for(int i = 0, l = __Characters.Count; i < l; i ++)
			__Characters[i].PrepareForFoodSharing(start);
	}
	/// <summary>
	/// On start, it saves the tint and lets the character eat only when hunger is above 0; the
	/// others are faded through SetCantEat. On end, it restores the saved tint.
	/// </summary>
	public void PrepareForFoodSharing(bool start)
	{
		if(_IsDead)
			return;

		if(start)
		{
			//First backup color
			BackupTint();

			//Not eatable if no hungerValue
			if(HungerStateValue > 0)
            {
				_CanEat = true;
            }
            else
                SetCantEat();
		}
		else
		{
			//Restore color
			RestoreTint();
		}
	}
	/// <summary>
	/// Uses the item through CActionEffect, then tweens the hunger gauge to the new floored hunger.
	/// Floored sickness is compared before and after. If it changed, a sickness gauge is created
	/// under the food-sharing container, starting at the old value, following 20 units above the
	/// character and destroying itself when its tween ends. Once hunger floors to 0, the character
	/// can no longer eat.
	/// </summary>
	public void Feed(string itemId)
	{
		//Create new state tweening gauge for sickness, if the value changes
		int sicknessVal = Mathf.FloorToInt(SicknessStateValue);

		//Eat
		CActionEffect.UseItem(this, itemId);
		StartCoroutine(ShareTheFoodHungerGauge.TweenTo(Mathf.FloorToInt(HungerStateValue), 1f, 0f));

		if(sicknessVal != Mathf.FloorToInt(SicknessStateValue))
		{
			ShareTheFoodSicknessGauge = NGUITools.AddChild(DayManager.Get(false)._ShareTheFoodHungerGaugesContainerTR.gameObject, Resources.Load(string.Format("{0}CharStateTweeningGauge", "Prefabs/Interface/DynamicLogs/")) as GameObject).GetComponent<CharacterStateGauge>();
			ShareTheFoodSicknessGauge.Init(this, "Sickness");
			ShareTheFoodSicknessGauge.Value = sicknessVal;

			//Follow
			FollowEntity follow = ShareTheFoodSicknessGauge.gameObject.AddMissingComponent<FollowEntity>();
			follow.Target = this;
			follow.AdditionalOffset = new Vector2(0, 20);

			ShareTheFoodSicknessGauge.DestroyOnTweenEnd = true;
			StartCoroutine(ShareTheFoodSicknessGauge.TweenTo(Mathf.FloorToInt(SicknessStateValue), 1f, 1f));
		}

		if(Mathf.FloorToInt(HungerStateValue) == 0)
		{
			SetCantEat();
		}
	}
	/// <summary>
	/// Clears _CanEat and tints the sprite white at 60% alpha; ending food sharing puts the saved
	/// tint back through RestoreTint.
	/// </summary>
	public void SetCantEat()
	{
		_CanEat = false;
		Tint(new Color(1f, 1f, 1f, 0.6f));
	}

	//OnMouse
	public override void OnClick()
	{
		//Feed target char with current drag food if it exists
		if(DayManager.Get(false)._SharingTheFood && DayManager.Get(false).CurrentlyDraggedFoodId != null)
			DayManager.Get(false).CurrentlyDraggedFoodSlot.SimulateDrag = false;

		// During food sharing, a click first ends the dragged food slot's simulated drag. After
		// that, clicks are ignored while time advances or a result is shown outside the camp.
		if(DayManager.Get(false)._AdvancingTime || EffectsLog.Get(false)._DisplayingActionResultOutsideCamp)
			return;

		if(_extendedDebug.Logs)
			TPDebug.Log("Clicked", this);

		// A click during a simulated drag drops it. Otherwise NGUI touch id -1 (left button) opens
		// the camp actions popup and -2 (right button) starts the simulated drag.
		if(_simulateDrag)
		{
			SimulateDrag = false;
		}
		else
		{
			//Left clic
			if(UICamera.currentTouchID == -1)
				Logic.Get(false).CActionsPopup.Display(this);
			//Right clic
			else if(UICamera.currentTouchID == -2)
				SimulateDrag = true;
		}
	}
	/// <summary>
	/// During food sharing with a simulated food drag, hovering makes this character the feeding
	/// target and plays a hover sound, and leaving clears the target. Then, unless a result is
	/// shown outside the camp, the slot owner's HUD info is hidden while the pointer is over the
	/// character.
	/// </summary>
	public override void OnHover(bool isOver)
	{
		base.OnHover(isOver);

		//For food sharing
		if(DayManager.Get(false)._SharingTheFood && _CanEat && DayManager.Get(false).CurrentlyDraggedFoodId != null && DayManager.Get(false).CurrentlyDraggedFoodSlot != null && DayManager.Get(false).CurrentlyDraggedFoodSlot.SimulateDrag)
		{
			Debug.Log("Char hover " + isOver);

			if(isOver)
			{
				SoundManager.Get(false).PlayEntityHoverSound();
				DayManager.Get(false).CurrentlyHoveredCharacter = this;
			}
			else
			{
				DayManager.Get(false).CurrentlyHoveredCharacter = null;
			}
		}

		if(EffectsLog.Get(false)._DisplayingActionResultOutsideCamp)
			return;

		//Hide hud because we need to (HUD is never disabled when confirming CAction effects, but we don't want to display infos while the effects are still displaying)
		if(CurrentSlot != null)
			CurrentSlot.OwnerEntity.DisplayHudInfo(!isOver);
	}

	/// <summary>
	/// A left-button drag takes the normal drag path; any other button switches to simulated drag,
	/// which LateUpdate keeps moving.
	/// </summary>
	public void OnDragStart()
	{
		//Left clic
		if(UICamera.currentTouchID == -1)
			StartDrag();
		//Other buttons
		else
			SimulateDrag = true;
	}
	/// <summary>
	/// Only left-button drags are updated here and in OnDragEnd; simulated drags are moved by
	/// LateUpdate and ended by a click.
	/// </summary>
	public void OnDrag()
	{
		//Left clic
		if(UICamera.currentTouchID == -1)
			UpdateDrag();
	}
	public void OnDragEnd()
	{
		//Left clic
		if(UICamera.currentTouchID == -1)
			EndDrag();
	}
	/// <summary>
	/// Clears the food-sharing target when a dragged food leaves this character.
	/// </summary>
	public override void OnDragOut()
	{
		base.OnDragOut();

		//For food sharing
		if(DayManager.Get(false)._SharingTheFood && _CanEat && DayManager.Get(false).CurrentlyDraggedFoodId != null)
        {
            DayManager.Get(false).CurrentlyHoveredCharacter = null;
        }
    }
	/// <summary>
	/// Makes this character the food-sharing target when a dragged food enters it.
	/// </summary>
	public override void OnDragOver()
	{
		base.OnDragOver();

		//For food sharing
		if(DayManager.Get(false)._SharingTheFood && _CanEat && DayManager.Get(false).CurrentlyDraggedFoodId != null)
		{
            SoundManager.Get(false).PlayEntityHoverSound();
            DayManager.Get(false).CurrentlyHoveredCharacter = this;
        }
	}

	//Debug
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
}
