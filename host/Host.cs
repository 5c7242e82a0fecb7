using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the game as a player would: keys and clicks, as Unity's input and NGUI's UICamera deliver them,
/// then the frame loop. Commands: key K, click OBJECT [right], drag OBJECT TARGET, hover OBJECT,
/// wait SECONDS, screen, quit. OBJECT is a GameObject name or the end of its path ("Popup/OkBtn"), and "#N" after it
/// names the N-th of several (from 1, in the order they were made: the order a popup lists its rows).
/// </summary>
public class Host
{
	readonly TextWriter _out;

	public Host(TextWriter output)
	{
		_out = output;
		Engine.LogHandler = (type, message) => _out.WriteLine(message);
	}

	public void Start(string scene)
	{
		Engine.Reset();
		Scenes.Register();
		Engine.LoadScene(scene);
		Engine.Frame();
	}

	public void Execute(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		switch (words[0])
		{
			case "key":
				Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
				Engine.Frame();
				break;
			case "click":
				Click(Find(words[1]), words.Length > 2 && words[2] == "right");
				break;
			case "drag":
				Drag(Find(words[1]), words[2]);
				break;
			case "hover":
				Hover(Find(words[1]));
				break;
			case "wait":
				Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "screen":
				_out.Write(Screen());
				break;
			case "quit":
				Engine.RequestQuit();
				break;
			default:
				_out.WriteLine("Unknown command: " + line);
				break;
		}
	}

	/// <summary>The active GameObject with that name, or whose path ends with it ("NAME#N": the N-th of them); null when none.</summary>
	public GameObject Find(string path)
	{
		string[] nameAndRank = path.Split('#');
		int rank = nameAndRank.Length > 1 ? int.Parse(nameAndRank[1]) : 1;
		GameObject go = Engine.LiveGameObjects().Where(g => g.activeInHierarchy && ("/" + PathOf(g)).EndsWith("/" + nameAndRank[0])).Skip(rank - 1).FirstOrDefault();
		if (go == null) _out.WriteLine("No active object " + path);
		return go;
	}

	static string PathOf(GameObject go)
	{
		return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
	}

	// UICamera only reaches objects whose collider is on, and nothing but the popups above the overlay while it is on.
	bool Reachable(GameObject go)
	{
		if (go == null) return false;
		Collider col = go.GetComponent<Collider>();
		Collider2D col2D = go.GetComponent<Collider2D>();
		TPOverlay overlay = TPOverlay.Get(true);
		bool behindOverlay = overlay != null && overlay.collider.enabled && go != overlay.gameObject && !InVisiblePopup(go.transform);
		if (((col != null && col.enabled) || (col2D != null && col2D.enabled)) && !behindOverlay) return true;
		_out.WriteLine(go.name + " can't be clicked");
		return false;
	}

	static bool InVisiblePopup(Transform t)
	{
		for (; t != null; t = t.parent)
		{
			ScalingPopup scaling = t.GetComponent<ScalingPopup>();
			TranslatingPopup translating = t.GetComponent<TranslatingPopup>();
			if ((scaling != null && scaling.Visible) || (translating != null && translating.Visible)) return true;
		}
		return false;
	}

	void Touch(int touchId, GameObject over)
	{
		UICamera.currentTouchID = touchId;
		UICamera.currentTouch = new UICamera.MouseOrTouch { last = over };
	}

	public void Hover(GameObject go)
	{
		if (!Reachable(go)) return;
		Touch(-1, go);
		if (UICamera.hoveredObject != null && UICamera.hoveredObject != go)
			UICamera.Notify(UICamera.hoveredObject, "OnHover", false);
		UICamera.hoveredObject = go;
		UICamera.Notify(go, "OnHover", true);
		Engine.Frame();
	}

	public void Click(GameObject go, bool right = false)
	{
		if (!Reachable(go)) return;
		Hover(go);
		Touch(right ? -2 : -1, go);
		UICamera.Notify(go, "OnPress", true);
		UICamera.Notify(go, "OnPress", false);
		UICamera.selectedObject = go;
		UICamera.Notify(go, "OnClick", null);
		// The mouse button as Input sees it, down in the next frame
		Engine.PressMouseButton(right ? 1 : 0);
		Engine.Frame();
	}

	// As UICamera sends them: press and drag the object, over the target (found once the drag has started), then release onto it.
	public void Drag(GameObject go, string targetPath)
	{
		if (!Reachable(go)) return;
		Hover(go);
		Touch(-1, go);
		UICamera.Notify(go, "OnPress", true);
		UICamera.Notify(go, "OnDragStart", null);
		UICamera.Notify(go, "OnDrag", Vector2.zero);
		Engine.Frame();
		GameObject target = Find(targetPath);
		if (!Reachable(target)) target = null;
		UICamera.Notify(go, "OnDragOut", go);
		UICamera.hoveredObject = target;
		UICamera.Notify(target, "OnDragOver", go);
		UICamera.currentTouch.last = target;
		Engine.Frame();
		UICamera.Notify(target, "OnDragOut", go);
		UICamera.Notify(go, "OnDragEnd", null);
		UICamera.Notify(go, "OnPress", false);
		UICamera.Notify(target, "OnDrop", go);
		Engine.Frame();
	}

	/// <summary>What the screen shows: the visible popups, then the text of every active label.</summary>
	public string Screen()
	{
		var text = new StringWriter();
		foreach (string popup in UnityEngine.Object.FindObjectsOfType<ScalingPopup>().Where(p => p.Visible).Select(p => p.name)
			.Concat(UnityEngine.Object.FindObjectsOfType<TranslatingPopup>().Where(p => p.Visible).Select(p => p.name)))
			text.WriteLine("[" + popup + "]");
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
			if (label.enabled && !string.IsNullOrEmpty(label.text))
				text.WriteLine(label.transform.parent.name + "/" + label.name + ": " + label.text);
		return text.ToString();
	}
}
