using UnityEngine;

/// <summary>
/// Keeps a widget (child of a panel centered on the screen, NGUI space) above its target entity
/// </summary>
public class FollowEntity : TPBehavior
{
	public Entity Target;
	public Vector2 AdditionalOffset = Vector2.zero;

	protected override void LateUpdate()
	{
		base.LateUpdate();

		if (Target != null)
			transform.localPosition = Target.GetTop(true, true) + AdditionalOffset;
	}
}
