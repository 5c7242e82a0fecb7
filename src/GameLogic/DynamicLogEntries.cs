/*
 * Each class is a log entry that stores the values of one change and plays them later through
 * Display(offset). Unless _WillDisplay reports no change, Display instantiates a prefab from
 * Resources and keeps it as _currentTweener. It places the prefab with InitDisplayElement at the
 * given stacking offset, then yields on its tween, run as a coroutine on EffectsLog with the short
 * skip duration when EffectsLog is in skip mode. Crafting, exploration and trait entries then
 * flush the log, add a line and open a popup. They yield every frame until the popup is hidden, so
 * whatever awaits Display stays paused until the player closes it.
 */
using System.Collections;
using UnityEngine;

// The dynamic log entries shown over the entities (besides DLE_Research and DLE_Radio, in DynamicLogEntry.cs).

public class DLE_Crafting : DynamicLogEntry
{
	/// <summary>
	/// Position in DataLookup._craftableItems, used directly as the list index.
	/// </summary>
	int _index;
	float _oldVal;
	float _newVal;
	int _valMax;

	public DLE_Crafting(Entity targetEntity, int index, float oldVal, float newVal, int valMax) : base(targetEntity)
	{
		_index = index;
		_oldVal = oldVal;
		_newVal = newVal;
		_valMax = valMax;
	}

	public override bool _WillDisplay
	{
		get
		{
			// Any float change counts, even one the gauge can't show: 2.3 to 2.8 displays although
			// both floor to 2.
			return _oldVal != _newVal;
		}
	}

	public override IEnumerator Display(int offset)
	{
		if(!_WillDisplay)
		{
			yield break;
		}

		// No bounds check: the index must match the current order of _craftableItems.
		DataCraftableElem craftedElem = DataLookup._craftableItems[_index];

		GenericTweeningGauge gauge = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Interface/DynamicLogs/GenericTweeningGauge"))).GetComponent<GenericTweeningGauge>();
		_currentTweener = gauge;

		InitDisplayElement(gauge.transform, offset, null);
		// The gauge works in whole units, so an old value of 3.7 with a max of 10 starts at 3 of
		// 10.
		gauge.Init(craftedElem._Name, Mathf.FloorToInt(_oldVal), _valMax, 0);

		// Tween
		yield return EffectsLog.Get().StartCoroutine(gauge.TweenTo(Mathf.FloorToInt(_newVal), EffectsLog.Get()._DynamicLogSkipMode ? DynamicLogEntry.__DLE_TWEEN_SKIP_DURATION : DynamicLogEntry.__DLE_TWEEN_DURATION, EffectsLog.Get()._DLE_WaitDuration));

		// Completion needs an exact float match: 9.5 to 10 with a max of 10 triggers it, while a
		// new value of 10.5 does not.
		if(_newVal == _valMax)
		{
			// Log
			EffectsLog.Get().Flush();
			// The localized text is the format string, with {0} taking the item name.
			EffectsLog.Get().AddEntry(string.Format(Localization.Get("CraftingCompletePrefix"), craftedElem._Name));

			// Crafting Complete Popup
			Logic.Get().ActionResultPopup.PrepareForOther(craftedElem._SpriteName, Localization.Get("Crafting"), craftedElem._CraftDesc);
			Logic.Get().ActionResultPopup.Display();
			// Polled once per frame so the caller's sequence can't go on while the completion
			// popup is open.
			while(Logic.Get().ActionResultPopup.Visible)
			{
				yield return null;
			}
		}
	}
}

public class DLE_Exploration : DynamicLogEntry
{
	float _oldVal;
	float _newVal;
	int _valMax;

	public DLE_Exploration(Entity targetEntity, float oldVal, float newVal, int valMax) : base(targetEntity)
	{
		_oldVal = oldVal;
		_newVal = newVal;
		_valMax = valMax;
	}

	public override bool _WillDisplay
	{
		get
		{
			// Same rule as crafting: any float change displays, even below one unit.
			return _oldVal != _newVal;
		}
	}

