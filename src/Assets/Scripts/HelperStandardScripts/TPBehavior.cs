/*
 * Base class for the project's MonoBehaviours, adding three services. It caches chosen components
 * in fields on wake, chosen through a flags mask. It holds a per-instance TPDebug whose switches
 * drive DebugInputs and DebugGraphs each frame. It also keeps a registry of child components,
 * keyed by type name, that subclasses fill with RegisterSubComponents and walk with
 * DoToAllSubComponents. Subclasses overriding the lifecycle methods must call base, or the debug
 * object, event hooks and caches are not set up.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TPBehavior : MonoBehaviour
{
	// Setup
	#region Setup
	[HideInInspector]
	public Transform _transform;
	[HideInInspector]
	public Renderer _renderer;
	[HideInInspector]
	public Collider _collider;
	[HideInInspector]
	public Animation _animation;
	
	/// <summary>
	/// Per-instance debug switches; Awake creates one if none was assigned in the inspector, and
	/// Update relies on it being non-null.
	/// </summary>
	public TPDebug _extendedDebug;
	
	/// <summary>
	/// Careful when setting these!
	/// Better not to set anything, if possible!
	/// By default only the transform will be cached. To avoid having to call GetComponent every time this object is accesssed via _dude.transform
	/// </summary>
	#region Cache Components
	[Flags]
	public enum CachedComponents
	{
		None = 0,
		CTransform = 1 << 0,
		CRenderer = 1 << 1,
		CCollider = 1 << 2,
		CAnimation = 1 << 3,
	}
	/// <summary>
	/// Only the transform is cached unless a subclass changes the mask before base.Awake runs.
	/// </summary>
	protected CachedComponents _cacheMask = CachedComponents.CTransform;

	#endregion

	/// <summary>
	/// Holds one snapshot of child components of a single type, taken once at registration;
	/// children added later are not included.
	/// </summary>
	protected class SubComponentsData
	{
		public int __IterationIndex;
		public Component[] SubComponents {
			get;
			protected set;
		}

		public void SetContent<T>(TPBehavior caller) where T : Component
		{
			__IterationIndex = 0;
			// Unity's GetComponentsInChildren also returns matching components on the caller's own
			// object.
			SubComponents = caller.GetComponentsInChildren<T>();
		}
		
		public void Do<T>(Action<T> thingToDo)
		{
			// SetContent<T> stores a real T[], so this cast works when Do is called with the same
			// T used at registration.
			T[] arrayToAccessOn = SubComponents as T[];
			for(__IterationIndex = 0; __IterationIndex < arrayToAccessOn.Length; __IterationIndex++)
			{
				thingToDo(arrayToAccessOn[__IterationIndex]);
			}
		}
	}
	
	protected Dictionary<string, SubComponentsData> AllMySubComponents = new Dictionary<string, SubComponentsData>();
	#endregion
	
	protected virtual void Awake()
	{
		if(_extendedDebug == null)
			_extendedDebug = new TPDebug();
		
		/// Fill-in Helper references
		if(!TPFlagsHelper.IsSet<CachedComponents>(_cacheMask, CachedComponents.None))
		{
			if(TPFlagsHelper.IsSet<CachedComponents>(_cacheMask, CachedComponents.CTransform)) _transform = transform;
			if(TPFlagsHelper.IsSet<CachedComponents>(_cacheMask, CachedComponents.CRenderer)) _renderer = renderer;
			if(TPFlagsHelper.IsSet<CachedComponents>(_cacheMask, CachedComponents.CCollider)) _collider = collider;
			if(TPFlagsHelper.IsSet<CachedComponents>(_cacheMask, CachedComponents.CAnimation)) _animation = animation;
		}
	}
	
	protected virtual void Start()
	{
	}
	
	protected virtual void OnEnable()
	{
		if(_extendedDebug != null)
		{
			// Subscribing here and unsubscribing in OnDisable keeps exactly one subscription per
			// enabled period, so disabled objects get no graph callbacks.
			_extendedDebug.OnGraphsEnable += OnGraphsEnable;
			_extendedDebug.OnGraphsDisable += OnGraphsDisable;
		}
	}
	
	protected virtual void OnDisable()
	{
		if(_extendedDebug != null)
		{
			_extendedDebug.OnGraphsEnable -= OnGraphsEnable;
			_extendedDebug.OnGraphsDisable -= OnGraphsDisable;
		}
	}
	
	protected virtual void OnApplicationQuit()
	{
		if(_extendedDebug != null)
		{
			TPDebug.EnableOnscreenDisplay(false);
		}
	}
	
	public virtual void Init()
	{
	}
	
	protected virtual void Update()
	{
		// Fires the graph enable or disable callbacks when Graphs changed since the last frame,
		// before the per-frame debug hooks run.
		_extendedDebug.Update();
		
		if(_extendedDebug.Inputs) DebugInputs();
		if(_extendedDebug.Graphs) DebugGraphs();
	}
	
	protected virtual void FixedUpdate()
	{
	}
	
	protected virtual void LateUpdate()
	{
	}
	
	// Event handling
	public virtual void NotifiedBySubCollider(TPSubCollider notifier, string methodName)
	{
	}
	
	// Functions
	public static void ToggleBehaviour(Behaviour b)
	{
		// Flips the enabled state of any component, for example from true to false.
		b.enabled = !b.enabled;
	}
	
	protected void RegisterSubComponents<T>(bool forceOverride = false) where T : Component
	{
		// The registry key is the type name, so DoToAllSubComponents must use the same T to find
		// the entry.
		string componentType = TPHelpers.TypeName<T>();
		if(forceOverride || !AllMySubComponents.ContainsKey(componentType))
		{
			// With forceOverride the old snapshot is replaced by a fresh scan; without it, a
			// second registration only logs a warning and keeps the old one.
			if(forceOverride && AllMySubComponents.ContainsKey(componentType))
			{
				AllMySubComponents.Remove(componentType);
			}
			var sc = new SubComponentsData();
			sc.SetContent<T>(this);
			AllMySubComponents.Add(componentType, sc);
		}
		else
		{
			TPDebug.LogWarning("Trying to register " + componentType + " sub components but its already registered!");
		}
	}
	
	public void DoToAllSubComponents<T>(Action<T> thingToDo)
	{
		string componentType = TPHelpers.TypeName<T>();
		SubComponentsData sc;

		// Looking up a type that was never registered logs an error and runs nothing.
		if(AllMySubComponents.TryGetValue(componentType, out sc))
		{
			sc.Do<T>(thingToDo);
		}
		else
		{
			TPDebug.LogError("Trying to access " + componentType + " sub components but they aren't registered!");
		}
	}
	
	public bool AreSubComponentsRegistered<T>()
	{
		string componentType = TPHelpers.TypeName<T>();
		return AllMySubComponents.ContainsKey(componentType);
	}
	
	// Debug Related
	protected virtual void OnGraphsEnable()
	{
	}
	
	protected virtual void OnGraphsDisable()
	{
	}
	
	protected virtual void DebugInputs()
	{
	}
	
	protected virtual void DebugGraphs()
	{
	}
}
