using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The top component working with Mr Dialoguer to display dialog windows, with editable faces
/// </summary>
public class DialogPopup : ScalingPopup
{
	#region Debug Params
	[Serializable]
	public class DialogPopupDebug
	{
		public int DialogueToStart;
	}
	public DialogPopupDebug CustomDebug;
	#endregion

	#region Simple Editor-Set Variables
	public Transform FacesContainer;
	[SerializeField] protected UILabel _textLbl;
	[SerializeField] protected TypewriterEffect _textLblTypewriter;
	[SerializeField] protected UILabel _clickToContinueLbl;
	[SerializeField] protected UILabel _speakerNameLbl;
	[SerializeField] protected UIPlaySound _clickSfx;
	// Text to be displayed (maybe a Data'ed string
	private string _text;
	// CharacterExpression pair (characterId, expressionId) of the guy talking
	private CharacterExpression _speaker;
	// Same for the listener/recepient of the dialogue
	private CharacterExpression _listener;
	// Used to avoid reloading the displayed bitmap on expression change, only change expression if transition to another char
	private string _prevSpeakerCharId;
	private string _prevListenerCharId;
	// The instantiated 2dBitmapExpression of the speaker
	private DialogExpressionAnim _speakerFace;
	// Same for the current listener, if any
	private DialogExpressionAnim _listenerFace;
	#endregion

	public DialoguerDialogues CurrentDialogId { get; set; }

	#region Monobehavior Methods
	// Use this for initialization
	protected override void Awake()
	{
		base.Awake();
	}
		
	protected override void Start()
	{
		base.Start();
		// HookDialoguerEvents clears every Dialoguer event first, so only this popup's handlers
		// stay registered. A handler that another object added earlier is dropped.
		HookDialoguerEvents();
	}

	// Update is called once per frame
	protected override void Update()
	{
		base.Update();
	}

	protected override void FixedUpdate()
	{
		base.FixedUpdate();
	}

	protected override void LateUpdate()
	{
		base.LateUpdate();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		base.OnDisable();
	}
	#endregion

	#region Main Methods
	public override void OnPopupDisplay()
	{
		base.OnPopupDisplay();
		// Manual camera scrolling stays off while a dialogue is shown. OnPopupHide turns it back
		// on.
		TPSingleton<ParallaxScrollingCam>.Get().EnableManualScrolling(false);

		// A click on the overlay either finishes the typewriter or advances the dialogue (see
		// OnClickOverlay).
		if (UseOverlay)
			TPSingleton<TPOverlay>.Get().SetOnClickDelegate(OnClickOverlay);
	}

	public override void OnPopupHide()
	{
		base.OnPopupHide();
		TPSingleton<ParallaxScrollingCam>.Get().EnableManualScrolling(true);
	}

	public override void OnPopupHidden()
	{
		base.OnPopupHidden();
		// Faces still held when the popup is hidden go back to the storage here.
		CleanAll();
	}

	/// <summary>
	/// Flush all metadata
	/// </summary>
	private void CleanTextPhasePreviousMetaData()
	{
		// The current ids are kept as the previous ones before clearing. DisplayDialogue compares
		// them to tell an expression change on the same character from a switch to another
		// character.
		_prevSpeakerCharId = _speaker == null ? null : _speaker._CharId;
		_prevListenerCharId = _listener == null ? null : _listener._CharId;
		_speaker = null;
		_listener = null;
	}

	/// <summary>
	/// Flush all metadata and give back the displayed faces
	/// </summary>
	private void CleanAll()
	{
		CleanTextPhasePreviousMetaData();
		if (_speakerFace != null)
		{
			TPSingleton<DialogFacesStorage>.Get().ReturnFace(_speakerFace);
			_speakerFace = null;
		}
		if(_listenerFace != null)
		{
			TPSingleton<DialogFacesStorage>.Get().ReturnFace(_listenerFace);
			_listenerFace = null;
		}
	}