	public override IEnumerator Display(int offset)
	{
		if(!_WillDisplay)
		{
			yield break;
		}

		GenericTweeningGauge gauge = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Interface/DynamicLogs/GenericTweeningGauge"))).GetComponent<GenericTweeningGauge>();
		_currentTweener = gauge;

		InitDisplayElement(gauge.transform, offset, null);
		// Labelled with the localized name of the "Exploration" skill rather than a crafted item.
		gauge.Init(DataLookup.GetSkillName("Exploration"), Mathf.FloorToInt(_oldVal), _valMax, 0);

		// Tween
		yield return EffectsLog.Get().StartCoroutine(gauge.TweenTo(Mathf.FloorToInt(_newVal), EffectsLog.Get()._DynamicLogSkipMode ? DynamicLogEntry.__DLE_TWEEN_SKIP_DURATION : DynamicLogEntry.__DLE_TWEEN_DURATION, EffectsLog.Get()._DLE_WaitDuration));

		// As with crafting, only an exact match with _valMax counts as a new area discovered.
		if(_newVal == _valMax)
		{
			// Log
			EffectsLog.Get().Flush();
			EffectsLog.Get().AddEntry(Localization.Get("NewAreaDiscovered"));
			// Adds one to the map button's notification count for each area discovered.
			Logic.Get().MapButtonNotif.Setup(Logic.Get().MapButtonNotif._Value + 1);

			// New Area Popup
			Logic.Get().ActionResultPopup.PrepareForOther("HUD_btMap", Localization.Get("NewAreaDiscovered"), string.Empty);
			Logic.Get().ActionResultPopup.Display();
			while(Logic.Get().ActionResultPopup.Visible)
			{
				yield return null;
			}
		}
	}
}

public class DLE_GiveItem : DynamicLogEntry
{
	string _itemId;
	int _quantity;

	public DLE_GiveItem(Entity targetEntity, string itemId, int quantity) : base(targetEntity)
	{
		_itemId = itemId;
		_quantity = quantity;
	}

	public override bool _WillDisplay
	{
		get
		{
			// A quantity of zero shows nothing; negative quantities still display.
			return _quantity != 0;
		}
	}

	public override IEnumerator Display(int offset)
	{
		if(!_WillDisplay)
		{
			yield break;
		}

		DataItem item = DataLookup.GetItem(_itemId);

		GenericTweeningInfo info = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Interface/DynamicLogs/GenericTweeningInfo"))).GetComponent<GenericTweeningInfo>();
		_currentTweener = info;

		InitDisplayElement(info.transform, offset, null);
		// Only positive amounts get an explicit "+": 3 gives "+3 name", and -2 gives "-2 name"
		// from the number's own sign.
		info.Init(string.Format("{0}{1} {2}", _quantity > 0 ? "+" : string.Empty, _quantity, item._Name), item._SpriteName);

		// Tween
		yield return EffectsLog.Get().StartCoroutine(info.TweenTo(new Vector2(0.0f, 50.0f), EffectsLog.Get()._DynamicLogSkipMode ? DynamicLogEntry.__DLE_TWEEN_SKIP_DURATION : DynamicLogEntry.__DLE_TWEEN_DURATION, EffectsLog.Get()._DLE_WaitDuration));
	}
}

public class DLE_StateChange : DynamicLogEntry
{
	string _stateId;
	float _oldVal;
	float _newVal;

	public DLE_StateChange(CharacterEntity character, string stateId, float oldVal) : base(character)
	{
		_stateId = stateId;
		_oldVal = oldVal;
		// The new value is read from the character when the entry is built, so it must be created
		// after the state has changed, with the previous value passed in.
		_newVal = character.GetStateValueFromId(stateId);
	}

	public override bool _WillDisplay
	{
		get
		{
			return _oldVal != _newVal;
		}
	}

