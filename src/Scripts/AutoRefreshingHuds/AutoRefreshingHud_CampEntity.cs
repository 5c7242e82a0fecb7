/*
 * Drives the HUD shown over a camp entity. Assigning Target caches it as a CampEntity and binds
 * each slot HUD to the entity slot at the same index. RefreshContent then sets the action name and
 * its color, shows slot HUDs only for slots with an assigned character, and updates the opinion
 * gauge. OnEnable keeps the HUD hidden until a camp entity is targeted and the Logic singleton is
 * initialised. The slots container is shown on enable and hidden on disable, except while
 * slot-picking mode is on.
 */
using UnityEngine;


public class AutoRefreshingHud_CampEntity : AutoRefreshingHud
{
	#region Inspector
	[SerializeField]
	protected UILabel _actionNameLbl;
	[SerializeField]
	protected AutoRefreshingHud_CampEntitySlot[] _slotsHuds;
	[SerializeField]
	protected GameObject _slotsHudsContainerGO;
	[SerializeField]
	protected AutoRefreshingHud_CampEntitySlot[] _slotsDraggedCharInfoHuds;
	[SerializeField]
	protected UIProgressBar _opinionGauge;
	#endregion

	#region cst
	/// <summary>
	/// White marks an action that will execute and black one that will not; RefreshContent picks
	/// between them from _NeedsToExecuteAction.
	/// </summary>
	protected static readonly Color __ACTION_NAME_LBL_COLOR_WILL_EXECUTE = Color.white;
	protected static readonly Color __ACTION_NAME_LBL_COLOR_WILL_NOT_EXECUTE = Color.black;
	#endregion

	#region Properties
	/// <summary>
	/// This is null when the target is not a CampEntity. RefreshContent and
	/// ForceHUDSlotsDraggedCharInfoRefresh dereference it without a check, so they need a camp
	/// entity target.
	/// </summary>
	protected CampEntity _targetAsCampEntity;
	public override Entity Target
	{
		get { return base.Target; }
		set 
		{
			base.Target = value;
			_targetAsCampEntity = _target as CampEntity;
			if (_targetAsCampEntity !=null)
			{
				// Slot HUDs are matched to entity slots by index, so the entity needs at least as
				// many slots as there are HUDs. A null HUD or slot is skipped and keeps its
				// previous binding.
				for (int i=0;i<_slotsHuds.Length;i++)
				{
					if (_slotsHuds[i]==null || _targetAsCampEntity.Slots[i]==null)
						continue;
					
					_slotsHuds[i].TargetSlot = _targetAsCampEntity.Slots[i];
				}
				
				for (int i=0;i<_slotsDraggedCharInfoHuds.Length;i++)
				{
					if (_slotsDraggedCharInfoHuds[i]==null || _targetAsCampEntity.Slots[i]==null)
						continue;
					
					_slotsDraggedCharInfoHuds[i].TargetSlot = _targetAsCampEntity.Slots[i];
				}
			}
		}
	}
	#endregion
	
	#region Monobehaviour functions
	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
	}

	// Update is called once per frame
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
		// The HUD deactivates itself here, so it stays hidden until it is enabled again with a
		// valid target after Logic has been initialised.
		if (_targetAsCampEntity==null || !TPSingleton<Logic>.Get(false)._IsInited)
		{
			gameObject.SetActive(false);
			return;
		}
		
		if (_slotsHudsContainerGO!=null)
			_slotsHudsContainerGO.SetActive(true);

		base.OnEnable();
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		// While slot-picking mode is active the slots container stays visible, so the slots remain
		// usable after this HUD hides.
		if (TPSingleton<CampEntitiesSlotsManager>.Get(true)!=null && !TPSingleton<CampEntitiesSlotsManager>.Get(false)._SlotPickingMode && _slotsHudsContainerGO!=null)
			_slotsHudsContainerGO.SetActive(false);
	}
	#endregion

	#region Hud slots refreshing functions
	public void ForceHUDSlotsActivation(bool active)
	{
		if (_slotsHudsContainerGO==null)
			return;
		
		// Turning the container off before turning it back on makes a true call re-run OnEnable on
		// its active children, which refreshes the slot HUDs.
		_slotsHudsContainerGO.SetActive(false);

		if (active)
		{
			_slotsHudsContainerGO.SetActive(true);
		}
	}
	
	public void ForceHUDSlotsDraggedCharInfoRefresh()
	{
		for (int i=0;i<_slotsDraggedCharInfoHuds.Length;i++)
		{
			if (_slotsDraggedCharInfoHuds[i]==null || _targetAsCampEntity.Slots[i]==null)
				continue;
			
			// Only the dragged-character info HUD whose slot is currently hovered in the
			// EntityHighligther is left active.
			_slotsDraggedCharInfoHuds[i].gameObject.SetActive(false);
			
			if (_targetAsCampEntity.Slots[i]==TPSingleton<EntityHighligther>.Get(false)._HoveredCampEntitySlot)
				_slotsDraggedCharInfoHuds[i].gameObject.SetActive(true);
		}
	}
	#endregion

	#region Actual hud refresh logic
	protected override void RefreshContent()
	{
		_actionNameLbl.text = _targetAsCampEntity._ActionName;
		_actionNameLbl.color = (_targetAsCampEntity._NeedsToExecuteAction? __ACTION_NAME_LBL_COLOR_WILL_EXECUTE : __ACTION_NAME_LBL_COLOR_WILL_NOT_EXECUTE);
		
		for (int i=0;i<_slotsHuds.Length;i++)
		{
			if (_slotsHuds[i]==null || _targetAsCampEntity.Slots[i]==null)
				continue;
			
			_slotsHuds[i].gameObject.SetActive(false);
			
			if (_targetAsCampEntity.Slots[i].AssignedCharacter!=null)
				_slotsHuds[i].gameObject.SetActive(true);
		}
		
		if (_opinionGauge!=null)
		{
			// The opinion gauge only appears when two or more characters are assigned.
			_opinionGauge.gameObject.SetActive(_targetAsCampEntity._AssignedCharacters.Count>1);

			// Maps an opinion from -100 to 100 onto the gauge's 0 to 1 range: -100 gives 0, 0
			// gives 0.5 and 50 gives 0.75.
			_opinionGauge.value = (_targetAsCampEntity._AverageOpinion + 100f) / 200f;
		}
	}
	#endregion
}
