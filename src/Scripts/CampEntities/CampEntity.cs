using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Entity of the camp to which characters are assigned through its slots: at each time advance, the CampRoom runs its CampEntityAction (on a child) with them
/// </summary>
public class CampEntity : Entity
{
	#region Public properties

	/// <summary>
	/// Slots characters can be assigned to (the index is part of the slot's saved id)
	/// </summary>
	public List<CampEntitySlot> Slots = new List<CampEntitySlot>();

	/// <summary>
	/// Optional: every use of _hud is null-checked.
	/// </summary>
	[SerializeField]
	protected AutoRefreshingHud_CampEntity _hud;

	/// <summary>
	/// Tutorial quest validated once the characters sent here have something to do (the one its slots' arrows point at)
	/// </summary>
	[SerializeField]
	protected string _tutoQuestId = string.Empty;

	public CampEntityAction _Action { get; protected set; }

	/// <summary>
	/// Set once the action is used up, the action is removed when all camp actions are executed
	/// </summary>
	public bool NeedToRemoveCampAction { get; set; }

	/// <summary>
	/// Flagged in while the camp wasn't displayed: invisible until it appears (see CampRoom.ExtraordinaryEntityAppear)
	/// </summary>
	public bool WaitingToAppear { get; protected set; }

	#endregion

	#region Unity events