	private void ParseMetaData(string metadata)
	{
		if (string.IsNullOrEmpty(metadata))
			return;

		// Example: "Speaker:charA:angry|Listener:charB" sets a speaker with expression "angry" and
		// a listener with the default expression. Keys other than Speaker and Listener are
		// ignored.
		string[] pipedMetaData = metadata.Trim(' ').Split('|');

		for (int i = 0; i < pipedMetaData.Length; i++)
		{
			string[] colonedMetaData = pipedMetaData[i].Trim(' ').Split(':');
			switch (colonedMetaData[0])
			{
				case "Speaker":
					_speaker = new CharacterExpression(colonedMetaData[1], colonedMetaData.Length >= 3 ? colonedMetaData[2] : null);
					break;
				case "Listener":
					_listener = new CharacterExpression(colonedMetaData[1], colonedMetaData.Length >= 3 ? colonedMetaData[2] : null);
					break;
			}
		}
	}

	private void DisplayDialogue()
	{
		// Set the text, and trigger the typewriter
		_textLbl.text = _text;
		_textLblTypewriter.ResetToBeginning();
		
		// If we've got a speaker defined, Instantiate a 2d moving character sprite. Prepare it as a speaker, and play tweens
		if (_speaker != null)
		{
			CharacterEntity speaker = CharacterEntity.GetCharacter(_speaker._CharId);
			if (speaker != null)
			{
				// Same character: the old face goes straight back to storage and a face for the
				// new expression replaces it with no transition. Different character: the old face
				// plays its out transition instead.
				if (_speakerFace != null)
				{
					// Eventually, re-display the current speaker face to stay coherent
					if (_prevSpeakerCharId == _speaker._CharId)
						TPSingleton<DialogFacesStorage>.Get().ReturnFace(_speakerFace);
					// Eventually, remove the face of the previous guy and instantiate a new one
					else
						_speakerFace.Transition(true, false);
				}

				_speakerNameLbl.text = speaker._Name;
				_speakerFace = DisplayFace(_speaker, true);
				// Eventually, add the face of a changed guy and instantiate a new one
				if (_prevSpeakerCharId != _speaker._CharId)
					_speakerFace.Transition(true, true);
			}
			// Invalid Speaker
			else
			{
				// An unknown speaker id leaves any current speaker face as it is.
				_speakerNameLbl.text = "error";
				TPDebug.LogError(string.Format("DisplayDialogue() -> speakerId '{0}' is not valid! Aborting..", _speaker._CharId), this);
			}
		}

		// Same thing for the possible listener
		if (_listener != null)
		{
			CharacterEntity listener = CharacterEntity.GetCharacter(_listener._CharId);
			if (listener != null)
			{
				if (_listenerFace != null)
				{
					if (_prevListenerCharId == _listener._CharId)
						TPSingleton<DialogFacesStorage>.Get().ReturnFace(_listenerFace);
					else
						_listenerFace.Transition(false, false);
				}

				_listenerFace = DisplayFace(_listener, false);
				if (_prevListenerCharId != _listener._CharId)
					_listenerFace.Transition(false, true);
			}
		}
		// If no listener this phase, and there was one previously, remove it
		else if (_listenerFace != null)
		{
			_listenerFace.Transition(false, false);
			_listenerFace = null;
		}
	}

	private DialogExpressionAnim DisplayFace(CharacterExpression expression, bool isSpeaker)
	{
		// Faces are requested by the key "charId_expressionId", for example "charA_neutral" when
		// no expression was given.
		var dialogExpression = TPSingleton<DialogFacesStorage>.Get().GetFace(string.Format("{0}_{1}", expression._CharId, expression._ExpressionId), _transform);
		dialogExpression.Prepare(isSpeaker);
		return dialogExpression;
	}
	#endregion

	//===============================================
	#region Dialoguer Params
	public void HookDialoguerEvents()
	{
		// First, clear all events
		Dialoguer.events.ClearAll();
		// And register the handlers
		Dialoguer.events.onStarted += OnDialogueStartedHandler;
		Dialoguer.events.onEnded += OnDialogueEndedHandler;
		Dialoguer.events.onInstantlyEnded += OnDialogueInstantlyEndedHandler;
		Dialoguer.events.onTextPhase += OnDialogueTextPhaseHandler;
		Dialoguer.events.onWindowClose += OnDialogueWindowCloseHandler;
		Dialoguer.events.onMessageEvent += OnDialoguerMessageEvent;
	}
	
