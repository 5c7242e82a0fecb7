using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

// !! DO NOT USE ANY Awake(), Start(), Update(), FixedUpdate(), LateUpdate(), __OnGUI(), OnEnable(), OnDisable(), OnApplicationQuit() etc.
// EVEN IF YOU THINK NO OTHER CLASS WILL IMPLEMENT ANY FUNCTION FROM TPBEHAVIOR, IT MIGHT CHANGE LATER !!
// !! HAVE TO USE protected override void Awake() / Start() / Update() / FixedUpdate() / LateUpdate() / __OnGUI() / OnEnable() / OnDisable() / OnApplicationQuit() etc. INSTEAD !!

public class Entity : TPBehavior
{
	#region Public properties

	/// <summary>
	/// Optional sprite renderer to use as reference (position of Top/Center) instead of the default one (if removed after Awake/at runtime for ex)
	/// </summary>
	public SpriteRenderer OptionalRefSpriteRenderer;
	/// <summary>
	/// Optional action result popup sprite to use for this entity instead of the default one (if meant to have a different sprite from the entity's sprite renderer)
	/// </summary>
	public Sprite OptionalActionResultPopupSprite;
	/// <summary>
	/// Sprite renderer part containing the actual sprite that's rendered
	/// </summary>
	public SpriteRenderer _SpriteRenderer { get; protected set; }

	/// <summary>
	/// Base name for the entity, can be changed for individual entities
	/// </summary>
	public string Name = "Anonymous";
	/// <summary>
	/// Offset when displaying name above the entity
	/// </summary>
	public Vector2 NameDisplayOffset = new Vector2(0f, 10f);

	/// <summary>
	/// Room the entity belongs to
	/// </summary>
	public Room _OwnerRoom { get; protected set; }

	/// <summary>
	/// Whether the entity should be removed once it's no longer needed (depending on whether there will be a delay to the removal or if it can be removed immediately)
	/// </summary>
	public bool _PendingKill { get; protected set; }		// True when the entity should be removed, but it's not possible/needed yet (for ex. try to remove right after receiving resources but the popup is still being displaying, so wait, and then remove)

	#endregion

	#region Transforms

	/// <summary>
	/// Filled in Awake by searching children by name, so the prefab's child objects must keep the
	/// names below. GetActions and Kill use these without a null check.
	/// </summary>
	protected Transform _cActionsContainerTR;
	protected Transform _collidersContainerTR;

	/// <summary>
	/// Renaming a child in the prefab without updating these names breaks the lookups in Awake.
	/// </summary>
	private const string __CACTION_CONTAINER_NAME			= "CActions";
	private const string __COLLIDERS_CONTAINER_NAME		= "Colliders";
	private const string __SPRITE_RENDERER_NAME			= "Visual";

	#endregion

	#region Events triggers

	protected float _fadePercentage01;
	protected const float __FADE_DURATION = 0.4f;

	#endregion

	protected AudioSource _additionalAmbientSource;		// Set from prefab, to handle ex. bushes rustling

	#region Unity events

	#region Awake

	protected override void Awake()
	{
		base.Awake();

		_cActionsContainerTR = TPHelpers.RecursiveFind(transform, __CACTION_CONTAINER_NAME);
		_collidersContainerTR = TPHelpers.RecursiveFind(transform, __COLLIDERS_CONTAINER_NAME);
		// A child named "Visual" carrying a SpriteRenderer is required. The fallbacks below read
		// it, so this line must come first.
		_SpriteRenderer = TPHelpers.RecursiveFind(transform, __SPRITE_RENDERER_NAME).GetComponent<SpriteRenderer>();

		// Falls back to the entity's own renderer, so GetCenter, GetTop and the popup sprite
		// always have a reference.
		if (OptionalRefSpriteRenderer == null)
		{
			OptionalRefSpriteRenderer = _SpriteRenderer;
		}

		// Must run after the renderer fallback above, because it reads that renderer's sprite.
		if (OptionalActionResultPopupSprite == null)
		{
			OptionalActionResultPopupSprite = OptionalRefSpriteRenderer.sprite;
		}

		// Null when the prefab has no AudioSource on the root.
		_additionalAmbientSource = GetComponent<AudioSource>();
	}

	#endregion

	#region Start

	protected override void Start()
	{
		base.Start();

		// Init runs in Start, after Awake has found the containers and renderer it relies on.
		Init();
	}

