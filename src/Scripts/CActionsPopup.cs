/*
 * A popup that lists an entity's CActions as buttons placed in fixed slots beside it.
 * Display(Entity) works as a toggle: passing the entity already shown, a null entity, or one
 * without actions hides the popup. Otherwise it selects the entity in the highlighter, positions
 * the popup and calls Display(actions, side). That method clears the old buttons, mirrors the slot
 * positions for the left side, spawns one button per action and shows a fallback when none were
 * spawned. Showing the popup disables the main HUD; hiding it re-enables the HUD and clears the
 * selection.
 */
using UnityEngine;


public class CActionsPopup : ScalingPopup
{
	#region Inspector
	public Transform CActionsContainerTR;

	public GameObject CActionsButtonRightRefGO;
	public GameObject CActionsButtonLeftRefGO;

	public Transform[] CActionsSlots;
	
	public UISprite BgSprite;
	public Vector2 BgOffsetFromEntityName;
	
	public GameObject NoCActionDisplayGO;
	#endregion
	
	private Entity _entityTarget;
	
	/// <summary>
	/// Slot positions are captured in Awake as the right-side layout. Left-side display mirrors x
	/// from these saved values, so repeated side flips do not accumulate.
	/// </summary>
	public Vector2[] _slotsPosBackup;
	private int _nbCActionsDisplayed;
	protected FollowEntity _followEntity;
	
	#region Monobehaviour functions
	protected override void Awake()
	{
		base.Awake();
		
		_slotsPosBackup = new Vector2[CActionsSlots.Length];
		
		for (int i=0;i<_slotsPosBackup.Length;i++)
		{
			_slotsPosBackup[i] = (CActionsSlots[i]!=null? (Vector2)CActionsSlots[i].transform.localPosition : Vector2.zero);
		}

		_followEntity = GetComponent<FollowEntity>();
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
	#endregion
	
	public void Display(CAction[] actions, bool toTheRight)
	{
		ClearCActions();
		
		GameObject goToSpawn = (toTheRight? CActionsButtonRightRefGO : CActionsButtonLeftRefGO);
		
		for (int i=0;i<actions.Length;i++)
		{
			// Actions beyond the number of slots are dropped with an error, and
			// _nbCActionsDisplayed then counts only the buttons actually spawned.
			if (i>=CActionsSlots.Length || CActionsSlots[i]==null)
			{
				TPDebug.LogError("Too many CActions! Can't have more CActions than we have slots to display them in!", this);
				break;
			}
			
			// For example, a slot saved at (40, 10) sits at (40, 10) on the right and at (-40, 10)
			// on the left, keeping its current z.
			if (toTheRight)
				CActionsSlots[i].transform.localPosition = _slotsPosBackup[i];
			else
				CActionsSlots[i].transform.localPosition = new Vector3(-_slotsPosBackup[i].x, _slotsPosBackup[i].y, CActionsSlots[i].transform.localPosition.z);
			
			CActionButton cActionButton = NGUITools.AddChild(CActionsSlots[i].gameObject, goToSpawn).GetComponent<CActionButton>();
			cActionButton.CAction = actions[i];
			_nbCActionsDisplayed++;
		}
		
		if (NoCActionAvailable())
			NoCActionDisplayGO.SetActive(true);
		else
			NoCActionDisplayGO.SetActive(false);
		
		Display();
	}
	
	public void Display(Entity entity)
	{
		// Passing the entity that is already targeted hides the popup instead of rebuilding it.
		if (entity==null || _entityTarget==entity || entity.GetActions()==null)
		{
			_entityTarget = null;
			Hide();
			return;
		}
		
		_entityTarget = entity;
		
		TPSingleton<EntityHighligther>.Get(false).Select(_entityTarget);
		
		if (_followEntity!=null)
		{
			_followEntity.Target = entity;
		}
		else
		{
			transform.localPosition = GetBgCenterPos(entity);
		}
		
		// Actions open to the right when the popup sits at or left of its parent's origin (x <=
		// 0), and to the left otherwise.
		Display(_entityTarget.GetActions(), transform.localPosition.x<=0f);
	}

	private void ClearCActions()
	{
		
		_nbCActionsDisplayed = 0;

		for (int i=0;i<CActionsSlots.Length;i++)
		{
			// Each slot holds at most one spawned button, as its first child. Destroy takes effect
			// at the end of the frame.
			if (CActionsSlots[i]!=null && CActionsSlots[i].childCount>0)
				Destroy(CActionsSlots[i].GetChild(0).gameObject);
		}
	}

	private bool NoCActionAvailable()
	{
		return (_nbCActionsDisplayed==0);
	}
	
	public Vector2 GetBgCenterPos(Entity entity)
	{
		// The position comes from the highlighter's entity name label plus BgOffsetFromEntityName.
		return (Vector2)TPSingleton<EntityHighligther>.Get(false).EntityNameLbl.transform.localPosition + BgOffsetFromEntityName;
	}
	
	public override void OnPopupHide()
	{
		base.OnPopupHide();
		_entityTarget = null;
		TPSingleton<EntityHighligther>.Get(false).Select(null);
		TPSingleton<Logic>.Get(false).EnableHUD(true);
	}
	
	public override void OnPopupDisplay()
	{
		base.OnPopupDisplay();
		
		if (UseOverlay)
		{
			// When an overlay is used, clicking the overlay hides the popup.
			TPSingleton<TPOverlay>.Get(false).SetOnClickDelegate(Hide, true);
		}

		TPSingleton<Logic>.Get(false).EnableHUD(false);
	}
	
	#region DEBUG ########################################################################################################
	#region Debugging inspector variables
	[System.Serializable]
	public class CActionsPopupDebug
	{
	}
	public CActionsPopupDebug CustomDebug;
	#endregion
	
	#region Debugging
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion
	#endregion DEBUG #################################################################################################
}
