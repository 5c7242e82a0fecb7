// Stands in for HOTween (Holoville's tween engine): the easing curves the game uses. Keeps only the members the game calls.
using UnityEngine;

namespace Holoville.HOTween
{
	public enum EaseType
	{
		Linear,
		EaseInOutSine,
		EaseOutQuad,
		EaseInOutQuad,
		EaseOutQuint,
	}

	internal static class Ease
	{
		/// <summary>The eased progress for a linear progress t (0 to 1).</summary>
		internal static float Apply(EaseType type, float t)
		{
			switch (type)
			{
				case EaseType.EaseInOutSine:
					return 0.5f * (1f - Mathf.Cos(Mathf.PI * t));
				case EaseType.EaseOutQuad:
					return t * (2f - t);
				case EaseType.EaseInOutQuad:
					return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
				case EaseType.EaseOutQuint:
					return 1f - Mathf.Pow(1f - t, 5f);
				default:
					return t;
			}
		}
	}
}
