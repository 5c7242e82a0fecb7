/*
 * Relays input events that reach a child collider to a TPBehavior elsewhere in the hierarchy. On
 * wake it resolves that target by component type name. It looks first on TargetObject if one is
 * set, otherwise on each ancestor in turn. It then forwards OnClick, OnDrag and OnPress by
 * reflection to a public method of the same name on the target.
 */
using System.Reflection;
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class TPSubCollider : TPBehavior
{
	public GameObject TargetObject;
	public string ComponentToTriggerType = "TPBehavior";
	
	#region on methods
	public TPBehavior _ComponentToTrigger { get; private set; }
	#endregion

	protected override void Awake()
	{
		base.Awake();

		if(!string.IsNullOrEmpty(ComponentToTriggerType))
		{
			if (TargetObject != null) {
				_ComponentToTrigger = TargetObject.GetComponent(ComponentToTriggerType) as TPBehavior;
			} else {
				// The search starts at the parent, not this object, and stops at the first
				// ancestor carrying the named component or at the root.
				Transform tr = transform.parent;
				do { 
					if(tr != null){
						if((_ComponentToTrigger = tr.GetComponent(ComponentToTriggerType) as TPBehavior) == null){
							tr = tr.parent;
						}
					}
				} while(_ComponentToTrigger == null && tr != null);
			}
			
			if(_ComponentToTrigger == null){
				if(_extendedDebug.Logs)
					TPDebug.LogError("No componentToTrigger set even after auto search! This SubCollider won't notify anything until set correctly.",this);
			} else {
				// TargetObject is rewritten to where the component was found, so after an auto
				// search it points at that ancestor.
				TargetObject = _ComponentToTrigger.gameObject;
			}
		}
		else if(_extendedDebug.Logs)
		{
			TPDebug.LogError("ComponentToTriggerType needs to be set",this);
		}
	}
	
	public override void Init()
	{
		base.Init();
		// Init reruns the whole resolution, for example when a pooled object is reused under a
		// different parent.
		Awake();
	}
	
	// Code
	public void Notify(string methodName, params object[] parameters)
	{
		if(_ComponentToTrigger != null)
		{
			if(_ComponentToTrigger._extendedDebug.Logs)
				TPDebug.Log(methodName, this);
			
			// GetMethod(string) looks only at public methods, so a private handler on the target
			// is never called; a missing method is silently ignored.
			MethodInfo method = _ComponentToTrigger.GetType().GetMethod(methodName);
			if(method != null)
				method.Invoke(_ComponentToTrigger, parameters);
		}
	}
	#region common methods
	/// <summary>
	/// These handlers receive input messages sent to this collider's object and pass them on with
	/// their arguments.
	/// </summary>
	void OnClick()
	{
 		Notify("OnClick");
	}
	
	void OnDrag(Vector2 delta)
	{
		Notify("OnDrag", delta);
	}
	
	void OnPress(bool isPressed)
	{
		Notify("OnPress", isPressed);
	}
	#endregion
}
