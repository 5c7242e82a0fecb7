/*
 * Queued entries that EffectsLog plays as coroutines, each showing an animated HUD element above
 * an entity. The base class holds the target entity, the shared timings, the placement helper and
 * the current tweener, so skip mode can finish an animation early. The two shown subclasses tween
 * a gauge from an old to a new value. On reaching the maximum they show a popup and wait for it to
 * close, then run a completion step: the research entry may kill the acting camp entity, and the
 * radio entry runs the game-complete sequence.
 */
using System.Collections;
using UnityEngine;

public abstract class DynamicLogEntry
{
	public const float __DLE_TWEEN_DURATION = 1.0f;
	public const float __DLE_CAM_SCROLL_DURATION = 1.5f;
	/// <summary>
	/// Used instead of the tween duration while EffectsLog is in skip mode.
	/// </summary>
	public const float __DLE_TWEEN_SKIP_DURATION = 0.1f;
	public const float __DLE_OPINION_TWEEN_DURATION = 0.5f;
	/// <summary>
	/// Default returned by EffectsLog._DLE_WaitDuration when no custom wait is set.
	/// </summary>
	public const float __DLE_WAIT_DURATION = 0.3f;

	public Entity _targetEntity { get; protected set; }
	public DynamicLogEntry(Entity targetEntity)
	{
		_targetEntity = targetEntity;
	}

	public abstract IEnumerator Display(int offset = 0);
	/// <summary>
	/// Spacing for stacked entries: offset 2 adds 2 * 20 = 40 upward.
	/// </summary>
	protected virtual float _verticalOffset
	{
		get { return 20.0f; }
	}
	/// <summary>
	/// Parents to the HUD panel and positions above targetEntity, or above _targetEntity when null.
	/// While EffectsLog has a character target sprite, the sprite's top plus 30 is used instead and
	/// both entities are ignored.
	/// </summary>
	protected void InitDisplayElement(Transform tr, int offset, Entity targetEntity = null)
	{
		tr.parent = Logic.Get().HudPanelTR;
		tr.localScale = new Vector3(1, 1, 1);
		if(EffectsLog.Get()._CharacterTargetSprt == null)
		{
			tr.localPosition = (targetEntity == null ? _targetEntity.GetTop(true, true) : targetEntity.GetTop(true, true)) + new Vector2(0, _verticalOffset * offset);
		}
		else
		{
			tr.localPosition = CharacterEntity.GetUniSpriteTop(EffectsLog.Get()._CharacterTargetSprt, true) + new Vector2(0.0f, 30.0f) + new Vector2(0, _verticalOffset * offset);
		}
	}

	protected TPBehavior _currentTweener;
	/// <summary>
	/// EffectsLog.AddDynamicLogEntry drops entries that return false here.
	/// </summary>
	public virtual bool _WillDisplay
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// DontRequireReceiver means a tweener without FinishInstantly causes no error. EffectsLog
	/// calls this when switching to skip mode.
	/// </summary>
	public virtual void FinishCurrentTweenInstantly()
	{
		if(_currentTweener == null)
		{
			return;
		}

		_currentTweener.SendMessage("FinishInstantly", SendMessageOptions.DontRequireReceiver);
	}
}

public class DLE_Research : DynamicLogEntry
{
	float _oldVal;
	float _newVal;
	int _valMax;

	public DLE_Research(Entity targetEntity, float oldVal, float newVal, int valMax) : base(targetEntity)
	{
		_oldVal = oldVal;
		_newVal = newVal;
		_valMax = valMax;
	}