	public override IEnumerator Display(int offset)
	{
		if(!_WillDisplay)
		{
			yield break;
		}

		CharacterStateGauge gauge = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Interface/DynamicLogs/CharStateTweeningGauge"))).GetComponent<CharacterStateGauge>();
		_currentTweener = gauge;

		InitDisplayElement(gauge.transform, offset, null);
		// Starts from the raw old value, while the tween target is floored: for example, 40.6 to
		// 35.2 tweens toward 35.
		gauge.Init(_oldVal, _stateId);

		// Tween
		yield return EffectsLog.Get().StartCoroutine(gauge.TweenTo(Mathf.FloorToInt(_newVal), EffectsLog.Get()._DynamicLogSkipMode ? DynamicLogEntry.__DLE_TWEEN_SKIP_DURATION : DynamicLogEntry.__DLE_TWEEN_DURATION, EffectsLog.Get()._DLE_WaitDuration));
	}
}

public class DLE_SkillOffset : DynamicLogEntry
{
	string _skillId;
	int _offset;

	public DLE_SkillOffset(CharacterEntity character, string skillId, int offset) : base(character)
	{
		_skillId = skillId;
		_offset = offset;
	}

	public override bool _WillDisplay
	{
		get
		{
			// A zero offset is skipped; a negative one shows as a loss.
			return _offset != 0;
		}
	}

	public override IEnumerator Display(int offset)
	{
		if(!_WillDisplay)
		{
			yield break;
		}

		GenericTweeningInfo info = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Interface/DynamicLogs/GenericTweeningInfo"))).GetComponent<GenericTweeningInfo>();
		_currentTweener = info;

		InitDisplayElement(info.transform, offset, null);
		// Same "+"/"-" label as item gains, with the localized skill name and no sprite.
		info.Init(string.Format("{0}{1} {2}", _offset > 0 ? "+" : string.Empty, _offset, DataLookup.GetSkillName(_skillId)), null);

		// Tween
		yield return EffectsLog.Get().StartCoroutine(info.TweenTo(new Vector2(0.0f, 50.0f), EffectsLog.Get()._DynamicLogSkipMode ? DynamicLogEntry.__DLE_TWEEN_SKIP_DURATION : DynamicLogEntry.__DLE_TWEEN_DURATION, EffectsLog.Get()._DLE_WaitDuration));

		// Skill maxed during the time advance (DataCharacterSkill.SetValue leaves it to the log)
		if((_targetEntity as CharacterEntity).GetSkillOriginalValue(_skillId) == DataCharacterSkill.__MAX_VALUE && SteamStatsAndAchievements.Get(true) != null)
		{
			// Checked after every displayed offset of this skill whose original value equals
			// __MAX_VALUE, and only when the stats singleton exists.
			SteamStatsAndAchievements.Get().OnCharacterSkillMaxed();
		}
	}
}

public class DLE_OpinionsShifting : DynamicLogEntry
{
	int _offset;

	public DLE_OpinionsShifting(CharacterEntity character, int offset) : base(character)
	{
		_offset = offset;
	}

	public override bool _WillDisplay
	{
		get
		{
			return _offset != 0;
		}
	}

	public override IEnumerator Display(int offset)
	{
		if(!_WillDisplay)
		{
			yield break;
		}

		GenericTweeningInfo info = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Interface/DynamicLogs/GenericTweeningInfo"))).GetComponent<GenericTweeningInfo>();
		_currentTweener = info;

		InitDisplayElement(info.transform, offset, null);
		// Unlike the other entries, the non-skip tween uses __DLE_OPINION_TWEEN_DURATION.
		info.Init(string.Format("{0}{1} {2}", _offset > 0 ? "+" : string.Empty, _offset, Localization.Get("Relationship_caps")), null);

		// Tween
		yield return EffectsLog.Get().StartCoroutine(info.TweenTo(new Vector2(0.0f, 50.0f), EffectsLog.Get()._DynamicLogSkipMode ? DynamicLogEntry.__DLE_TWEEN_SKIP_DURATION : DynamicLogEntry.__DLE_OPINION_TWEEN_DURATION, EffectsLog.Get()._DLE_WaitDuration));
	}
}

public class DLE_CharacterLevelOffset : DynamicLogEntry
{
	int _levelOffset;

