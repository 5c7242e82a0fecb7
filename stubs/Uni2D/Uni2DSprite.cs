// Stand-in for Uni2D's Uni2DSprite (a sprite component building a mesh from a texture), with only the members
// the game calls (CharacterEntity.cs, EffectsLog.cs). Nothing is rendered here: the sprite keeps its vertex
// colour, its sorting (passed on to its Renderer, if any, as Uni2D does) and its sprite data (pivot).
using UnityEngine;

/// <summary>The sprite's geometry data; the pivot in local units, already scaled by the sprite scale.</summary>
[System.Serializable]
public class Uni2DSpriteData
{
	public Vector2 ScaledPivotCoords;
}

public class Uni2DSprite : MonoBehaviour
{
	[SerializeField] protected Uni2DSpriteData m_rSpriteData = new Uni2DSpriteData();
	[SerializeField] protected Color m_oVertexColor = Color.white;
	[SerializeField] protected string m_oSortingLayerName = "Default";
	[SerializeField] protected int m_iSortingOrder;

	public Uni2DSpriteData SpriteData { get { return m_rSpriteData; } }

	public Color VertexColor
	{
		get { return m_oVertexColor; }
		set { m_oVertexColor = value; }
	}

	public string SortingLayerName
	{
		get { return m_oSortingLayerName; }
		set
		{
			m_oSortingLayerName = value;
			if (renderer != null)
				renderer.sortingLayerName = value;
		}
	}

	public int SortingOrder
	{
		get { return m_iSortingOrder; }
		set
		{
			m_iSortingOrder = value;
			if (renderer != null)
				renderer.sortingOrder = value;
		}
	}
}
