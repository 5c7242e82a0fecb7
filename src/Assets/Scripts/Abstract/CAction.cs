/*
 * Base component for an action offered by an entity, which is found as the Entity on the parent
 * object in Awake. GoToNextStep either executes at once with no actors or opens the popup that
 * matches IntermediaryPopup. PrepareAndExecute clears the effects logs and lets an associated
 * event take over. If no event takes over, it resolves a possible fight and then calls Execute.
 * Execute grants skill XP, shows the result popup, counts down uses and may strip actions from the
 * owner. AreConditionsMet decides whether the action's Conditions currently hold.
 */
using UnityEngine;
using System.Collections.Generic;


public abstract class CAction : TPBehavior
{
	/// <summary>
	/// Index is built into the localization keys for the name and description, for example owner
	/// "Well" with Index 2 gives "Entity_Well_CAction_Name_2".
	/// </summary>
	public int Index = -1;

	public int MaxActors            = 3;
	public bool DoDisplayActionResult	= true;
	/// <summary>
	/// Awake forces this to false unless IntermediaryPopup is ActorsChoice, so only actions with
	/// chosen actors get the sequenced display that reads actors[0].
	/// </summary>
	public bool ActionResultIsSequenced	= true;

	public string Name;
	public string Description;

	public string IconSpriteName;

	public bool IfLastOneDestroyEntity;

	/// <summary>
	/// A positive count is decremented by each Execute, and the action is removed at zero. A
	/// starting value of 0 is never decremented, because Execute tests for a value greater than 0.
	/// </summary>
	public int NbUses = -1;
	/// <summary>
	/// When this is null, Execute grants no XP and Awake sets ResultDisplayType to Nothing.
	/// </summary>
	public DataSkill SkillToCheck;

	public string OptionalStateDisplayId;

	public List<string> TooltipStates = new List<string>();
	public List<string> TooltipSkills = new List<string>();

	// Intermediary popups
	public E_CActionIntermediaryPopup IntermediaryPopup;

	// Result display
	public E_CActionResultDisplayType ResultDisplayType;

	// Entity properties changes
	public bool RemoveAllCActionsOnUse; // all of this entity's actions removed on use

	// Conditions
	[System.Serializable]
	public class CActionsCondition
	{
		public E_CActionConditionType ConditionType;
		public string idToCheck;
	}
	/// <summary>
	/// AreConditionsMet combines these as a logical AND, and an empty list passes.
	/// </summary>
	public List<CActionsCondition> Conditions;


	//==============================
	// Private & protected
	//==============================
	// Hidden
	public Entity _OwnerEntity { get; protected set; }
	protected bool _dontAddXpToSkillToCheck = false;
	protected bool _dontAddOpinionOnExecution = false;

	protected bool _hijackedByEvent = false;
	/// <summary>
	/// FightOccuring resets this on every call, and Execute passes it to the sequenced result
	/// display.
	/// </summary>
	protected bool _fightOccurs = false;
	/// <summary>
	/// This holds the monster drawn from the current room when a fight occurs. It is not cleared
	/// when no fight happens, so it keeps the previous value.
	/// </summary>
	protected string _monsterId;