	public DLE_CharacterLevelOffset(CharacterEntity character, int levelOffset) : base(character)
	{
		_levelOffset = levelOffset;
	}

	public override bool _WillDisplay
	{
		get
		{
			return _levelOffset != 0;
		}
	}

	public override IEnumerator Display(int offset)
	{
		if(!_WillDisplay)
		{
			yield break;
		}

		CharacterLevelUpDisplay levelUp = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Interface/DynamicLogs/CharacterLevelUpDisplay"))).GetComponent<CharacterLevelUpDisplay>();
		_currentTweener = levelUp;

		InitDisplayElement(levelUp.transform, offset, null);
		// The display gets the raw level offset; the entry is skipped when it is zero.
		levelUp.Init(_levelOffset);

		// Tween
		yield return EffectsLog.Get().StartCoroutine(levelUp.TweenTo(new Vector2(0.0f, 50.0f), EffectsLog.Get()._DynamicLogSkipMode ? DynamicLogEntry.__DLE_TWEEN_SKIP_DURATION : DynamicLogEntry.__DLE_TWEEN_DURATION, EffectsLog.Get()._DLE_WaitDuration));
	}
}

public class DLE_CharacterContamination : DynamicLogEntry
{
	CharacterEntity _contaminatedCharacter;

	/// <summary>
	/// The contaminator is the base target entity, so the display starts above them.
	/// </summary>
	public DLE_CharacterContamination(CharacterEntity contaminatorCharacter, CharacterEntity contaminatedCharacter) : base(contaminatorCharacter)
	{
		_contaminatedCharacter = contaminatedCharacter;
	}

	/// <summary>
	/// There is no early exit here: this entry always builds and tweens its display.
	/// </summary>
	public override IEnumerator Display(int offset)
	{
		ContaminationDisplay contamination = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Interface/DynamicLogs/ContaminationDisplay"))).GetComponent<ContaminationDisplay>();
		_currentTweener = contamination;

		InitDisplayElement(contamination.transform, offset, null);
		// The tween ends at the contaminated character's top, shifted by _verticalOffset times
		// offset, the same stacking as at the start.
		contamination.Init(_targetEntity as CharacterEntity);

		// Tween, from the contaminator to the contaminated character
		yield return EffectsLog.Get().StartCoroutine(contamination.TweenTo(_contaminatedCharacter.GetTop(true, true) + new Vector2(0, _verticalOffset * offset), EffectsLog.Get()._DynamicLogSkipMode ? DynamicLogEntry.__DLE_TWEEN_SKIP_DURATION : DynamicLogEntry.__DLE_TWEEN_DURATION, EffectsLog.Get()._DLE_WaitDuration));
	}
}

public class DLE_TraitDiscovery : DynamicLogEntry
{
	string _traitId;

	public DLE_TraitDiscovery(CharacterEntity character, string traitId) : base(character)
	{
		_traitId = traitId;
	}

	public override IEnumerator Display(int offset)
	{
		// The constructor only accepts a CharacterEntity, so this cast holds.
		CharacterEntity character = _targetEntity as CharacterEntity;

		// Log
		EffectsLog.Get().Flush();
		// The line is logged before the popup opens because TraitDiscoveredPopup.Display copies
		// EffectsLog.GetCurrent at that moment.
		EffectsLog.Get().AddEntry(Localization.Format("LOG_TraitUnlocked", character._Name, DataLookup.GetTraitName(_traitId)));

		// Trait Discovered Popup
		Logic.Get().TraitDiscoveredPopup.Display(character, _traitId);
		// Waits frame by frame until the player closes the popup with its ok button.
		while(Logic.Get().TraitDiscoveredPopup.Visible)
		{
			yield return null;
		}

		// All traits discovered during the time advance (DataCharacterTraits leaves it to the log)
		if(character._AllTraitsDiscovered && SteamStatsAndAchievements.Get(true) != null)
		{
			// Fires only once the popup is closed, and only if the character's traits are all
			// discovered and the stats singleton exists.
			SteamStatsAndAchievements.Get().OnCharacterAllTraitsDiscovered();
		}
	}
}
