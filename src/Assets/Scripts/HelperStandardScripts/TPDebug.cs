/*
 * Holds per-object debug switches and static helpers for debug output. Each TPBehavior owns an
 * instance. Its Update turns a change of Graphs into one OnGraphsEnable or OnGraphsDisable call.
 * The static Enable/Toggle methods push a switch to every TPBehavior in the scene, or show
 * on-screen text and an FPS readout. Log, LogWarning and LogError prefix the context object's name
 * and type. On web player builds they write to the browser console; otherwise they write to the
 * Unity console.
 */
using UnityEngine;
using System;

[Serializable]
public class TPDebug
{
	// Code
	private const string _onscreenDisplayText = "v1.02\n";
	
	// Setup
	private bool _oldGraphs;
	
	// Properties
	public bool Logs = true;
	public bool Graphs;
	public Action OnGraphsEnable, OnGraphsDisable;
	public bool Inputs;
	
	// Event handling
	private static bool __toggledGraphs = false;
	private static bool __toggledInputs = false;
	private static bool __showFPS = false;
	private static bool __toggledLogs = false;
	public static bool __OnScreenDisplay = false;
	
	// Obj
	private static GameObject _onscreenDisplayGO = null;
	
	// Constructor
	public TPDebug() { Logs = true; }
	public TPDebug(bool graphs, bool inputs, bool logs) { Graphs = graphs; Inputs = inputs; Logs = logs; }

	// Event handling
	public void Update()
	{
		// Edge detection: Graphs going false to true calls OnGraphsEnable once; further frames
		// with true call nothing until it changes again.
		if (Graphs != _oldGraphs)
		{
			_oldGraphs = Graphs;
			if(Graphs && OnGraphsEnable != null)
				OnGraphsEnable();
			else if(!Graphs && OnGraphsDisable != null)
				OnGraphsDisable();
		}
	}
	
	// Static functions
	public static void EnableAllGraphs(bool enable)
	{
		// Only sets the flag; each behavior's callbacks fire on its own next Update through the
		// edge check above.
		UnityEngine.Object[] allEntityComponents = GameObject.FindObjectsOfType(typeof(TPBehavior));
		
		foreach (TPBehavior tpBehaviorInstance in allEntityComponents)
		{
			tpBehaviorInstance._extendedDebug.Graphs = enable;
		}
		__toggledGraphs = enable;
	}
	/// <summary>
	/// The assignment flips the stored state before it is passed on, so two calls turn graphs on
	/// and then off.
	/// </summary>
	public static void ToggleAllGraphs() { EnableAllGraphs(__toggledGraphs = !__toggledGraphs); }
	public static void EnableAllInputs(bool enable)
	{
		UnityEngine.Object[] allEntityComponents = GameObject.FindObjectsOfType(typeof(TPBehavior));
		
		foreach (TPBehavior tpBehaviorInstance in allEntityComponents)
		{
			tpBehaviorInstance._extendedDebug.Inputs = enable;
		}
		__toggledInputs = enable;
	}
	public static void ToggleAllInputs() { EnableAllInputs(__toggledInputs = !__toggledInputs); }
	public static void EnableAllLogs(bool enable)
	{
		UnityEngine.Object[] allEntityComponents = GameObject.FindObjectsOfType(typeof(TPBehavior));
		
		foreach (TPBehavior tpBehaviorInstance in allEntityComponents)
		{
			tpBehaviorInstance._extendedDebug.Logs = enable;
		}
		__toggledLogs = enable;
	}
	public static void ToggleAllLogs() { EnableAllLogs(__toggledLogs = !__toggledLogs); }
	
	public static void EnableFPS(bool enable)
	{
		// An FPS component is created on a new "__FPS" object when none exists, so both FPS
		// methods always have one to enable.
		TPShowFPS showComponent = GameObject.FindObjectOfType(typeof(TPShowFPS)) as TPShowFPS;
		
		if(showComponent == null)
		{
			showComponent = (new GameObject("__FPS", typeof(TPShowFPS))).GetComponent<TPShowFPS>();
		}
		
		__showFPS = enable;
		showComponent.enabled = enable;
	}
	public static void ToggleFPS()
	{
		TPShowFPS showComponent = GameObject.FindObjectOfType(typeof(TPShowFPS)) as TPShowFPS;
		
		if(showComponent == null)
		{
			showComponent = (new GameObject("__FPS", typeof(TPShowFPS))).GetComponent<TPShowFPS>();
		}
		
		__showFPS = !__showFPS;
		showComponent.enabled = __showFPS;
	}
	