	public override bool _WillDisplay
	{
		get
		{
			// An unchanged value means nothing to animate, so the entry is never queued.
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
		// Values are floored for the gauge: an old value of 2.7 shows as 2. The tween duration is
		// chosen when it starts, so skip mode applies to tweens that begin after it is set.
		gauge.Init(Localization.Get("Research"), Mathf.FloorToInt(_oldVal), _valMax, 0);

		// Tween
		yield return EffectsLog.Get().StartCoroutine(gauge.TweenTo(Mathf.FloorToInt(_newVal), EffectsLog.Get()._DynamicLogSkipMode ? DynamicLogEntry.__DLE_TWEEN_SKIP_DURATION : DynamicLogEntry.__DLE_TWEEN_DURATION, EffectsLog.Get()._DLE_WaitDuration));
	

		// Completion compares the unfloored _newVal to _valMax, so it needs an exact match.
		if(_newVal == _valMax)
		{
			DataCraftableElem craftedElem = DataLookup._craftableItems[Crafting.Get()._CurrentResearchIndex-1];

			// Log
			EffectsLog.Get().Flush();
			EffectsLog.Get().AddEntry(string.Format(Localization.Get("ResearchCompletePrefix"), craftedElem._Name));

			// Research Complete Popup
			Logic.Get().ActionResultPopup.PrepareForOther(craftedElem._SpriteName, Localization.Get("Research"), craftedElem._ResearchDesc);
			Logic.Get().ActionResultPopup.Display();
			// Yields every frame until the player closes the popup; the completion steps wait on
			// it.
			while(Logic.Get().ActionResultPopup.Visible)
			{
				yield return null;
			}

			// The Steam call runs only when that singleton exists. The Kill coroutine runs on
			// EffectsLog and is awaited.
			if(Crafting.Get()._IsResearchComplete)
			{
				if(SteamStatsAndAchievements.Get(true) != null)
				{
					SteamStatsAndAchievements.Get().OnCraftingResearchComplete();
				}

				// Kill Scientist
				yield return EffectsLog.Get().StartCoroutine(Logic.Get().CampRoom._CurrentlyActingCampEntity._Action.Kill());
			}
		}
	}
}

public class DLE_Radio : DynamicLogEntry
{
	int _oldVal;
	int _newVal;
	int _valMax;
	
	public DLE_Radio(Entity targetEntity, int oldVal, int newVal, int valMax) : base(targetEntity)
	{
		_oldVal = oldVal;
		_newVal = newVal;
		_valMax = valMax;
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

		GenericTweeningGauge gauge = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Interface/DynamicLogs/GenericTweeningGauge"))).GetComponent<GenericTweeningGauge>();
		_currentTweener = gauge;
		
		InitDisplayElement(gauge.transform, offset, null);
		// Unlike the research entry, these are ints and are passed without flooring.
		gauge.Init(Localization.Get("RadioSignal"), _oldVal, _valMax, 0);

        // Tween
		yield return EffectsLog.Get().StartCoroutine(gauge.TweenTo(_newVal, EffectsLog.Get()._DynamicLogSkipMode ? DynamicLogEntry.__DLE_TWEEN_SKIP_DURATION : DynamicLogEntry.__DLE_TWEEN_DURATION, EffectsLog.Get()._DLE_WaitDuration));
	

		// Reaching the maximum first validates the quest flag only when that quest is current,
		// then shows the popup and finally awaits GameComplete.
		if(_newVal == _valMax)
		{
			// QUEST
			if(QuestManager.Get()._CurrentQuestId == "Q024")
			{
				UnityEngine.Debug.Log("QuestOk");
				TPSingleton<QuestManager>.Get().ValidateCurrentQuestFlag(true);
			}

			// Log
			EffectsLog.Get().Flush();
			EffectsLog.Get().AddEntry(Localization.Get("RadioSignalFoundTitle"));

			// Radio Final Signal
			Logic.Get().ActionResultPopup.PrepareForOther("RadioComplete", Localization.Get("RadioSignalFoundTitle"), Localization.Get("RadioSignalFoundDesc"));
			Logic.Get().ActionResultPopup.Display();
			while(Logic.Get().ActionResultPopup.Visible)
			{
				yield return null;
			}

			// End Scene
			yield return Logic.Get().StartCoroutine(Logic.Get().GameComplete());
		}
	}
}
