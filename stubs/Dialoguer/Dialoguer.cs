// Stand-in for the Dialoguer plug-in (dialogue runner), with only the members the game calls
// (DialogPopup.cs, Logic.cs, DataDialogue). It plays the dialogues named by the game's DialoguerDialogues enum,
// read by Initialize() from the TextAsset Resources.Load("Dialogues") (src/Resources/Dialogues.txt), whose
// plain text format is:
//   - blank lines and lines starting with '#' are skipped;
//   - "[Name]" starts the dialogue Name (a DialoguerDialogues member);
//   - every following line is one text node of that dialogue, in playing order, nodeID 1, 2, 3...:
//         <metadata> = <text>
//     metadata: "Speaker:<charId>[:expression]|Listener:<charId>[:expression]" (the Listener part is optional);
//     text: a localization key, or empty (the game then shows the key "<Name>_<nodeID:D2>"); " = <text>" may be left out.
// StartDialogue raises onStarted then onTextPhase with the first node; ContinueDialogue raises onTextPhase with the
// next node or, past the last one, onWindowClose then onEnded; EndDialogue ends at once: onInstantlyEnded then onEnded.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>One text node handed to onTextPhase.</summary>
public class DialoguerTextData
{
	public readonly string text;
	public readonly string metadata;
	public readonly int dialogueID;
	public readonly int nodeID;

	public DialoguerTextData(string text, string metadata, int dialogueID, int nodeID)
	{
		this.text = text;
		this.metadata = metadata;
		this.dialogueID = dialogueID;
		this.nodeID = nodeID;
	}
}

public class DialoguerEvents
{
	public delegate void StartedHandler();
	public delegate void EndedHandler();
	public delegate void InstantlyEndedHandler();
	public delegate void TextPhaseHandler(DialoguerTextData data);
	public delegate void WindowCloseHandler();
	public delegate void MessageEventHandler(string message, string metadata);

	public event StartedHandler onStarted;
	public event EndedHandler onEnded;
	public event InstantlyEndedHandler onInstantlyEnded;
	public event TextPhaseHandler onTextPhase;
	public event WindowCloseHandler onWindowClose;
	// raised by message nodes, which the dialogue data format has none of
	public event MessageEventHandler onMessageEvent;

	public void ClearAll()
	{
		onStarted = null;
		onEnded = null;
		onInstantlyEnded = null;
		onTextPhase = null;
		onWindowClose = null;
		onMessageEvent = null;
	}

	internal void RaiseStarted() { if (onStarted != null) onStarted(); }
	internal void RaiseEnded() { if (onEnded != null) onEnded(); }
	internal void RaiseInstantlyEnded() { if (onInstantlyEnded != null) onInstantlyEnded(); }
	internal void RaiseTextPhase(DialoguerTextData data) { if (onTextPhase != null) onTextPhase(data); }
	internal void RaiseWindowClose() { if (onWindowClose != null) onWindowClose(); }
}

public static class Dialoguer
{
	public static readonly DialoguerEvents events = new DialoguerEvents();

	// text nodes of each dialogue, by dialogue id
	static readonly Dictionary<int, List<DialoguerTextData>> __dialogues = new Dictionary<int, List<DialoguerTextData>>();
	// the dialogue being played (null when none) and the index of its current node
	static List<DialoguerTextData> __current;
	static int __currentNode;

	public static void Initialize()
	{
		__dialogues.Clear();
		__current = null;

		TextAsset data = Resources.Load("Dialogues") as TextAsset;
		List<DialoguerTextData> nodes = null;
		int dialogueId = -1;
		foreach (string rawLine in data.text.Split('\n'))
		{
			string line = rawLine.Trim();
			if (line.Length == 0 || line[0] == '#')
				continue;

			if (line[0] == '[')
			{
				dialogueId = (int)(DialoguerDialogues)Enum.Parse(typeof(DialoguerDialogues), line.Trim('[', ']', ' '));
				nodes = new List<DialoguerTextData>();
				__dialogues[dialogueId] = nodes;
				continue;
			}

			int separator = line.IndexOf('=');
			string metadata = separator < 0 ? line : line.Substring(0, separator).Trim();
			string text = separator < 0 ? string.Empty : line.Substring(separator + 1).Trim();
			nodes.Add(new DialoguerTextData(text, metadata, dialogueId, nodes.Count + 1));
		}
	}

	public static void StartDialogue(DialoguerDialogues dialogue)
	{
		StartDialogue((int)dialogue);
	}

	public static void StartDialogue(int dialogueId)
	{
		__current = __dialogues[dialogueId];
		__currentNode = 0;
		events.RaiseStarted();
		events.RaiseTextPhase(__current[__currentNode]);
	}

	public static void ContinueDialogue()
	{
		if (__current == null)
			return;

		__currentNode++;
		if (__currentNode < __current.Count)
		{
			events.RaiseTextPhase(__current[__currentNode]);
			return;
		}

		__current = null;
		events.RaiseWindowClose();
		events.RaiseEnded();
	}

	public static void EndDialogue()
	{
		if (__current == null)
			return;

		__current = null;
		events.RaiseInstantlyEnded();
		events.RaiseEnded();
	}
}