	//================================================
	// Methods
	//================================================
	// MonoBehaviour
	protected override void Awake()
	{
		// The cache mask is zeroed before base.Awake runs.
		TPFlagsHelper.SetToZero(ref _cacheMask);
		
		base.Awake();

		if(base.transform.parent != null)
		{
			// Most members dereference _OwnerEntity, so the action must sit under an object that
			// carries an Entity component.
			_OwnerEntity = base.transform.parent.GetComponent<Entity>();
		}

		if(SkillToCheck == null)
		{
			ResultDisplayType = E_CActionResultDisplayType.Nothing;
		}

		// This runs after the serialized value is loaded, so an inspector value of true is
		// overridden for every popup type except ActorsChoice.
		if(IntermediaryPopup != E_CActionIntermediaryPopup.ActorsChoice) ActionResultIsSequenced = false;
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



	/// <summary>
	/// The order is fixed: flush the logs, then check for an event, then roll a fight, then
	/// execute. FightOccuring must run before Execute so that _fightOccurs and _monsterId are set
	/// when the sequenced result is displayed.
	/// </summary>
	public virtual void PrepareAndExecute(List<CharacterEntity> actors)
	{
		TPSingleton<EffectsLog>.Get().Flush();
		TPSingleton<EffectsLog>.Get().FlushDynamicLog();

		// When an event takes over, no fight, XP, result popup or use decrement happens for this
		// call.
		if(HijackedByEvent(actors)) return;

		FightOccuring(actors);

		Execute(actors);
	}

	public virtual void Execute(List<CharacterEntity> actors)
	{
		for(int i=0, len=actors.Count; i<len; i++)
		{
			if(actors[i] != null && SkillToCheck != null && !_dontAddXpToSkillToCheck)
			{
				actors[i].SkillGainStandardXp(SkillToCheck.name);
			}
		}

		if(DoDisplayActionResult)
		{
			PrepareActionResultPopup();

			if(ActionResultIsSequenced)
			{
				// The coroutine runs on the EffectsLog singleton and is given the first actor, so
				// at least one actor is required here.
				TPSingleton<EffectsLog>.Get().StartCoroutine(TPSingleton<EffectsLog>.Get().DisplayCActionResultOutsideCamp(actors[0], _fightOccurs,  _monsterId));
			}
			else
			{
				TPSingleton<Logic>.Get().ActionResultPopup.Display();
			}
		}

		if(NbUses > 0) // if number of uses is -1, in infinite use
		{
			NbUses--;
			// For example, NbUses 2 becomes 1 and is saved to the room data; the next use brings
			// it to 0 and removes the action instead of saving.
			if(NbUses == 0)
			{
				_OwnerEntity.RemoveCAction(this);
			}
			else
			{
				// Save new number of uses on ClientCurrentPlayer  (usefull when we quit the room)
				_OwnerEntity._OwnerRoom._SavedData.UpdateEntityCActionNbUses(this, NbUses);
			}
		}

		// This check runs after use counting, so an action can be removed individually and then
		// again through RemoveAllCActions.
		if(RemoveAllCActionsOnUse) _OwnerEntity.RemoveAllCActions();
	}

	public virtual float GetValueBeforeAction()
	{
		return -1f;
	}

	public virtual float GetValueAfterAction(List<CharacterEntity> actors)
	{
		// For example, two actors with final skill values 40 and 60 give -1 + 40 + 60 = 99 with
		// the base GetValueBeforeAction.
		float val = GetValueBeforeAction();
		for(int i=0, len=actors.Count; i<len; i++)
		{
			if(actors[i] != null)
				val += actors[i].GetSkillFinalValue(SkillToCheck.name);
		}

		return val;
	}


	public virtual float GetValuePercentageBeforeAction()
	{
		return GetValueBeforeAction();
	}

	public virtual float GetValuePercentageAfterAction(List<CharacterEntity> actors)
	{
		return GetValueAfterAction(actors);
	}


	public bool IsConditionMet(CActionsCondition condition)
	{
		// A missing condition or type None passes, while any type not handled below falls through
		// to false.
		if(condition == null || condition.ConditionType == E_CActionConditionType.None) return true;

		if(condition.ConditionType == E_CActionConditionType.Flag)
		{
			GameFlag flag = TPSingleton<GameFlags>.Get().GetFlag(condition.idToCheck);
			return flag != null && flag.value;
		}
		else if(condition.ConditionType == E_CActionConditionType.CharacterStateValue)
		{
			CharacterEntity character = _OwnerEntity as CharacterEntity;
			if(character == null)
			{
				TPDebug.LogError("IsConditionMet() => CActionCondition of type \"CharacterStateValue\" HAVE TO have a CharacterEntity as owner. Abortiing...", this);
				return false;
			}

			// A state condition holds only when the owner's state value is strictly above zero.
			return character.GetStateValueFromId(condition.idToCheck) > 0f;
		}
		else if(condition.ConditionType == E_CActionConditionType.ItemInInventory)
		{
			return TPSingleton<Inventory>.Get().IsItemInInventory(condition.idToCheck);
		}

		return false;
	}

	public bool AreConditionsMet()
	{
		for(int i=0; i<Conditions.Count; i++)
		{
			if(!IsConditionMet(Conditions[i]))
			{
				return false;
			}
		}

		return true;
	}



	/// <summary>
	/// The dispatch follows IntermediaryPopup, and any other popup value does nothing.
	/// </summary>
	public void GoToNextStep()
	{
		// Action needs no actor, execute it
		if(IntermediaryPopup == E_CActionIntermediaryPopup.None)
		{
			PrepareAndExecute(new List<CharacterEntity>());
		}
		// Go select targets
		else if(IntermediaryPopup == E_CActionIntermediaryPopup.ActorsChoice)
		{
			TPSingleton<Logic>.Get().ActionActorsChoicePopup.Display(this);
		}
		// Crafting popup
		else if(IntermediaryPopup == E_CActionIntermediaryPopup.Crafting)
		{
			TPSingleton<Logic>.Get().CraftingPopup.Display(this);
		}
		// Item Selection popup
		else if(IntermediaryPopup == E_CActionIntermediaryPopup.ItemSelection)
		{
			TPSingleton<Logic>.Get().UseItemPopup.Display(this);
		}
	}

	/// <summary>
	/// An owner that is a CharacterEntity uses "Character" in place of its object name, so every
	/// character shares one set of name keys per Index.
	/// </summary>
	public virtual string _Name { get { return Localization.Get("Entity_" + (((_OwnerEntity as CharacterEntity) != null) ? "Character" : (_OwnerEntity.name)) + "_CAction_Name_" + Index); } }
	protected virtual void PrepareActionResultPopup()
	{
		if(ActionResultIsSequenced)
		{
			TPSingleton<Logic>.Get().SequencedActionResultPopup.Prepare(_Name, _Description);
		}
		else
		{
			TPSingleton<Logic>.Get().ActionResultPopup.PrepareForEntity(_OwnerEntity, _Name, _Description);
		}
	}

	public string _Description { get
	{
		// Unlike _Name, the key always uses the owner's object name, and a missing key yields an
		// empty description.
		string key = "Entity_" + _OwnerEntity.name + "_CAction_Desc_" + Index;
		return (Localization.Exists(key)) ? Localization.Get(key) : string.Empty;
	} }


	/// <summary>
	/// Subclasses override this to tie the action to an event; the base returns null.
	/// </summary>
	protected virtual string GetAssociatedEventId() { return null; }

	protected virtual DataEvent GetAssociatedEvent()
	{
		return DataLookup.GetEvent(GetAssociatedEventId());
	}


	protected bool HijackedByEvent(List<CharacterEntity> actors)
	{
		DataEvent dataEvent = GetAssociatedEvent();
		if(dataEvent != null && dataEvent.DoesOccur)
		{
			// The acting character is drawn uniformly from the list, because the int overload of
			// Random.Range excludes the upper bound.
			CharacterEntity actor = actors[Random.Range(0, actors.Count)];

			TPSingleton<Logic>.Get().EventPopup.Display(actor, GetAssociatedEventId());
			
			return true;
		}

		return false;
	}



	/// <summary>
	/// A fight is rolled only for ActorsChoice actions, and only the first actor is tested. A
	/// failed Stealth check deals monster damage reduced by the Fighting action modifier; for
	/// example, damage 20 with a modifier of 0.25 adds 15 Injury. Both Stealth and Fighting XP are
	/// granted whether or not a fight happens.
	/// </summary>
	protected void FightOccuring(List<CharacterEntity> actors)
	{
		_fightOccurs = false;
		DataMonster monster = null;
		if(IntermediaryPopup == E_CActionIntermediaryPopup.ActorsChoice)
		{
			CharacterEntity character = actors[0];

			_fightOccurs = !character.SkillCheck("Stealth");

			if(_extendedDebug.Logs)
			{
				TPDebug.Log(_fightOccurs ? "Fight occurs!" : "Stealth mode succesfully engaged!", this);
			}
			
			if(_fightOccurs)
			{
				_monsterId = TPSingleton<Logic>.Get().CurrentRoom._RandomMonster;
				monster = DataLookup.GetDataMonster(_monsterId);
				
				float damage = monster.GetDamage() * (1f - character.GetSkillActionModifier("Fighting"));
				
				character.AddToStateValueFromId("Injury", damage);
			}

			character.SkillGainStandardXp("Stealth");
			character.SkillGainStandardXp("Fighting");

			TPSingleton<EffectsLog>.Get().BackupDynamicLog(true);
		}
	}
}
