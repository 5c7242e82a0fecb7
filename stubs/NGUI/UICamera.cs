// Stands in for NGUI (the Tasharen UI library): UICamera, which turns mouse and touches into messages sent to the
// objects under them. Keeps only the members the game calls.
// There is no raycasting here: whoever delivers the input (the host) sets the current touch, touch id, hovered and
// selected objects, and sends the messages through Notify, in the order UICamera would.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ControlScheme
	{
		Mouse,
		Touch,
		Controller,
	}

	/// <summary>The state of one mouse button or touch.</summary>
	public class MouseOrTouch
	{
		/// <summary>The object the touch was last over (on release: the object it was dropped on).</summary>
		public GameObject last;
	}

	public static MouseOrTouch currentTouch;
	/// <summary>-1 left mouse button, -2 right, -3 middle; 0 and up: touches.</summary>
	public static int currentTouchID = -100;
	public static GameObject hoveredObject;
	public static GameObject selectedObject;
	public static ControlScheme currentScheme = ControlScheme.Mouse;

	// How long the pointer rests on an object before it gets OnTooltip(true)
	const float tooltipDelay = 1f;

	static GameObject mHover;
	static GameObject mTooltip;
	static float mTooltipTime;

	// The hovered object gets OnTooltip(true) once hovered for tooltipDelay; OnTooltip(false) when the hover moves on.
	void Update()
	{
		if (hoveredObject != mHover)
		{
			Notify(mTooltip, "OnTooltip", false);
			mTooltip = null;
			mHover = hoveredObject;
			mTooltipTime = Time.time + tooltipDelay - Time.deltaTime * 0.5f;
		}
		else if (mHover != null && mTooltip == null && Time.time >= mTooltipTime)
		{
			mTooltip = mHover;
			Notify(mTooltip, "OnTooltip", true);
		}
	}

	/// <summary>Sends the message (with its argument, or none when obj is null) to the active object's components.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy)
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}
