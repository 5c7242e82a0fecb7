// Stands in for NGUI (the Tasharen UI library): UISprite, a sprite of an atlas named by spriteName. Keeps only the members the game calls.
// There are no atlases here: the sprite is its name, and MakePixelPerfect keeps the size the widget has.
public class UISprite : UIBasicSprite
{
	public string spriteName;
}