	#endregion

	#region Update

	protected override void Update()
	{
		base.Update();
	}

	#endregion

	#region FixedUpdate

	protected override void FixedUpdate()
	{
		base.FixedUpdate();
	}

	#endregion

	#region LateUpdate

	protected override void LateUpdate()
	{
		base.LateUpdate();
	}

	#endregion

	#region OnEnable

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	#endregion

	#region OnDisable

	protected override void OnDisable()
	{
		base.OnDisable();
	}

	#endregion

	#endregion

	#region Init

	/// <summary>
	/// Init instance values and references
	/// </summary>
	public override void Init()
	{
		// Init is public and can run again, so pending removal is reset here. The owner room must
		// be found before saved CAction info is loaded, because that step reads the room's saved
		// data.
		_PendingKill = false;

		// Setup a few event triggers
		SetupEventsTriggers();

		// Owner
		_OwnerRoom = TPHelpers.FindInParents<Room>(gameObject);

		// Init CActions
		InitCActions();

		// Check if there is saved info for the existing actions
		LoadPotentialSavedCActionsInfo();
	}

	protected virtual void SetupEventsTriggers()
	{
		// Entities without a colliders container or a UIEventTrigger get no pointer events; this
		// is not an error.
		if (_collidersContainerTR == null)
		{
			return;
		}

		UIEventTrigger eventTriggerComponent = _collidersContainerTR.GetComponent<UIEventTrigger>();
		if (eventTriggerComponent == null)
		{
			return;
		}

		// Clicked
		EventDelegate onClickDelagate = new EventDelegate(OnClick);
		// A new delegate is built on every call. The Contains check relies on EventDelegate
		// equality by target and method, so repeated Init does not stack handlers.
		if (!eventTriggerComponent.onClick.Contains(onClickDelagate))
		{
			eventTriggerComponent.onClick.Add(onClickDelagate);
		}

		// Hovered over
		EventDelegate onHoverOverDelegate = new EventDelegate(OnHoverOver);
		if (!eventTriggerComponent.onHoverOver.Contains(onHoverOverDelegate))
		{
			eventTriggerComponent.onHoverOver.Add(onHoverOverDelegate);
		}

		// Hovered out
		EventDelegate onHoverOutDelegate = new EventDelegate(OnHoverOut);
		if (!eventTriggerComponent.onHoverOut.Contains(onHoverOutDelegate))
		{
			eventTriggerComponent.onHoverOut.Add(onHoverOutDelegate);
		}

		// Drag out (like hover out, but for drag, like in the camera slots i.e.)
		EventDelegate onDragOutDelegate = new EventDelegate(OnDragOut);
		if (!eventTriggerComponent.onDragOut.Contains(onDragOutDelegate))
		{
			eventTriggerComponent.onDragOut.Add(onDragOutDelegate);
		}

		// Drag over (like hover over, but for drag, like in the camera slots i.e.)
		EventDelegate onDragOverDelegate = new EventDelegate(OnDragOver);
		if (!eventTriggerComponent.onDragOver.Contains(onDragOverDelegate))
		{
			eventTriggerComponent.onDragOver.Add(onDragOverDelegate);
		}
	}

	#endregion

	#region CActions

	/// <summary>
	/// Get all CActions of this entity
	/// </summary>
	/// <returns>An array of CAction</returns>
	public CAction[] GetActions()
	{
		// Only components on the container object itself are returned, not its children. The array
		// is empty when there are none.
		return _cActionsContainerTR.GetComponents<CAction>();
	}

	/// <summary>
	/// Remove the given CAction component
	/// </summary>
	/// <param name="action">The CAction to remove</param>
	public void RemoveCAction(CAction action)
	{
		if (_extendedDebug.Logs)
		{
			TPDebug.Log(string.Format("Removing CAction \"{0}\" (type {1})", action.Name, action.GetType()), this);
		}

		// The id is read before Destroy, because it is needed afterwards to update the saved data.
		string savedId = SavedData_Room.GetEntityCActionId(action);

		// Destroy is deferred to the end of the frame, so GetActions below can still return the
		// removed action. The checks compare against it for that reason.
		Destroy(action);

		CAction[] remainingActions = GetActions();
		// The entity dies when nothing real remains. Example: [A, removed] where
		// A.IfLastOneDestroyEntity is true also counts as nothing left.
		if (remainingActions == null || remainingActions.Length == 0 || remainingActions.Length == 1 && remainingActions[0] == action
			|| remainingActions.Length == 2 && remainingActions[1] == action && remainingActions[0].IfLastOneDestroyEntity)
		{
			// We don't have any more actions, so become irrelevant, we just destroy ourselves (but only once we are done fading out completely)
			if (_extendedDebug.Logs)
			{
				TPDebug.Log("No more CAction for me, so I became useless! Bye bye cruel world...", this);
			}

			Kill();
		}
		else
		{
			// Storing 0 remaining uses makes LoadPotentialSavedCActionsInfo destroy this action on
			// the next load.
			_OwnerRoom._SavedData.UpdateEntityCActionNbUses(savedId, 0);
		}
	}

