/*
 * Holds two logs: a text log gathered in a string and taken through GetCurrent, and a queue of
 * DynamicLogEntry played by DisplayCurrentDynamicLog one after another or all at once. A left
 * click during playback, with no popup shown, turns on skip mode, which shortens later tweens and
 * finishes the current one. A backup list lets a sequence keep two queues:
 * DisplayCActionResultOutsideCamp swaps in the backup, plays it, waits for a popup, then restores
 * and plays the other. That method also stages the actor sprite, a stealth check and an optional
 * monster fight, then cleans up.
 */
using UnityEngine;
using Holoville.HOTween;
using System.Collections;
using System.Collections.Generic;

public class EffectsLog : TPSingleton<EffectsLog>
{
	[SerializeField] protected StealthSkillCheck _stealthKillCheck;
	[SerializeField] protected MonsterAttackSignAnim _monsterAttackSignAnim;
	[SerializeField] protected GameObject _clickToSkipModeGO;

	/// <summary>
	/// The first entry gets a fixed prefix; later ones are joined with newlines.
	/// </summary>
	string _log;

	List<DynamicLogEntry> _dynamicLogEntries = new List<DynamicLogEntry>();
	/// <summary>
	/// Null until BackupDynamicLog or SwapDynamicLogWithBackup fills it.
	/// </summary>
	List<DynamicLogEntry> _dynamicLogEntriesBckup;

	/// <summary>
	/// -1 means no custom wait; see _DLE_WaitDuration.
	/// </summary>
	float _customWaitDuration;

	public bool _DynamicLogSkipMode { get; protected set; } 

	/// <summary>
	/// Set only in sequential playback, so skip mode can finish that entry's tween; in all-together
	/// mode it stays null.
	/// </summary>
	DynamicLogEntry _currentDLE;

	public bool _DisplayingActionResultOutsideCamp { get; private set; }
	protected CharacterEntity _actor;
	public Uni2DSprite _CharacterTargetSprt { get; private set; }
	protected MonsterAnim _monsterAnim;

	public bool _IsPlayingDLE { get; private set; }

	[System.Serializable] public class EffectsLogDebug
	{
	}
	public EffectsLogDebug CustomDebug;

	protected override void Awake()
	{
		base.Awake();

		_DisplayingActionResultOutsideCamp = false;
		DisplayDynamicLogCanBeSetToSkipModeFeedback(false);

		Flush();

		FlushDynamicLog();
	}
  
  	protected override void Start()
	{
		base.Start();
	}
	