	protected override void Awake()
	{
		base.Awake();

		// Looked up once, on a child. Without one, the entity has no action and its HUD stays
		// hidden.
		_Action = GetComponentInChildren<CampEntityAction>();

		// Each slot needs its owner for the same-entity check when placing characters.
		for (int i = 0; i < Slots.Count; i++)
		{
			Slots[i].OwnerEntity = this;
		}

		if (_hud != null)
		{
			_hud.Target = this;
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		// Sprites start fully transparent so Appear can fade them in.
		if (WaitingToAppear)
		{
			RegisterSubComponents<SpriteRenderer>(true);
			DoToAllSubComponents<SpriteRenderer>(PrepareForFadeIn);
		}
	}

	#endregion

	#region Assigned characters

	/// <summary>
	/// Built fresh on each read, in slot order, with free slots skipped.
	/// </summary>
	public List<CharacterEntity> _AssignedCharacters
	{
		get
		{
			List<CharacterEntity> result = new List<CharacterEntity>();

			for (int i = 0; i < Slots.Count; i++)
			{
				if (Slots[i].AssignedCharacter != null)
				{
					result.Add(Slots[i].AssignedCharacter);
				}
			}

			return result;
		}
	}

	public bool _HasAssignedCharacters
	{
		get { return _AssignedCharacters.Count > 0; }
	}

	/// <summary>
	/// Average of the opinions the assigned characters have of each other (-100 to 100)
	/// </summary>
	public float _AverageOpinion
	{
		get { return CharacterEntity.GetTotalRelationshipScore(_AssignedCharacters); }
	}

	/// <summary>
	/// Called by a slot each time its character changes (null when the slot is freed)
	/// </summary>
	public virtual void OnCharacterAssigned(CharacterEntity character)
	{
		if (_extendedDebug.Logs)
		{
			TPDebug.Log(string.Format("Assigned characters: {0}", _AssignedCharacters.Count), this);
		}

		// The tutorial quest is validated only while it is the current quest and characters are
		// assigned to an action.
		if (_NeedsToExecuteAction && TPSingleton<QuestManager>.Get()._CurrentQuestId == _tutoQuestId)
		{
			TPSingleton<QuestManager>.Get().ValidateCurrentQuestFlag();
		}
	}

	public void PlaceCharacterInFirstSlotAvailable(CharacterEntity character)
	{
		// A character already in one of this entity's slots is not moved. If no slot is free, it
		// stays where it was.
		if (character.CurrentSlot != null && character.CurrentSlot.OwnerEntity == this)
		{
			return;
		}

		for (int i = 0; i < Slots.Count; i++)
		{
			if (Slots[i].AssignedCharacter == null)
			{
				character.CurrentSlot = Slots[i];
				return;
			}
		}
	}

	#endregion

	#region Camp action

	public string _ActionName
	{
		get { return _Action != null ? Localization.Get(_Action.Name) : string.Empty; }
	}

	public virtual bool _NeedsToExecuteAction
	{
		get { return _Action != null && _HasAssignedCharacters; }
	}

	public virtual float GetActionPower()
	{
		// Requires _Action. Check _NeedsToExecuteAction first.
		return _Action.GetActionPower(_AssignedCharacters);
	}

	public Vector2 GetActionEstimatedResults(int listElemIndex, List<CharacterEntity> targets)
	{
		return _Action.GetEstimatedResults(targets, listElemIndex);
	}

	public virtual IEnumerator ExecuteAction()
	{
		yield return StartCoroutine(_Action.Execute(_AssignedCharacters));
	}

	/// <summary>
	/// Scroll the camera to the entity, then execute its action
	/// </summary>
	public IEnumerator GoToAndExecuteAction(float duration)
	{
		yield return StartCoroutine(TPSingleton<ParallaxScrollingCam>.Get().AutoScrollTo(_transform.position.x, duration, false, false));
		yield return StartCoroutine(ExecuteAction());
	}

	/// <summary>
	/// Remove the given camp action (the current one by default), its characters go back to the default slots
	/// </summary>
	public void RemoveCampAction(CampEntityAction action = null)
	{
		// Cleared first, so the pending removal is marked done whichever action is removed.
		NeedToRemoveCampAction = false;

		if (action == null)
		{
			action = _Action;
		}

		if (_extendedDebug.Logs)
		{
			// With no argument and no current action, action is null here.
			TPDebug.Log(string.Format("Removing camp action \"{0}\"", action.Name), this);
		}

		// Removing some other action keeps the current one in place.
		if (action == _Action)
		{
			_Action = null;
		}

		// Unity destroys the component at the end of the frame, not immediately.
		Destroy(action);

		// Every assigned character is sent back to a default slot in the camp room.
		List<CharacterEntity> characters = _AssignedCharacters;
		for (int i = 0; i < characters.Count; i++)
		{
			TPSingleton<Logic>.Get().CampRoom.PlaceCharacterInFirstDefaultSlotAvailable(characters[i]);
		}

		// With _Action cleared, this keeps the HUD hidden.
		DisplayHudInfo(true);
	}

	#endregion

	#region HUD

	/// <summary>
	/// Show or hide the entity's HUD (never shown for an entity that is flagged out, waiting to appear or without action)
	/// </summary>
	public void DisplayHudInfo(bool display)
	{
		if (_hud != null)
		{
			// Shown only if asked, active itself, not waiting to appear, and having an action.
			_hud.gameObject.SetActive(display && gameObject.activeSelf && !WaitingToAppear && _Action != null);
		}
	}

	public void ForceHUDSlotsActivation(bool active)
	{
		if (_hud != null)
		{
			_hud.ForceHUDSlotsActivation(active);
		}
	}

	public void ForceHUDSlotsDraggedCharInfoRefresh()
	{
		if (_hud != null)
		{
			_hud.ForceHUDSlotsDraggedCharInfoRefresh();
		}
	}

	#endregion

	#region Appearance

	public override void OnEntityFlagValueChanged(bool flagVal)
	{
		base.OnEntityFlagValueChanged(flagVal);

		// Flagged in while the camp isn't displayed (it appears when the camp opens), or fading in if it's during time advance (crafted)
		WaitingToAppear = flagVal && !gameObject.activeInHierarchy;

		// Fades in only when flagged in while visible during a time advance. Otherwise nothing
		// changes visually here.
		if (flagVal && !WaitingToAppear && TPSingleton<DayManager>.Get()._AdvancingTime)
		{
			StartCoroutine(Appear(true));
		}

		DisplayHudInfo(true);
	}

	/// <summary>
	/// Make the entity's sprites visible, fading them in if asked
	/// </summary>
	public IEnumerator Appear(bool fade)
	{
		RegisterSubComponents<SpriteRenderer>(true);

		// With fade false the loop is skipped. Halfway through the duration, alpha is 0.5.
		for (float time = 0f; fade && time < __FADE_DURATION; time += Time.deltaTime)
		{
			_fadePercentage01 = time / __FADE_DURATION;
			DoToAllSubComponents<SpriteRenderer>(SetAlphaToFadePercentage);
			yield return null;
		}

		// The loop stops short of 1, so full opacity is set explicitly.
		_fadePercentage01 = 1f;
		DoToAllSubComponents<SpriteRenderer>(SetAlphaToFadePercentage);

		// The wait is cleared before refreshing, so the HUD can show.
		WaitingToAppear = false;
		DisplayHudInfo(true);
	}

	protected void PrepareForFadeIn(SpriteRenderer r)
	{
		r.color = new Color(r.color.r, r.color.g, r.color.b, 0f);
	}

	protected void SetAlphaToFadePercentage(SpriteRenderer r)
	{
		r.color = new Color(r.color.r, r.color.g, r.color.b, _fadePercentage01);
	}

	#endregion
}
