// Stands in for NGUI (the Tasharen UI library): UIEventTrigger. Keeps only the members the game calls.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Runs its delegate lists on the messages that UICamera sends to its object.</summary>
public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onHoverOver = new List<EventDelegate>();
	public List<EventDelegate> onHoverOut = new List<EventDelegate>();
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public List<EventDelegate> onDragStart = new List<EventDelegate>();
	public List<EventDelegate> onDrag = new List<EventDelegate>();
	public List<EventDelegate> onDragEnd = new List<EventDelegate>();
	public List<EventDelegate> onDragOver = new List<EventDelegate>();
	public List<EventDelegate> onDragOut = new List<EventDelegate>();

	void OnHover(bool isOver)
	{
		EventDelegate.Execute(isOver ? onHoverOver : onHoverOut);
	}

	void OnClick()
	{
		EventDelegate.Execute(onClick);
	}

	void OnDragStart()
	{
		EventDelegate.Execute(onDragStart);
	}

	void OnDrag(Vector2 delta)
	{
		EventDelegate.Execute(onDrag);
	}

	void OnDragEnd()
	{
		EventDelegate.Execute(onDragEnd);
	}

	void OnDragOver(GameObject dragged)
	{
		EventDelegate.Execute(onDragOver);
	}

	void OnDragOut(GameObject dragged)
	{
		EventDelegate.Execute(onDragOut);
	}
}
