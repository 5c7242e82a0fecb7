// Stand-in for CameraFade (the Unity wiki's full-screen colour fade script), with only the member the game calls:
// StartAlphaFade. One CameraFade object (created on first use, in the current scene) fades its overlay colour's alpha,
// frame by frame with Time.deltaTime, over the duration once the delay has passed, then calls back.
// Nothing is drawn here: OverlayColor is the colour the screen would be covered with.
using System;
using UnityEngine;

public class CameraFade : MonoBehaviour
{
	private static CameraFade __instance;
	private static CameraFade Instance
	{
		get
		{
			if (__instance == null)
				__instance = new GameObject("CameraFade").AddComponent<CameraFade>();
			return __instance;
		}
	}

	public Color OverlayColor = new Color(0f, 0f, 0f, 0f);

	private Color _fromColor;
	private Color _toColor;
	private float _duration;
	private float _delay;
	private float _elapsed;
	private bool _isFading;
	private Action _onFadeFinish;
	private bool _keepOnFinish;

	/// <summary>
	/// Fades the screen overlay to the colour (fade out: alpha 0 to the colour's) or from it (fade in: the colour's alpha to 0)
	/// over fadeDuration seconds, after fadeDelay seconds, then calls onFadeFinish.
	/// keepOnFinish: the CameraFade object stays afterwards (holding the final overlay); otherwise it is destroyed.
	/// </summary>
	public static void StartAlphaFade(Color newScreenOverlayColor, bool isFadeIn, float fadeDuration, float fadeDelay, Action onFadeFinish, bool keepOnFinish)
	{
		CameraFade fade = Instance;
		Color transparent = new Color(newScreenOverlayColor.r, newScreenOverlayColor.g, newScreenOverlayColor.b, 0f);
		fade._fromColor = isFadeIn ? newScreenOverlayColor : transparent;
		fade._toColor = isFadeIn ? transparent : newScreenOverlayColor;
		fade.OverlayColor = fade._fromColor;
		fade._duration = fadeDuration;
		fade._delay = fadeDelay;
		fade._elapsed = 0f;
		fade._onFadeFinish = onFadeFinish;
		fade._keepOnFinish = keepOnFinish;
		fade._isFading = true;
	}

	private void Update()
	{
		if (!_isFading)
			return;

		_elapsed += Time.deltaTime;
		if (_elapsed < _delay)
			return;

		float progress = _duration > 0f ? Mathf.Clamp01((_elapsed - _delay) / _duration) : 1f;
		OverlayColor = Color.Lerp(_fromColor, _toColor, progress);
		if (progress < 1f)
			return;

		_isFading = false;
		Action onFadeFinish = _onFadeFinish;
		_onFadeFinish = null;
		if (!_keepOnFinish)
		{
			__instance = null;
			Destroy(gameObject);
		}
		if (onFadeFinish != null)
			onFadeFinish();
	}
}
