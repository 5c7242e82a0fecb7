using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows an event (DataEvents) that hijacked an action: its text, illustration and choices. A choice runs its skill check
/// and leads to the next event; each event shown runs its effects list on the character. The last one (no choice) ends it,
/// and the results show in the ActionResultPopup.
/// </summary>
public class EventPopup : ScalingPopup
{
	#region Variables
	[SerializeField] protected UILabel _titleLbl;
	[SerializeField] protected UILabel _descLbl;
	[SerializeField] protected UI2DSprite _illustrationSprt;
	/** Variable <summary> One button per possible choice (the events have 3 at most), each with its label </summary> */
	[SerializeField] protected UIButton[] _choicesBtns;
	[SerializeField] protected UILabel[] _choicesLbls;
	/** Variable <summary> Ends the event, shown when the current event has no choice </summary> */
	[SerializeField] protected UIButton _okBtn;

	private CharacterEntity _character;
	private DataEvent _event;

	[System.Serializable]
	public class EventPopupDebug
	{
	}
	public EventPopupDebug CustomDebug;
	#endregion

	#region Functions
	/// <summary>
	/// The character is stored before SetEvent, which logs its name and computes the choice odds
	/// for it.
	/// </summary>
	public void Display(CharacterEntity character, string eventId)
	{
		_character = character;

		Display();

		SetEvent(eventId);
	}

	private void SetEvent(string eventId)
	{
		_event = DataLookup.GetEvent(eventId);

		if (_extendedDebug.Logs)
			TPDebug.Log(string.Format("Event {0} for {1}", eventId, _character._Name), this);

		_titleLbl.text = Localization.Get(_event._Id + Constants.__EVENT_NAME_SUFFIX);
		_descLbl.text = Localization.Get(_event._Id + Constants.__EVENT_DESC_SUFFIX);
		_illustrationSprt.sprite2D = Resources.Load(Constants.__PREFABPATH_EVENTS_2DSPRITES + _event._Illustration, typeof(Sprite)) as Sprite;

		// A null choice list counts as no choice: only the ok button shows, and this event ends
		// the chain.
		int nbChoices = _event._Choices == null ? 0 : _event._Choices.Count;
		// Buttons beyond the event's choice count are hidden. Labels are set only for shown
		// buttons, so _choicesLbls needs at least that many entries.
		for (int i = 0; i < _choicesBtns.Length; i++)
		{
			_choicesBtns[i].gameObject.SetActive(i < nbChoices);
			if (i < nbChoices)
				_choicesLbls[i].text = GetChoiceText(_event._Choices[i]);
		}
		_okBtn.gameObject.SetActive(nbChoices == 0);

		// Effects run every time an event is shown, including the last one. An event without an
		// effects list changes nothing.
		DataUsableItemEffectList effects = DataLookup.GetEffectsList(_event._EffectsListId);
		if (effects != null)
			effects.Execute(new List<CharacterEntity>() { _character });
	}

	private string GetChoiceText(DataEC_Standard choice)
	{
		string text = Localization.Get(choice._ChoiceId);
		if (choice._SkillCheck == null)
			return text;

		// A choice with a skill check also shows the skill's name and this character's success
		// odds.
		return Localization.Format("Event_ChoiceSkillCheck", text, DataLookup.GetSkillName(choice._SkillCheck._SkillId), choice._SkillCheck.GetSuccessOdds(_character));
	}

	private void Choose(int index)
	{
		DataEC_Standard choice = _event._Choices[index];
		// Without a skill check the choice always leads to its ok event. A failed check leads to
		// the fail event.
		string nextEventId = choice._OkEventId;

		if (choice._SkillCheck != null)
		{
			bool success = choice._SkillCheck.SkillCheck(_character);
			// The check's outcome is logged before the next event shows, so it counts toward the
			// results shown on hide.
			TPSingleton<EffectsLog>.Get().AddEntry(string.Format("{0} {1}", Localization.Format("LOG_SkillCheck", _character._Name, DataLookup.GetSkillName(choice._SkillCheck._SkillId)), Localization.Get(success ? "Success_caps" : "Fail_caps")));

			if (!success)
				nextEventId = choice._FailEventId;
		}

		SetEvent(nextEventId);
	}

	public override void OnPopupDisplay()
	{
		base.OnPopupDisplay();

		ParallaxScrollingCam.Get().EnableManualScrolling(false);
	}

	public override void OnPopupHide()
	{
		base.OnPopupHide();

		ParallaxScrollingCam.Get().EnableManualScrolling(true);
	}

	public override void OnPopupHidden()
	{
		base.OnPopupHidden();

		// Before Logic is inited, hiding neither shows results nor starts the quest change.
		if (!Logic.Get()._IsInited)
			return;

		// Show what the events did, like the dialogues' results
		if (!EffectsLog.Get()._IsEmpty)
		{
			Logic.Get().ActionResultPopup.PrepareForEventResult(Localization.Get("EventResults"));
			Logic.Get().ActionResultPopup.Display();
		}
		else
			QuestManager.Get().ExecuteQuestChangeTransition(true);
	}
	#endregion

	#region Callbacks
	/// <summary>
	/// Each button maps to one fixed choice index, 0 to 2, matching _choicesBtns.
	/// </summary>
	public void OnChoice1BtnClicked()
	{
		Choose(0);
	}
	public void OnChoice2BtnClicked()
	{
		Choose(1);
	}
	public void OnChoice3BtnClicked()
	{
		Choose(2);
	}
	public void OnOkBtnClicked()
	{
		Hide();
	}
	#endregion
}
