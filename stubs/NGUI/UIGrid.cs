// Stands in for NGUI (the Tasharen UI library): UIGrid, which lays its children out in cells. Keeps only the members the game calls.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places the children in rows (Horizontal) or columns (Vertical) of cellWidth x cellHeight, maxPerLine per line
/// (0: one line). As in NGUI it repositions on Start and on the Update after being enabled, then disables itself.
/// </summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = false;

	void Start()
	{
		Reposition();
		enabled = false;
	}

	void Update()
	{
		Reposition();
		enabled = false;
	}

	/// <summary>The index-th laid out child, or null.</summary>
	public Transform GetChild(int index)
	{
		List<Transform> children = GetChildList();
		return index < children.Count ? children[index] : null;
	}

	public void Reposition()
	{
		List<Transform> children = GetChildList();
		for (int i = 0; i < children.Count; ++i)
		{
			int along = maxPerLine > 0 ? i % maxPerLine : i;
			int across = maxPerLine > 0 ? i / maxPerLine : 0;
			Vector3 pos = children[i].localPosition;
			if (arrangement == Arrangement.Horizontal)
				children[i].localPosition = new Vector3(cellWidth * along, -cellHeight * across, pos.z);
			else
				children[i].localPosition = new Vector3(cellWidth * across, -cellHeight * along, pos.z);
		}
	}

	List<Transform> GetChildList()
	{
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform child = transform.GetChild(i);
			if (!hideInactive || child.gameObject.activeSelf)
				children.Add(child);
		}
		return children;
	}
}
