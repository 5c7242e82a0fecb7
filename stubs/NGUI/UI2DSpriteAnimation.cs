// Stands in for NGUI (the Tasharen UI library): UI2DSpriteAnimation. Keeps only the members the game calls.
using UnityEngine;

/// <summary>While enabled, shows its frames one after the other (framerate per second, looping) on the UI2DSprite of its object.</summary>
public class UI2DSpriteAnimation : MonoBehaviour
{
	public int framerate = 20;
	public bool loop = true;
	public Sprite[] frames;

	UI2DSprite mSprite;
	int mIndex;
	float mUpdate;

	void Update()
	{
		if (frames == null || frames.Length == 0 || framerate <= 0)
			return;
		if (mSprite == null)
			mSprite = GetComponent<UI2DSprite>();

		mUpdate += Time.deltaTime;
		float frameDuration = 1f / framerate;
		while (mUpdate >= frameDuration)
		{
			mUpdate -= frameDuration;
			if (++mIndex >= frames.Length)
			{
				if (!loop)
				{
					mIndex = frames.Length - 1;
					enabled = false;
					break;
				}
				mIndex = 0;
			}
		}
		if (mSprite != null)
			mSprite.sprite2D = frames[mIndex];
	}
}