	protected override void Update()
	{
		base.Update();

		// Skip is only possible while a dynamic log plays, and not over a popup.
		if(_IsPlayingDLE && Input.GetMouseButtonDown(0))
		{
			if(!Logic.Get().IsAnyPopupVisible)
			{
				SetDynamicLogToSkipMode();
			}
		}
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
	
	// CLASSIC LOG //
	public void AddEntry(string entry)
	{
		// An empty log gets the prefix plus entry; AddEmptyLine on an empty log therefore leaves
		// only the prefix.
		if(string.IsNullOrEmpty(_log))
		{
			_log = string.Format("{0}{1}", "[9E393A]", entry);
		}
		else
		{
			_log += "\n" + entry;
		}
	}

	public void AddEmptyLine()
	{
		AddEntry(string.Empty);
	}

	public void Flush()
	{
		_log = string.Empty;
	}

	public bool _IsEmpty
	{
		get { return string.IsNullOrEmpty(_log); }
	}

	/// <summary>
	/// Empties the log by default, so each text is handed out once unless dontFlush is set.
	/// </summary>
	public string GetCurrent(bool dontFlush = false)
	{
		string ret = _log;

		if(!dontFlush)
		{
			Flush();
		}

		return ret;
	}
	// CLASSIC LOG //

	// DYNAMIC LOG //
	public void AddDynamicLogEntry(DynamicLogEntry entry)
	{
		if(entry == null || !entry._WillDisplay)
		{
			return;
		}
		_dynamicLogEntries.Add(entry);
	}

	/// <summary>
	/// Also resets skip mode and the custom wait, so both last for a single playback.
	/// </summary>
	public void FlushDynamicLog()
	{
		_IsPlayingDLE = false;

		_dynamicLogEntries.Clear();

		_currentDLE = null;

		SetDynamicLogToNormalMode();

		ResetCustomWaitDuration();
	}

	public void BackupDynamicLog(bool flush = true)
	{
		// Copies the list but not the entries; by default the live queue is then emptied.
		_dynamicLogEntriesBckup = new List<DynamicLogEntry>(_dynamicLogEntries);
		
		if(flush)
		{
			FlushDynamicLog();
		}
	}

	public void RestoreDynamicLog(bool clearBckup = true)
	{
		FlushDynamicLog();

		// With clearBckup the backup list itself becomes the queue and the backup is dropped;
		// otherwise a copy is taken so the backup can be restored again.
		_dynamicLogEntries = clearBckup ? _dynamicLogEntriesBckup : new List<DynamicLogEntry>(_dynamicLogEntriesBckup);

		if(clearBckup)
		{
			_dynamicLogEntriesBckup = null;
		}
	}

	public void SwapDynamicLogWithBackup()
	{
		// The old queue, copied, becomes the backup, and the backup list becomes the queue.
		List<DynamicLogEntry> _dynamicLogEntriesBckupTmp = new List<DynamicLogEntry>(_dynamicLogEntries);

		_dynamicLogEntries = _dynamicLogEntriesBckup;
		
		_dynamicLogEntriesBckup = _dynamicLogEntriesBckupTmp;
	}

	/// <summary>
	/// In all-together mode every entry starts at once and only the last is awaited. With
	/// offsetEntries, entries on the same entity stack: three on entity A get 0, 1 and 2, while one
	/// on B gets 0. Sequential mode awaits each entry at offset 0. At the end the skip hint is
	/// hidden and the queue flushed.
	/// </summary>
	public IEnumerator DisplayCurrentDynamicLog(bool allTogether = false, bool offsetEntries = true, float customWaitDuration = -1)
	{
		_IsPlayingDLE = true;

		SetDynamicLogToNormalMode();

		_customWaitDuration = customWaitDuration;

		Dictionary<Entity, int> offsets = new Dictionary<Entity, int>();

		for(int i = 0; i < _dynamicLogEntries.Count; i++)
		{
			if(_dynamicLogEntries[i] == null)
			{
				continue;
			}

			if(allTogether)
			{
				int offset = 0;
				if(offsetEntries)
				{
					if(!offsets.ContainsKey(_dynamicLogEntries[i]._targetEntity))
					{
						offsets.Add(_dynamicLogEntries[i]._targetEntity, 0);
					}
					else
					{
						offset = offsets[_dynamicLogEntries[i]._targetEntity];
					}

					offsets[_dynamicLogEntries[i]._targetEntity]++;
				}

				if(i < _dynamicLogEntries.Count-1)
				{
					StartCoroutine(_dynamicLogEntries[i].Display(offset));
				}
				else
				{
					yield return StartCoroutine(_dynamicLogEntries[i].Display(offset));
				}
			}
			else
			{
				_currentDLE = _dynamicLogEntries[i];
				yield return StartCoroutine(_dynamicLogEntries[i].Display(0));
			}
		}

		TPSingleton<EffectsLog>.Get().DisplayDynamicLogCanBeSetToSkipModeFeedback(false);
		FlushDynamicLog();
	}

	/// <summary>
	/// Runs once per playback. Later entries read _DynamicLogSkipMode when their tween starts, so
	/// they get the short duration.
	/// </summary>
	public void SetDynamicLogToSkipMode()
	{
		if(_DynamicLogSkipMode)
		{
			return;
		}

		Debug.Log("SKIP", this);
		_DynamicLogSkipMode = true;

		DisplayDynamicLogCanBeSetToSkipModeFeedback(false);

		if(_currentDLE != null)
		{
			_currentDLE.FinishCurrentTweenInstantly();
		}
	}

	public void SetDynamicLogToNormalMode()
	{
		_DynamicLogSkipMode = false;
	}

	public void ResetCustomWaitDuration()
	{
		_customWaitDuration = - 1;
	}

	/// <summary>
	/// A custom wait of 0.5 returns 0.5; the -1 sentinel falls back to the default.
	/// </summary>
	public float _DLE_WaitDuration
	{
		get
		{
			return _customWaitDuration != -1 ? _customWaitDuration : DynamicLogEntry.__DLE_WAIT_DURATION;
		}
	}
	// DYNAMIC LOG //

	public void DisplayDynamicLogCanBeSetToSkipModeFeedback(bool display = true)
	{
		if(_clickToSkipModeGO == null)
		{
			return;
		}

		_clickToSkipModeGO.SetActive(display);
	}

	/// <summary>
	/// The flag stays true for the whole sequence. The stealth check shows success exactly when no
	/// fight occurs. The first log pass plays the backup queue through the swap, and the second
	/// plays the queue that was current, with the skip hint shown only then.
	/// </summary>
	public IEnumerator DisplayCActionResultOutsideCamp(CharacterEntity actor, bool fightOccurs, string monsterId)
	{
		_DisplayingActionResultOutsideCamp = true;

		// Enable Character Target Sprite
		Logic.Get().EnableHUD(false);
		yield return StartCoroutine(PrepareForCharacterOutsideCamp(actor));
		yield return new WaitForSeconds(0.25f);

		// Stealth Skill Check
		_stealthKillCheck.CurrentActor = actor;
		_stealthKillCheck.DataSkillCheck = new DataSkillCheck("Stealth", 50.0f);
		_stealthKillCheck.StealthSkillCheckSuccessful = !fightOccurs;
		yield return StartCoroutine(_stealthKillCheck.Play());

		// Fight
		if(fightOccurs)
		{
			yield return StartCoroutine(DisplayFight(monsterId));
		}

		// First Dynamic Log
		SwapDynamicLogWithBackup();
		yield return StartCoroutine(DisplayCurrentDynamicLog(false, true));
		yield return new WaitForSeconds(0.25f);

		// Popup Confirm
		Logic.Get().SequencedActionResultPopup.Display();
		Logic.Get().SequencedActionResultPopup.OkBtn.gameObject.SetActive(true);
		while(Logic.Get().SequencedActionResultPopup.Visible)
		{
			yield return null;
		}
		yield return new WaitForSeconds(0.25f);

		// Second Dynamic Log
		RestoreDynamicLog();
		TPSingleton<EffectsLog>.Get().DisplayDynamicLogCanBeSetToSkipModeFeedback(true);
		yield return StartCoroutine(DisplayCurrentDynamicLog(false, true));
		TPSingleton<EffectsLog>.Get().DisplayDynamicLogCanBeSetToSkipModeFeedback(false);

		// Clean
		yield return StartCoroutine(CleanAfterCharacterOutsideCamp());
		Logic.Get().EnableHUD(true);

		_DisplayingActionResultOutsideCamp = false;
	}

	/// <summary>
	/// Returns without effect when the monster data or prefab name is missing. It uses _actor, so
	/// PrepareForCharacterOutsideCamp must run first. The sign animation is not awaited, and the
	/// monster is destroyed once its own animation ends.
	/// </summary>
	public IEnumerator DisplayFight(string monsterId)
	{
		// Instanciate Monster
		DataMonster dataMonster = DataLookup.GetDataMonster(monsterId);
		if(dataMonster == null)
		{
			yield break;
		}

		string monsterPrefabName = dataMonster._PrefabName;
		if(string.IsNullOrEmpty(monsterPrefabName))
		{
			yield break;
		}

		GameObject monster = Instantiate(Resources.Load("Prefabs/Monsters/" + monsterPrefabName)) as GameObject;
		monster.transform.parent = Logic.Get().CurrentRoom.transform;
		// Same vertical position as the actor, which PrepareForCharacterOutsideCamp places at x
		// -5.
		monster.transform.localPosition = new Vector3(4, -4.87f, 0);
		monster.transform.localScale = Vector3.one;
		_monsterAnim = monster.GetComponent<MonsterAnim>();

		// Monster Sign
		StartCoroutine(_monsterAttackSignAnim.Play());

		// Fight Smoke
		ParallaxScrollingCam.Get().PlayFightFx();

		// Fight Anims
		_actor.CActionResultAnimator.enabled = true;
		yield return StartCoroutine(_monsterAnim.Play());
		_actor.CActionResultAnimator.enabled = false;

		// Clean
		Destroy(monster);
	}

	/// <summary>
	/// A null actor does nothing. Setting _CharacterTargetSprt makes InitDisplayElement anchor new
	/// entries to this sprite. The sprite is hidden until ActionActorsChoicePopup closes, then
	/// faded in.
	/// </summary>
	public IEnumerator PrepareForCharacterOutsideCamp(CharacterEntity actor)
	{
		if(actor == null)
		{
			yield break;
		}

		_actor = actor;

		// Enable Character
		_actor.CActionResultAnimator.transform.parent = Logic.Get().CurrentRoom.transform;
		_actor.CActionResultAnimator.transform.localPosition = new Vector3(-5, -4.87f, 0);
		_actor.CActionResultAnimator.transform.localScale = new Vector3(1.15f, 1.15f, 1.15f);
		_actor.CActionResultAnimator.gameObject.SetActive(true);

		// Enable Sprite
		_CharacterTargetSprt = _actor.CActionResultAnimator.GetComponentInChildren<Uni2DSprite>();
		_CharacterTargetSprt.gameObject.SetActive(false);

		// Wait for player choice
		while(Logic.Get().ActionActorsChoicePopup.Visible)
		{
			yield return null;
		}

		// Fade Sprite
		yield return StartCoroutine(CharacterEntity.ActivateAndFadeInUni2DSprite(_CharacterTargetSprt));
	}

	/// <summary>
	/// Clearing the sprite sends entries back to entity positions. It uses _actor, so it must
	/// follow PrepareForCharacterOutsideCamp, after which _actor is cleared.
	/// </summary>
	public IEnumerator CleanAfterCharacterOutsideCamp()
	{
		// Kill Monster
		Logic.Get().CurrentRoom.ExecutePendingKills();

		// Remove Sprite
		yield return StartCoroutine(CharacterEntity.FadeOutUni2DSprite(_CharacterTargetSprt, false));
		_CharacterTargetSprt = null;

		// Remove Entity
		_actor.SetupCActionResultAnimator();
		_actor = null;
	}

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
}
