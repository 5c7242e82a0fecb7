/*
 * Tracks progress through an ordered list of quest ids by a single index, where -1 means nothing
 * has started and Count means every quest is done. For the current quest it subscribes to that
 * quest's validation flag. When the flag turns true, OnCurrentQuestFlagValueChanged may send an
 * analytics event and then advances the index. Advancing drops the old subscription and adds the
 * new one. _waitingForQuestChangeTransition is set whenever a new quest is armed and cleared only
 * when ExecuteQuestChangeTransition fires the animator trigger. Init resolves the starting index
 * and either arms the first quest or shows the current label.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Serialization;

public class QuestManager : TPSingleton<QuestManager>
{
	[System.Serializable]
	public class QuestManagerDebug
	{
	}
	
	[SerializeField]
	protected List<string> _questsIds;
	
	
	[SerializeField]
	protected int _currentQuestIndex;
	
	[SerializeField]
	protected UILabel _questLbl;
	[SerializeField]
	protected Animator _questAnimator;
	
	
	public bool _waitingForQuestChangeTransition = false;
	
	public QuestManagerDebug CustomDebug;
	
	protected override void Awake()
	{
		base.Awake();
	}

	// Use this for initialization
	protected override void Start ()
	{
		base.Start();
	}
	
	// Update is called once per frame
	protected override void Update ()
	{
		base.Update();
	}
	
	// Unity's FixedUpdate function
	protected override void FixedUpdate() 
	{
		base.FixedUpdate();
	}
	
	
	// Unity's LateUpdate function
	protected override void LateUpdate()
	{
		base.LateUpdate();
	}
	
	// Unity's OnEnable function
	protected override void OnEnable() 
	{
		base.OnEnable();
	}

	
	
	// Unity's OnDisable function
	protected override void OnDisable() 
	{
		base.OnDisable();
	}
	
	
	
	
	
	public override void Init()
	{
		base.Init();

		// Only a new game honours the tutorial-skip preference; a loaded game keeps whatever index
		// it restored.
		if (!SaveManager.Get()._IsLoadedGame)
		{
			if (PlayerPrefs.GetInt("SkipTuto", 0) == 1)
			{
				Load(DataQuests.GetLastTutoQuestIndex());
			}
		}
		
		// Cleared after Load, so a quest picked by Load does not wait for a change transition.
		this._waitingForQuestChangeTransition = false;

		// From -1 this advances to index 0 and arms the first quest. The label and animator stay
		// hidden until DisplayFirstQuest.
		if (this._currentQuestIndex < 0)
		{
			IncrementCurrentQuest();
		}
		else
		{
			this._questLbl.text = this._CurrentQuestText;
			this._questAnimator.gameObject.SetActive(true);
		}
	}
	
	
	/// <summary>
	/// Sets the index directly and subscribes to that quest's flag without any animation. An index
	/// at or past Count leaves nothing subscribed.
	/// </summary>
	public void Load(int currentQuestIndex)
	{
		this._currentQuestIndex = currentQuestIndex;

		DataQuest quest;
		
		if (this._currentQuestIndex < this._questsIds.Count)
		{
			quest = DataLookup.GetQuest(this._questsIds[this._currentQuestIndex]);
		
			if (quest != null)
			{
				this._waitingForQuestChangeTransition = true;

				GameFlag flag = GameFlags.Get().GetFlag(quest._ValidationFlagId);
				if (flag != null)
				{
					flag.ValueChanged += OnCurrentQuestFlagValueChanged;
				}
			}
		}
	}
	
	
	/// <summary>
	/// The old flag is unsubscribed before the index moves because the handler reads the current
	/// index. A stale subscription would advance the quest again whenever that flag changed.
	/// Example: from -1 the unsubscribe is skipped and quest 0 is armed; from Count-1 the index
	/// becomes Count and only the end label is set.
	/// </summary>
	private void IncrementCurrentQuest()
	{
		if (this._currentQuestIndex >= this._questsIds.Count)
		{
			return;
		}
		
		DataQuest quest;
		GameFlag flag;
		
		
		if (this._currentQuestIndex >= 0)
		{
			quest = DataLookup.GetQuest(this._questsIds[this._currentQuestIndex]);
			if (quest != null)
			{
				flag = GameFlags.Get().GetFlag(quest._ValidationFlagId);
				if (flag != null)
				{
					flag.ValueChanged -= OnCurrentQuestFlagValueChanged;
				}
			}
		}
		
		
		this._currentQuestIndex += 1;

		// The advance time button unlocks as soon as the quest allows it (the camp only reads it when it opens)
		if (this._ShouldAdvanceTimeBtnBeUnlocked && TPSingleton<Logic>.Get().CurrentRoom == TPSingleton<Logic>.Get().CampRoom)
			TPSingleton<Logic>.Get().AdvanceTimeBtn.gameObject.SetActive(true);
		
		if (this._currentQuestIndex < this._questsIds.Count)
		{
			quest = DataLookup.GetQuest(this._questsIds[this._currentQuestIndex]);
		
			if (quest != null)
			{
				this._waitingForQuestChangeTransition = true;

				flag = GameFlags.Get().GetFlag(quest._ValidationFlagId);
				if (flag != null)
				{
					flag.ValueChanged += OnCurrentQuestFlagValueChanged;
				}
			}
		} else {
			this._questLbl.text = "GG the game is finished (but the cake is a lie...)";
		}
	}
	
	
	/// <summary>
	/// Both guards must pass: a transition must be pending and the quest label object must be
	/// visible. For a tutorial quest the popup is shown instead and the pending flag stays set, so
	/// a later call with false plays the animation.
	/// </summary>
	public void ExecuteQuestChangeTransition(bool ifIsTutoDisplayPopupFirst = true)
	{
		if (!this._waitingForQuestChangeTransition
		    || !this._questAnimator.gameObject.activeSelf)
		{
			return;
		}
		
		if (ifIsTutoDisplayPopupFirst && this._IsCurrentQuestTuto)
		{
			Logic.Get().TutoPopup.Display(this._questsIds[_CurrentQuestIndex]);
		}
		else
		{
			this._questAnimator.SetTrigger("PlayQuestChangeAnim");
			this._waitingForQuestChangeTransition = false;
		}
	}
	
	public void DisplayFirstQuest()
	{
		// Activated first, because ExecuteQuestChangeTransition returns early while this object is
		// inactive.
		this._questAnimator.gameObject.SetActive(true);
		ExecuteQuestChangeTransition();
	}
	
	
	
	/// <summary>
	/// Sets the current quest's validation flag, which is the flag OnCurrentQuestFlagValueChanged
	/// is subscribed to. The transition runs afterwards, so it acts on whichever quest is current
	/// by then. Passing true leaves the transition pending for a later ExecuteQuestChangeTransition
	/// call.
	/// </summary>
	public void ValidateCurrentQuestFlag(bool dontExecuteQuestChangeNow = false)
	{
		if (this._currentQuestIndex < 0
		    || this._currentQuestIndex >= this._questsIds.Count)
		{
			return;
		}
		
		
		DataQuest quest = DataLookup.GetQuest(this._questsIds[this._currentQuestIndex]);
		
		if (quest != null)
		{
			GameFlag flag = GameFlags.Get().GetFlag(quest._ValidationFlagId);
			
			if (flag != null)
			{	
				// Fires on the quest just before the last tutorial index. The HasKey check means
				// the key is written and the completion event sent only once per device.
				if (this._currentQuestIndex == DataQuests.GetLastTutoQuestIndex() - 1
				    && !PlayerPrefs.HasKey("SkipTuto"))
				{
					PlayerPrefs.SetInt("SkipTuto", 0);
					if (UnityAnalyticsIntegration.Get(true))
					{
						UnityAnalyticsIntegration.Get().SendTutorialCompletedEvent();
					}
				}

				flag.value = true;
				
				if (!dontExecuteQuestChangeNow)
				{
					ExecuteQuestChangeTransition();
				}
			}
		}
	}
	
	
	/// <summary>
	/// Returns the description id from DataLookup rather than display text, and null when no quest
	/// is current.
	/// </summary>
	public string _CurrentQuestText
	{
		get
		{
			if (this._currentQuestIndex < 0
			    || this._currentQuestIndex >= this._questsIds.Count)
			{
				return null;
			}
			
			return DataLookup.GetQuestDescId(this._questsIds[this._currentQuestIndex]);
		}
	}
	
	
	public bool _IsCurrentQuestTuto
	{
		get
		{
			if (this._currentQuestIndex < 0
			    || this._currentQuestIndex >= this._questsIds.Count)
			{
				return false;
			}
			
			DataQuest quest = DataLookup.GetQuest(this._questsIds[this._currentQuestIndex]);
			return quest != null && quest._IsTuto;
		}
	}
	
	
	/// <summary>
	/// True only before the first quest has been shown: the index is 0 and the label animator is
	/// still inactive.
	/// </summary>
	public bool _NeedToDisplayFirstQuest
	{
		get
		{
			return !this._questAnimator.gameObject.activeSelf && this._currentQuestIndex == 0;
		}
	}
	
	
	public int _CurrentQuestIndex
	{
		get
		{
			return this._currentQuestIndex;
		}
	}
	
	
	public string _CurrentQuestId
	{
		get
		{
			if (this._currentQuestIndex < 0
			    || this._currentQuestIndex >= this._questsIds.Count)
			{
				return null;
			}
			
			return this._questsIds[this._currentQuestIndex];
		}
	}
	
	
	/// <summary>
	/// An out-of-range index counts as non-tutorial, so after the last quest this is true. Within
	/// the tutorial, only the four listed ids allow it.
	/// </summary>
	public bool _ShouldAdvanceTimeBtnBeUnlocked
	{
		get
		{
			string currentId = QuestManager.Get()._CurrentQuestId;
			
			return (!this._IsCurrentQuestTuto
			        || currentId == "TUTO_NEXT"
			        	|| currentId == "TUTO_NIGHT"
			        	|| currentId == "TUTO_FOOD"
						|| currentId == "Q001");
		}
	}
	
	
	
	
	
	/// <summary>
	/// Only a change to true counts. The analytics block is optional, but IncrementCurrentQuest
	/// runs whenever the analytics singleton is absent or the flag has no mapped event.
	/// </summary>
	public void OnCurrentQuestFlagValueChanged(bool val)
	{
		if (val)
		{
			if (UnityAnalyticsIntegration.Get(true))
			{
				DataQuest quest = DataLookup.GetQuest(this._questsIds[this._currentQuestIndex]);
				
				if (quest != null)
				{
					string impEvent = null;
					switch (quest._ValidationFlagId)
					{
					case "Q001_b_Valid":
						impEvent = "ZeusMet";
						break;
					case "Q002_Valid":
						impEvent = "AphroditeMet";
						break;
					case "Q005_Valid":
						impEvent = "DionysosMet";
						break;
					case "Q009_Valid":
						impEvent = "ArtemisMet";
						break;
					case "Q013_Valid":
						impEvent = "ApolloMet";
						break;
					case "Q016_Valid":
						impEvent = "AthenaMet";
						break;
					case "Q020_Valid":
						impEvent = "AresMet";
						break;
					case "Q022_Valid":
						impEvent = "DevilMet";
						break;
					case "Q024_Valid":
						impEvent = "GameCompleted";
						break;
					}
						
					if (impEvent != null)
					{
                        // Counts how many of the nine camp-element flags are set. Example:
                        // FireCamp and FishingRod set gives 2.
                        int nbCampfElemsUnlocked = 0;

                        if (GameFlags.Get().GetFlag("FireCamp").value)
                            nbCampfElemsUnlocked += 1;

                        if (GameFlags.Get().GetFlag("SleepingArea").value)
                            nbCampfElemsUnlocked += 1;

                        if (GameFlags.Get().GetFlag("GatheringTools").value)
                            nbCampfElemsUnlocked += 1;
                        
                        if (GameFlags.Get().GetFlag("FruitBasket").value)
                            nbCampfElemsUnlocked += 1;

                        if (GameFlags.Get().GetFlag("FishingRod").value)
                            nbCampfElemsUnlocked += 1;

                        if (GameFlags.Get().GetFlag("CookingPot").value)
                            nbCampfElemsUnlocked += 1;

                        if (GameFlags.Get().GetFlag("HuntingBow").value)
                            nbCampfElemsUnlocked += 1;

                        if (GameFlags.Get().GetFlag("MeatDryer").value)
                            nbCampfElemsUnlocked += 1;

                        if (GameFlags.Get().GetFlag("Infirmary").value)
                            nbCampfElemsUnlocked += 1;
                            
                        UnityAnalyticsIntegration.Get().SendImportantEventOccuredEvent(impEvent,
                                                                DayManager.Get()._DayNumber,
                                                                CharacterEntity.__NbCharactersAlive, nbCampfElemsUnlocked,
                                                                Mathf.RoundToInt(CharacterEntity.GetStateAverageValueFromId("Hunger")),
                                                                Mathf.RoundToInt(CharacterEntity.GetStateAverageValueFromId("Fatigue")),
                                                                Mathf.RoundToInt(CharacterEntity.GetStateAverageValueFromId("Sickness")),
                                                                Mathf.RoundToInt(CharacterEntity.GetStateAverageValueFromId("Injury")),
                                                                Mathf.RoundToInt(CharacterEntity.GetStateAverageValueFromId("Depression")));

					}
				}
			}
			
			IncrementCurrentQuest();
		}
	}
	
	
	
	protected override void DebugInputs()
	{
		base.DebugInputs();


	}
}
