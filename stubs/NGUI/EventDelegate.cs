// Stands in for NGUI (the Tasharen UI library): EventDelegate. Keeps only the members the game calls.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A call to make later: a C# callback, or a method named on a MonoBehaviour (the form the scenes' inspector lists
/// use). As in NGUI, a MonoBehaviour target and the method name are serialized, so a cloned object's lists call the
/// clone. Two delegates are equal when they call the same method on the same target.
/// </summary>
[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	Callback mCallback;

	EventDelegate()
	{
	}

	public EventDelegate(Callback call)
	{
		mCallback = call;
		mTarget = call.Target as MonoBehaviour;
		mMethodName = call.Method.Name;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	object Target
	{
		get { return mCallback != null ? mCallback.Target : mTarget; }
	}

	/// <summary>Calls the method, unless its target object was destroyed.</summary>
	public bool Execute()
	{
		UnityEngine.Object unityTarget = Target as UnityEngine.Object;
		if (Target is UnityEngine.Object && unityTarget == null)
			return false;

		if (mCallback != null)
		{
			mCallback();
			return true;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName))
			return false;
		// Only methods without parameters are looked up here, unlike NGUI's EventDelegate, which
		// can also call a method with parameters set in the inspector.
		MethodInfo method = null;
		for (Type t = mTarget.GetType(); method == null && t != null; t = t.BaseType)
			method = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
		if (method == null)
		{
			Debug.LogError(string.Format("EventDelegate: {0} has no method {1}()", mTarget.GetType().Name, mMethodName));
			return false;
		}
		method.Invoke(mTarget, null);
		return true;
	}

	public override bool Equals(object obj)
	{
		EventDelegate del = obj as EventDelegate;
		return del != null && ReferenceEquals(Target, del.Target) && mMethodName == del.mMethodName;
	}

	public override int GetHashCode()
	{
		return mMethodName == null ? 0 : mMethodName.GetHashCode();
	}

	/// <summary>Runs every delegate of the list (a delegate may change the list while it runs).</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
			return;
		foreach (EventDelegate del in list.ToArray())
		{
			if (del != null)
				del.Execute();
		}
	}

	/// <summary>Adds the callback to the list unless it is already there.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = new EventDelegate(callback);
		int index = list.IndexOf(del);
		if (index >= 0)
			return list[index];
		list.Add(del);
		return del;
	}
}