	public void RemoveAllCActions()
	{
		CAction[] actions = GetActions();

		// RemoveCAction already calls Kill when the last action goes, so Kill can run more than
		// once here.
		for (int i = 0; i < actions.Length; ++i)
		{
			RemoveCAction(actions[i]);
		}

		Kill();
	}

	public virtual void InitCActions()
	{
		CAction[] cActions = GetActions();

		for (int i = 0; i < cActions.Length; ++i)
		{
			if (cActions[i] == null)
			{
				continue;
			}

			// Index is the position in GetComponents order. Null entries keep their slot, so
			// indices can have gaps.
			cActions[i].Index = i;
		}
	}

	public virtual void LoadPotentialSavedCActionsInfo()
	{
		CAction[] cActions = GetActions();

		string savedActionId;
		int nbRemainingUse;
		foreach (CAction cAction in cActions)
		{
			savedActionId = SavedData_Room.GetEntityCActionId(cAction);
			// An action with no saved entry keeps its prefab NbUses. A saved 0 destroys it; any
			// other value replaces NbUses.
			if (_OwnerRoom._SavedData.EntitiesCActionsNbUses.TryGetValue(savedActionId, out nbRemainingUse))
			{
				// We have saved data for this action, so change the number of uses left, or destroy the action if no use left
				if (nbRemainingUse == 0)
				{
					// No more use so no more action, destroy it
					Destroy(cAction);
				}
				else
				{
					// Adjust number left
					cAction.NbUses = nbRemainingUse;
				}
			}
		}
	}

	#endregion

	#region Kill

