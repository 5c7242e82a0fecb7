// Stands in for NGUI (the Tasharen UI library): UIBasicSprite, the common base of UISprite, UI2DSprite and UITexture. Keeps only the members the game calls.
public class UIBasicSprite : UIWidget
{
}
