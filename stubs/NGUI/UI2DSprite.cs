// Stands in for NGUI (the Tasharen UI library): UI2DSprite, a widget drawing a Unity Sprite. Keeps only the members the game calls.
using UnityEngine;

public class UI2DSprite : UIBasicSprite
{
	public Sprite sprite2D;

	/// <summary>Takes the size of the sprite's rectangle.</summary>
	public override void MakePixelPerfect()
	{
		if (sprite2D == null)
			return;
		AspectRatioSource keep = keepAspectRatio;
		keepAspectRatio = AspectRatioSource.Free;
		width = Mathf.RoundToInt(sprite2D.rect.width);
		height = Mathf.RoundToInt(sprite2D.rect.height);
		keepAspectRatio = keep;
	}
}
