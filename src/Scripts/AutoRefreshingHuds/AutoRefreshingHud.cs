using UnityEngine;

/// <summary>
/// HUD of an entity, refreshing its content every frame while active (and moving its FollowEntity, if any, with its target)
/// </summary>
public class AutoRefreshingHud : TPBehavior
{
	#region Properties
	protected Entity _target;
	public virtual Entity Target
	{
		get { return _target; }
		set
		{
			_target = value;

			FollowEntity followEntity = GetComponent<FollowEntity>();
			if (followEntity != null)
				followEntity.Target = _target;
		}
	}
	#endregion

	#region Monobehaviour functions
	protected override void OnEnable()
	{
		base.OnEnable();

		RefreshContent();
	}

	protected override void Update()
	{
		base.Update();

		RefreshContent();
	}
	#endregion

	#region Actual hud refresh logic
	protected virtual void RefreshContent()
	{
	}
	#endregion
}
