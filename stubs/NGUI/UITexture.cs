// Stands in for NGUI (the Tasharen UI library): UITexture, a widget drawing a texture through a material. Keeps only the members the game calls.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	public Material material;
}
