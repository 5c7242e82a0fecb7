using System.Collections.Generic;
using UnityEngine;

// An event that can hijack an action (DataEvents): its text is "{_Id}_NAME" / "{_Id}_DESC", its choices lead to other events.
public class DataEvent
{
	public readonly string _Id;
	public readonly float _Chance;
	public readonly List<DataEC_Standard> _Choices;
	public readonly string _EffectsListId;
	public readonly string _Illustration;

	public DataEvent (string id, float chance, List<DataEC_Standard> choices, string effectsListId, string illustration)
	{
		_Id = id;
		_Chance = chance;
		_Choices = choices;
		_EffectsListId = effectsListId ?? id + Constants.__EVENT_ID_EFFECTLIST_SUFFIX;
		_Illustration = illustration;
	}

	public bool DoesOccur
	{ get { return Random.value <= _Chance; } }
}

// A choice of an event: leads to _OkEventId, or to _FailEventId when its skill check fails.
public class DataEC_Standard
{
	public readonly string _ChoiceId;
	public readonly string _OkEventId;
	public readonly DataSkillCheck _SkillCheck;
	public readonly string _FailEventId;

	public DataEC_Standard (string choiceId, string okEventId, DataSkillCheck skillCheck, string failEventId)
	{
		_ChoiceId = choiceId;
		_OkEventId = okEventId;
		_SkillCheck = skillCheck;
		_FailEventId = failEventId;
	}
}
