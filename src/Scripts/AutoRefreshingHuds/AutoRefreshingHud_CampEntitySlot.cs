/*
 * Base HUD element bound to one camp entity slot. When enabled or refreshed, it points its
 * FollowEntity at the slot's assigned character and shows a level-up notice if that character has
 * skill points to distribute. Dragged-character variants also point a FollowCampSlot at the slot
 * itself.
 */
using UnityEngine;



public abstract class AutoRefreshingHud_CampEntitySlot : TPBehavior
{
	#region Inspector
	[SerializeField]
	protected GameObject _characterLevelUpNotifGO;
	[SerializeField]
	protected bool _isDraggedCharInfo;
	#endregion
	
	#region Properties
	protected CampEntitySlot _targetSlot;
	public CampEntitySlot TargetSlot 
	{
		get {return _targetSlot;}
		set 
		{
			_targetSlot = value;
			if (_isDraggedCharInfo)
			{
				// When _isDraggedCharInfo is set, this needs a FollowCampSlot component on the
				// same object.
				GetComponent<FollowCampSlot>().Target = TargetSlot;
			}
		}
	}

	protected FollowEntity _followEntity;
	#endregion
	
	#region Monobehaviour functions
	protected override void Awake()
	{
		base.Awake();
		_followEntity = GetComponent<FollowEntity>();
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
		base.OnEnable();

		// Dragged-character info HUDs refresh even without a slot; in that case RefreshContent
		// returns early on its own.
		if (!_isDraggedCharInfo && TargetSlot==null)
			return;
		
		RefreshContent();
	}

	protected override void OnDisable()
	{
		base.OnDisable();
	}
	#endregion

	#region Actual hud refresh logic
	protected virtual void RefreshContent()
	{
		if (TargetSlot==null || TargetSlot.AssignedCharacter==null)
			return;
		
		if (_followEntity!=null)
		{
			_followEntity.Target = TargetSlot.AssignedCharacter;

			if (_characterLevelUpNotifGO!=null)
				_characterLevelUpNotifGO.SetActive(TargetSlot.AssignedCharacter._SkillPointsToDistribute > 0);
		}
	}
	#endregion
}