	/// <summary>
	/// Remove from owner room/destroy this entity
	/// </summary>
	public virtual void Kill()
	{
		// While an action result is shown outside camp, removal is deferred and only flagged.
		// Colliders are disabled in both branches so the entity takes no more clicks.
		if (TPSingleton<EffectsLog>.Get()._DisplayingActionResultOutsideCamp)
		{
			_PendingKill = true;
			_collidersContainerTR.gameObject.SetActive(false);
		}
		else
		{
			_OwnerRoom.RemoveEntity(this);
			_collidersContainerTR.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Fades every sub SpriteRenderer over __FADE_DURATION and then destroys the GameObject. RGB is
	/// kept and only alpha changes.
	/// </summary>
	public virtual IEnumerator FadeOutAndDestroy()
	{
		float time = 0f;

		_fadePercentage01 = 1f;
		// We need to find at the last moment since we may need to kick in for the "mist like" entities, like the bush, etc.
		RegisterSubComponents<SpriteRenderer>(false);
		// Need to call this here first, because if the player is able to assign a new character to the entity in the middle of the fade i.e., we won't
		// fade that new character visual
		DoToAllSubComponents<SpriteRenderer>(SetAlphaToCurrentPercentage);

		while (time < __FADE_DURATION)
		{
			time += Time.deltaTime;
			// Example: 0.1 s in, alpha is 1 - 0.1 / 0.4 = 0.75. The clamp pins the last
			// overshooting frame at 0.
			_fadePercentage01 = Mathf.Clamp01(1f - (time / __FADE_DURATION));
			DoToAllSubComponents<SpriteRenderer>(SetAlphaToCurrentPercentage);
			yield return null;
		}

		Destroy(gameObject);
	}

	private void SetAlphaToCurrentPercentage(SpriteRenderer r)
	{
		r.color = new Color(r.color.r, r.color.g, r.color.b, _fadePercentage01);
	}

	#endregion

	#region Position

	/// <summary>
	/// Get the position of the center of the entity in viewport space
	/// </summary>
	/// <returns>A Vector2 (between 0 and 1) representing the position of the entity in viewport space</returns>
	public virtual Vector2 GetCenter()
	{
		// Moves from the pivot to the vertical middle: height * (0.5 - pivotY). With pivot y 0 and
		// a height of 2, the point rises by 1.
		return (Vector2)Camera.main.WorldToViewportPoint(OptionalRefSpriteRenderer.transform.position + new Vector3(0f, (OptionalRefSpriteRenderer).bounds.size.y * (0.5f - TPHelpers.GetSpritePivot(OptionalRefSpriteRenderer.sprite).y), 0f));
	}

	/// <summary>
	/// Get the position of the top most of the entity in viewport or NGUI space
	/// </summary>
	/// <param name="nguiSpace">Whether to return the result in NGUI space</param>
	/// <param name="addDisplayOffset">Whether to add the entity's NameDisplayOffset or not</param>
	/// <returns>A Vector2 representing the position of the entity's top in viewport or NGUI space</returns>
	public virtual Vector2 GetTop(bool nguiSpace = false, bool addDisplayOffset = false)
	{
		// Moves from the pivot to the top: height * (1 - pivotY). With pivot y 0.5 and a height of
		// 2, the point rises by 1.
		Vector2 result = (Vector2)Camera.main.WorldToViewportPoint(OptionalRefSpriteRenderer.transform.position + new Vector3(0f, (OptionalRefSpriteRenderer).bounds.size.y * (1f - TPHelpers.GetSpritePivot(OptionalRefSpriteRenderer.sprite).y), 0f));

		if (nguiSpace)
		{
			result = TPSingleton<Logic>.Get().ViewportToNGUISpace(result);
		}

		if (addDisplayOffset)
		{
			// The offset is added in whichever space is returned, after any NGUI conversion.
			result += NameDisplayOffset;
		}

		return result;
	}

	public static Vector2 GetSpriteTop(SpriteRenderer spriteRenderer, bool nguiSpace = false)
	{
		Vector2 result = (Vector2)Camera.main.WorldToViewportPoint(spriteRenderer.transform.position + new Vector3(0f, (spriteRenderer).bounds.size.y * (1f - TPHelpers.GetSpritePivot(spriteRenderer.sprite).y), 0f));

		if (nguiSpace)
		{
			result = TPSingleton<Logic>.Get().ViewportToNGUISpace(result);
		}

		return result;
	}

	#endregion

	#region Debug

	[Serializable]
	public class EntityDebug
	{
	}

	#region Debug inputs

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	#endregion

	#endregion

	#region Misc getters

	public virtual string _Name
	{
		// The key uses the GameObject's name, not the Name field.
		get { return Localization.Get("Entity_Name_" + name); }
	}

	#endregion

	#region Entity events

	public virtual void OnClick()
	{
		// Clicks are ignored while time advances or while a result is shown outside camp.
		if (TPSingleton<DayManager>.Get()._AdvancingTime || TPSingleton<EffectsLog>.Get()._DisplayingActionResultOutsideCamp)
		{
			return;
		}

		if (_extendedDebug.Logs)
		{
			TPDebug.Log("Clicked", this);
		}

		TPSingleton<Logic>.Get().CActionsPopup.Display(this);
	}

	public virtual void OnDragOut()
	{
		OnHoverOut();
	}

	public virtual void OnDragOver()
	{
		OnHoverOver();
	}

	public virtual void OnHoverOver()
	{
		OnHover(true);
	}

	public virtual void OnHoverOut()
	{
		OnHover(false);
	}

	public virtual void OnHover(bool isOver)
	{
		// Hover-out is ignored in these states too, so an existing highlight is not cleared then.
		if (TPSingleton<DayManager>.Get()._AdvancingTime ||
			TPSingleton<CampEntitiesSlotsManager>.Get()._SlotPickingMode ||
			TPSingleton<EffectsLog>.Get()._DisplayingActionResultOutsideCamp)
		{
			return;
		}

		if (isOver)
		{
			TPSingleton<SoundManager>.Get().PlayEntityHoverSound();
			TPSingleton<EntityHighligther>.Get().Hover(this);
		}
		else
		{
			TPSingleton<EntityHighligther>.Get().Hover(null);
		}
	}

	#endregion

	#region Misc events

	/// <summary>
	/// Empty hook; subclasses react to their entity flag here.
	/// </summary>
	public virtual void OnEntityFlagValueChanged(bool flagVal)
	{
	}

	#endregion
}
