using UnityEngine;

/// <summary>
/// On the mask camera. While enabled (DayManager.FireCampMaskEnabled: at night, by the fire), the camera renders the layers
/// Mask (faded), MaskBlocker and MaskFull (its culling mask) into the mask texture (its target texture), which masks
/// the day time colour grading (DayManager.DayTimeCamFilter): what the fire lights isn't darkened by the night.
/// </summary>
[RequireComponent(typeof(Camera))]
public class RenderColorMaskFadeAndBlocker : TPBehavior
{
	#region <Variables>
	[SerializeField] protected Texture _maskTexture;
	#endregion

	#region <Events>
	protected override void OnEnable()
	{
		base.OnEnable();

		// The mask camera renders only while this is enabled. The filter gets the texture again on
		// every enable.
		camera.enabled = true;
		TPSingleton<DayManager>.Get().DayTimeCamFilter.MaskTexture = _maskTexture;
	}
	protected override void OnDisable()
	{
		base.OnDisable();

		// DayManager clears the filter's mask
		camera.enabled = false;
	}
	#endregion
}