	public static void EnableOnscreenDisplay(bool enable)
	{
		if(enable)
		{
			// Any earlier display object is destroyed first, so repeated enables never leave two
			// labels on screen.
			if(_onscreenDisplayGO != null)
				UnityEngine.Object.DestroyImmediate(_onscreenDisplayGO);
			_onscreenDisplayGO = new GameObject("Debug Onscreen Display", typeof(GUIText));
			// HideAndDontSave keeps the label out of the hierarchy and out of saved scenes.
			_onscreenDisplayGO.hideFlags = HideFlags.HideAndDontSave;
			_onscreenDisplayGO.transform.position = new Vector3(0,0,0);
			_onscreenDisplayGO.guiText.text = _onscreenDisplayText;
			_onscreenDisplayGO.guiText.pixelOffset = new Vector2(5, Screen.height - 5);
		}
		else
		{
			if(_onscreenDisplayGO != null)
				UnityEngine.Object.DestroyImmediate(_onscreenDisplayGO);
		}
		__OnScreenDisplay = enable;
	}
	public static void ToggleOnscreenDisplay() { EnableOnscreenDisplay(__OnScreenDisplay = !__OnScreenDisplay); }
	
	private static void AddContextInfoToMessage(ref string message, UnityEngine.Object context)
	{
		// Example: message "Hi" with a context named "Door" of type TPEntity becomes "[Door
		// (TPEntity)] > Hi".
		message = "[" + context.name + " (" + context.GetType().ToString() + ")] > " + message;
	}
	private static string EscapeForJavaScript(string text)
	{
		if(text == null) return text;
		// Backslashes are escaped first so the backslashes added for quotes and line breaks are
		// not doubled; "it's" becomes "it\'s" inside the single-quoted script string.
		return text.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
	}
	public static void Log(string message, UnityEngine.Object context = null)
	{
		if(context != null)
		{
			AddContextInfoToMessage(ref message, context);
		}
		
		if(Application.platform == RuntimePlatform.OSXWebPlayer ||
			Application.platform == RuntimePlatform.WindowsWebPlayer)
		{
			// The typeof check makes the script do nothing where the page has no console; the
			// context object itself cannot be passed, so only the prefix carries it.
			Application.ExternalEval("if(typeof console === 'undefined'){}else{console.log('"+EscapeForJavaScript(message)+"');}");
		}
		else if(context != null)
		{
			UnityEngine.Debug.Log(message,context);
		}
		else
		{
			UnityEngine.Debug.Log(message);
		}
	}
	
	public static void LogWarning(string message, UnityEngine.Object context = null)
	{
		if(context != null)
		{
			AddContextInfoToMessage(ref message, context);
		}
		
		if(Application.platform == RuntimePlatform.OSXWebPlayer ||
			Application.platform == RuntimePlatform.WindowsWebPlayer)
		{
			Application.ExternalEval("if(typeof console === 'undefined'){}else{console.warn('"+EscapeForJavaScript(message)+"');}");
		}
		else if(context != null)
		{
			UnityEngine.Debug.LogWarning(message,context);
		}
		else
		{
			UnityEngine.Debug.LogWarning(message);
		}
	}
	
	public static void LogError(string message, UnityEngine.Object context = null)
	{
		if(context != null)
		{
			AddContextInfoToMessage(ref message, context);
		}
		
		if(Application.platform == RuntimePlatform.OSXWebPlayer ||
			Application.platform == RuntimePlatform.WindowsWebPlayer)
		{
			Application.ExternalEval("if(typeof console === 'undefined'){}else{console.error('"+EscapeForJavaScript(message)+"');}");
		}
		else if(context != null)
		{
			UnityEngine.Debug.LogError(message,context);
		}
		else
		{
			UnityEngine.Debug.LogError(message);
		}
	}
}
