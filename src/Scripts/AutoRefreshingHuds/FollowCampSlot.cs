using UnityEngine;

/// <summary>
/// Keeps a widget (child of a panel centered on the screen, NGUI space) above its target camp entity slot
/// </summary>
public class FollowCampSlot : TPBehavior
{
	public CampEntitySlot Target;

	protected override void LateUpdate()
	{
		base.LateUpdate();

		if (Target != null)
			transform.localPosition = Target.GetTop(true, true);
	}
}