	private void OnDialogueStartedHandler()
	{
		Display();
	}

	private void OnDialogueEndedHandler()
	{
		// The faces are nulled after their out transition, so CleanAll on hide does not also
		// return them to storage.
		if (_speakerFace != null)
		{
			_speakerFace.Transition(true, false);
			_speakerFace = null;
		}
		if (_listenerFace != null)
		{
			_listenerFace.Transition(false, false);
			_listenerFace = null;
		}

		// The log is flushed before the effects run, so the result popup, which reads EffectsLog
		// when displayed, shows only this dialogue's effects.
		TPSingleton<EffectsLog>.Get().Flush();
		// Effects are looked up by the dialogue enum name. Without effects the quest transition
		// runs here. With effects, ActionResultPopup.OnPopupHidden runs it when that popup closes.
		DataUsableItemEffectList effects = DataLookup.GetEffectsList(CurrentDialogId.ToString());
		if (effects != null)
		{
			effects.Execute(new List<CharacterEntity>());
			TPSingleton<Logic>.Get().ActionResultPopup.PrepareForEventResult(Localization.Get("DiscussionResults"));
			TPSingleton<Logic>.Get().ActionResultPopup.Display();
		}
		else
			TPSingleton<QuestManager>.Get().ExecuteQuestChangeTransition(true);
	}

	private void OnDialogueInstantlyEndedHandler()
	{
		Hide();
	}

	private void OnDialogueTextPhaseHandler(DialoguerTextData data)
	{
		// The continue hint stays hidden until OnFinishTypewriter shows it again.
		_clickToContinueLbl.gameObject.SetActive(false);
		CleanTextPhasePreviousMetaData();
		_text = data.text;

		// If no dialogue, consider the Id as a localization key
		if (string.IsNullOrEmpty(data.text))
			_text = Localization.Get(string.Format("{0}_{1:D2}", (DialoguerDialogues)data.dialogueID, data.nodeID));
		// Otherwise, the text itself is the localization key
		else
			_text = Localization.Get(data.text);

		// Metadata is parsed after the clear, so a phase without a Speaker entry leaves _speaker
		// null and keeps the current face.
		ParseMetaData(data.metadata);
		DisplayDialogue();
	}

	private void OnDialogueWindowCloseHandler()
	{
		Hide();
	}

	private void OnDialoguerMessageEvent(string message, string metadata)
	{
	}
	#endregion

	#region Callbacks
	public void OnClickOverlay()
	{
		// If the typewriter is still working, end it to display all the text at once
		if (_textLblTypewriter != null && _textLblTypewriter.isActive)
			_textLblTypewriter.Finish();
		// Otherwise, pass to the next part of the dialogue
		else
			Dialoguer.ContinueDialogue();

		if (_clickSfx != null)
			_clickSfx.Play();
	}

	public void OnFinishTypewriter()
	{
		if (_speakerFace != null)
			_speakerFace.StopSpeakerAnims();
		_clickToContinueLbl.gameObject.SetActive(true);
	}
	#endregion

	//===============================================
	#region Debug Methods
	protected override void DebugInputs()
	{
		base.DebugInputs();

		if (Input.GetKeyDown(KeyCode.D))
		{
			if (!Visible)
			{
				// The highest enum value is excluded from the accepted debug range.
				if (CustomDebug.DialogueToStart >= 0 && CustomDebug.DialogueToStart < (int)TPHelpers.HighestValueInEnum<DialoguerDialogues>())
					DataLookup.GetDialogue((DialoguerDialogues)CustomDebug.DialogueToStart).Play();
			}
			else
				Dialoguer.EndDialogue();
		}
	}
	#endregion
}

public class CharacterExpression
{
	public readonly string _CharId;
	public readonly string _ExpressionId;
	public const string __EXPRESSION_DEFAULT = "neutral";

	public CharacterExpression(string charId, string expressionId)
	{
		_CharId = charId;
		// A null or empty expression id falls back to "neutral".
		_ExpressionId = string.IsNullOrEmpty(expressionId) ? __EXPRESSION_DEFAULT : expressionId;
	}
}
