using UnityEngine;
using System.Collections.Generic;
using Steamworks;

//-----------------------------------------------------------------------------
// Purpose: Handles receiving Steam stats and achievements for the current user
//-----------------------------------------------------------------------------
internal class SteamStatsAndAchievements : TPSingleton<SteamStatsAndAchievements> 
{
	[System.Serializable]
	public class SteamStatsAndAchievementsDebug
	{
	}
	public SteamStatsAndAchievementsDebug CustomDebug = new SteamStatsAndAchievementsDebug();

	//-----------------------------------------------------------------------------
	// Purpose: Game state
	//-----------------------------------------------------------------------------
	private CGameID				m_GameID;				// Game ID that wwe fetch stats for

	// Did we get the stats from Steam?
	private bool m_bRequestedStats;
	/// <summary>
	/// Set only by an OK stats callback for this game's ID. Until then Update stops before storing,
	/// and the stat setters drop values.
	/// </summary>
	private bool m_bStatsValid;

	// Should we store stats this frame?
	private bool m_bStoreStats;

	//-----------------------------------------------------------------------------
	// Steam achievements data in the game
	//-----------------------------------------------------------------------------
	class Achievement_t
	{
		/// <summary>
		/// Sent to Steam as the achievement's API name. Every string passed to UnlockAchievement
		/// must match one of these IDs exactly, or nothing unlocks.
		/// </summary>
		public readonly string m_eAchievementID;
		public string m_strName;
		public string m_strDescription;
		public bool m_bAchieved;

		/// <summary>
		/// Creates an Achievement. You must also set the strings and achieved status.
		/// </summary>
		/// <param name="achievementID">The "API Name Progress Stat" used to uniquely identify the achievement.</param>
		public Achievement_t( string achievementID)
		{
			m_eAchievementID = achievementID;
			m_strName = null;
			m_strDescription = null;
			m_bAchieved = false;
		}
	};

	// List of Achievements
	Achievement_t[] m_Achievements = new Achievement_t[] 
	{ 
		new Achievement_t("NightWithoutFire"),
		new Achievement_t("DeathHunger"),
		new Achievement_t("DeathFatigue"),
		new Achievement_t("DeathSickness"),
		new Achievement_t("DeathInjury"),
		new Achievement_t("DeathDepression"),
		new Achievement_t("GameCompleted"),
		new Achievement_t("GameCompletedAlone"),
		new Achievement_t("GameCompletedEverybody"),
		new Achievement_t("SkillMaxed"),
		new Achievement_t("CharacterAllTraitsDiscovered"),
		new Achievement_t("RelationshipMax"),
		new Achievement_t("RelationshipMin"),
		new Achievement_t("ResearchComplete"),
		new Achievement_t("CraftFruitBasket"),
		new Achievement_t("CraftHuntingBow"),
		new Achievement_t("CraftMeatDryer"),
		new Achievement_t("CraftFire"),
		new Achievement_t("CraftFishingRod"),
		new Achievement_t("CraftGatheringTools"),
		new Achievement_t("CraftInfirmary"),
		new Achievement_t("CraftCookingPot"),
		new Achievement_t("CraftSleepingArea"),
		new Achievement_t("AlejandroWintersRomance"),
		new Achievement_t("AlejandroJuliaRomance"),
		new Achievement_t("JuliaKilledJacob"),
		new Achievement_t("JuliaKilledBob"),
		new Achievement_t("PeedOnCairn")
	};

	// Game stats
	private int _maxSurvivedDays;
	/// <summary>
	/// Each counter mirrors the Steam stat written in Update and read in OnUserStatsReceived. A new
	/// stat must be added in both places.
	/// </summary>
	private int _totalDeaths;
	private int _hungerDeaths;
	private int _fatigueDeaths;
	private int _sicknessDeaths;
	private int _injuryDeaths;
	private int _depressionDeaths;
	private int _mapExplored;

	// Steam Callbacks
	protected Callback<UserStatsReceived_t> m_UserStatsReceived;
	protected Callback<UserStatsStored_t> m_UserStatsStored;
	protected Callback<UserAchievementStored_t> m_UserAchievementStored;

	

	
	//list of achievable values
	private static Dictionary<string, int> gv;

	/// <summary>
	/// Returning early when Steam is not initialized also skips the flag subscriptions, so no
	/// achievement trigger fires without Steam.
	/// </summary>
	protected override void OnEnable()
	{
		base.OnEnable ();

		if (!SteamManager.Initialized)
			return;

		// Cache the GameID for use in the Callbacks
		m_GameID = new CGameID(SteamUtils.GetAppID());
		m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
		m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
		m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);

		// These need to be reset to get the stats upon an Assembly reload in the Editor.
		m_bRequestedStats = false;
		m_bStatsValid = false;

		// Each flag ID must exist in GameFlags or SetFlagCallback logs an error. OnDisable must
		// list the same ID and handler pairs so that -= removes them.
		SetFlagCallback("FireCamp", this.OnFlagChangedFireCamp);
		SetFlagCallback("FishingRod", this.OnFlagChangedFishing);
		SetFlagCallback("HuntingBow", this.OnFlagChangedBow);
		SetFlagCallback("GatheringTools", this.OnFlagChangedGathering);
		SetFlagCallback("FruitBasket", this.OnFlagChangedBasket);
		SetFlagCallback("SleepingArea", this.OnFlagChangedSleeping);
		SetFlagCallback("CookingPot", this.OnFlagChangedPot);
		SetFlagCallback("MeatDryer", this.OnFlagChangedDryer);
		SetFlagCallback("Infirmary", this.OnFlagChangedInfirmary);
		SetFlagCallback("ALEJANDRO-WINTERS_6", this.OnFlagChangedAlejandroWintersRomance);
		SetFlagCallback("ALEJANDRO-JULIA_5", this.OnFlagChangedAlejandroJuliaRomance);
		SetFlagCallback("JULIA_SPY_JACOB_3", this.OnFlagChangedJuliaKilledJacob);
		SetFlagCallback("JULIA_SPY_BOB_3", this.OnFlagChangedJuliaKilledBob);
		SetFlagCallback("PeedOnCairn", this.OnFlagChangedPeedOnCairn);
	}

	/// <summary>
	/// This also runs after OnEnable returned early. Removing a delegate that was never added
	/// leaves the event unchanged.
	/// </summary>
	protected override void OnDisable()
	{
		SetFlagCallback("FireCamp", this.OnFlagChangedFireCamp, true);
		SetFlagCallback("FishingRod", this.OnFlagChangedFishing, true);
		SetFlagCallback("HuntingBow", this.OnFlagChangedBow, true);
		SetFlagCallback("GatheringTools", this.OnFlagChangedGathering, true);
		SetFlagCallback("FruitBasket", this.OnFlagChangedBasket, true);
		SetFlagCallback("SleepingArea", this.OnFlagChangedSleeping, true);
		SetFlagCallback("CookingPot", this.OnFlagChangedPot, true);
		SetFlagCallback("MeatDryer", this.OnFlagChangedDryer, true);
		SetFlagCallback("Infirmary", this.OnFlagChangedInfirmary, true);
		SetFlagCallback("ALEJANDRO-WINTERS_6", this.OnFlagChangedAlejandroWintersRomance, true);
		SetFlagCallback("ALEJANDRO-JULIA_5", this.OnFlagChangedAlejandroJuliaRomance, true);
		SetFlagCallback("JULIA_SPY_JACOB_3", this.OnFlagChangedJuliaKilledJacob, true);
		SetFlagCallback("JULIA_SPY_BOB_3", this.OnFlagChangedJuliaKilledBob, true);
		SetFlagCallback("PeedOnCairn", this.OnFlagChangedPeedOnCairn, true);
	}

	/// <summary>
	/// Returns silently when GameFlags.Get(true) is null. An unknown flagId logs an error and
	/// subscribes nothing.
	/// </summary>
	public void SetFlagCallback(string flagId, GameFlag.FlagDelegateValue del, bool unsubscribe = false)
	{
		if(GameFlags.Get(true) == null)
			return;

		GameFlag flag = GameFlags.Get(false).GetFlag(flagId);
		if(flag != null)
		{
			if(unsubscribe)
				flag.ValueChanged -= del;
			else
				flag.ValueChanged += del;
		}
		else
			TPDebug.LogError("InitFlagCallback() failed because there is no flag with id " + flagId, this);
	}

	// Update is called once per frame
	protected override void Update () 
	{
		base.Update();

		if (!SteamManager.Initialized)
			return;
		
		// The flag takes the request's result, so a false return is retried on the next frame.
		if (!m_bRequestedStats)
		{
			// Is Steam Initialized?
			if (!SteamManager.Initialized)
			{
				// Bail
				m_bRequestedStats = true;
				return;
			}

			// Get it
			bool bSuccess = SteamUserStats.RequestCurrentStats();
			
			// Once is enough!
			m_bRequestedStats = bSuccess;	
		}

		// Stores raised before stats arrive stay pending and are sent once stats are valid.
		if (!m_bStatsValid)
			return;

		// Evaluate achievement triggers here

		foreach (Achievement_t ach in m_Achievements)
		{
			if (ach.m_bAchieved)
				continue;
		}

		// Store stats in the Steam database if necessary
		if (m_bStoreStats)
		{
			// Just store ALL the player stats
			SteamUserStats.SetStat("MaxNbDaysSurvived", _maxSurvivedDays);
			// Every stat is written each time, because the setters and death counts only raise
			// m_bStoreStats.
			SteamUserStats.SetStat("TotalDeaths", _totalDeaths);
			SteamUserStats.SetStat("HungerDeaths", _hungerDeaths);
			SteamUserStats.SetStat("FatigueDeaths", _fatigueDeaths);
			SteamUserStats.SetStat("SicknessDeaths", _sicknessDeaths);
			SteamUserStats.SetStat("InjuryDeaths", _injuryDeaths);
			SteamUserStats.SetStat("DepressionDeaths", _depressionDeaths);
			SteamUserStats.SetStat("MapExplored", _mapExplored);

			// Call StoreStats, but don't set m_bStoreStats to false yet.  We want to keep trying every frame until we get a success.
			bool bSuccess = SteamUserStats.StoreStats();
			m_bStoreStats = !bSuccess;
		}
	}

	//-----------------------------------------------------------------------------
	// Purpose: Update the data to Steam
	//-----------------------------------------------------------------------------
	void UnlockAchievement( Achievement_t achievement )
	{
		// Repeated triggers are ignored once the local flag is set, so SetAchievement is called at
		// most once per achievement.
		if (achievement.m_bAchieved)
			return;
		achievement.m_bAchieved = true;

		// mark it down
		SteamUserStats.SetAchievement(achievement.m_eAchievementID);

		// Store stats end of frame
		m_bStoreStats = true;
	}

	// Allow the strings to be used for lookups directly
	void UnlockAchievement(string achievementId)
	{
		// An unknown ID is logged by GetAchievementByID and unlocks nothing.
		var ach = GetAchievementByID(achievementId);
		if (ach != null)
			UnlockAchievement(ach);
	}

	// Look up an achievement instance
	Achievement_t GetAchievementByID(string id)
	{
		// Case-sensitive linear scan; the first matching entry wins.
		foreach(var ach in m_Achievements)
			if (ach.m_eAchievementID == id)
				return ach;
		TPDebug.LogError("GetAchievementByID() => Achievement not found: " + id, this);
		return null;
	}

	//-----------------------------------------------------------------------------
	// Purpose: We have stats data from Steam. It is authoritative, so update
	//			our data with those results now.
	//-----------------------------------------------------------------------------
	void OnUserStatsReceived(UserStatsReceived_t pCallback)
	{
		if (!SteamManager.Initialized)
			return;

		// we may get callbacks for other games' stats arriving, ignore them
		if ((ulong)m_GameID == pCallback.m_nGameID)
		{
			if (EResult.k_EResultOK == pCallback.m_eResult)
			{
				 Debug.Log("Received stats and achievements from Steam\n");
				
				m_bStatsValid = true;

				// load achievements
				foreach (Achievement_t ach in m_Achievements)
				{
					// An achievement unlocked before the stats arrived is set again
					bool achievedBeforeStats = ach.m_bAchieved;
					// The out parameter overwrites the local flag with Steam's value.
					bool ret = SteamUserStats.GetAchievement(ach.m_eAchievementID.ToString(), out ach.m_bAchieved);
					// The read must come first: UnlockAchievement returns early when Steam already
					// reports the achievement, so it only resends local unlocks Steam lacks.
					if (achievedBeforeStats) UnlockAchievement(ach);
					if (ret)
					{
						// Name and description stay null when the achievement lookup fails.
						ach.m_strName = SteamUserStats.GetAchievementDisplayAttribute(ach.m_eAchievementID.ToString(), "name");
						ach.m_strDescription = SteamUserStats.GetAchievementDisplayAttribute(ach.m_eAchievementID.ToString(), "desc");
					}
					else
					{
						Debug.LogWarning("SteamUserStats.GetAchievement failed for Achievement " + ach.m_eAchievementID + "\nIs it registered in the Steam Partner site?");
					}
				}

				// load stats
				SteamUserStats.GetStat("MaxNbDaysSurvived", out _maxSurvivedDays);
				// Steam's values replace the local counters.
				SteamUserStats.GetStat("TotalDeaths", out _totalDeaths);
				SteamUserStats.GetStat("HungerDeaths", out _hungerDeaths);
				SteamUserStats.GetStat("FatigueDeaths", out _fatigueDeaths);
				SteamUserStats.GetStat("SicknessDeaths", out _sicknessDeaths);
				SteamUserStats.GetStat("InjuryDeaths", out _injuryDeaths);
				SteamUserStats.GetStat("DepressionDeaths", out _depressionDeaths);
				SteamUserStats.GetStat("MapExplored", out _mapExplored);
			}
			else
			{
				Debug.Log("RequestStats - failed, " + pCallback.m_eResult);
			}
		}
	}


	//-----------------------------------------------------------------------------
	// Purpose: Our stats data was stored!
	//-----------------------------------------------------------------------------
	private void OnUserStatsStored(UserStatsStored_t pCallback)
	{
		// we may get callbacks for other games' stats arriving, ignore them
		if ((ulong)m_GameID == pCallback.m_nGameID)
		{
			if (EResult.k_EResultOK == pCallback.m_eResult)
			{
				Debug.Log("StoreStats - success");
			}
			else if (EResult.k_EResultInvalidParam == pCallback.m_eResult)
			{
				// One or more stats we set broke a constraint. They've been reverted,
				// and we should re-iterate the values now to keep in sync.
				Debug.Log("StoreStats - some failed to validate");
				// Fake up a callback here so that we re-load the values.
				UserStatsReceived_t callback = new UserStatsReceived_t();
				// An OK result and this game's ID let the call pass both checks in
				// OnUserStatsReceived, so the reverted values are read back.
				callback.m_eResult = EResult.k_EResultOK;
				callback.m_nGameID = (ulong)m_GameID;
				OnUserStatsReceived(callback);
			}
			else
			{
				Debug.Log("StoreStats - failed, " + pCallback.m_eResult);
			}
		}
	}


	//-----------------------------------------------------------------------------
	// Purpose: An achievement was stored
	//-----------------------------------------------------------------------------
	private void OnAchievementStored(UserAchievementStored_t pCallback)
	{
		// we may get callbacks for other games' stats arriving, ignore them
		if ((ulong)m_GameID == pCallback.m_nGameID)
		{
			// A zero max progress marks a full unlock rather than a progress notification.
			if (0 == pCallback.m_nMaxProgress)
			{
				Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' unlocked!");
			}
			else
			{
				Debug.Log("Achievement '" + pCallback.m_rgchAchievementName +
				          "' progress callback, (" + pCallback.m_nCurProgress + "," + pCallback.m_nMaxProgress + ")");
			}
		}
	}
	
	
	
	//-----------------------------------------------------------------------------
	// Purpose: Stats Callbacks from the Game
	//-----------------------------------------------------------------------------

	//-----------------------------------------------------------------------------
	// Purpose: Fired when a new number of survived days is reached
	//-----------------------------------------------------------------------------
	public int MaxSurvivedDays
	{ 
		// Write-only, ignored until stats are valid, and it only ever raises the value. Example:
		// stored 12, set 10 changes nothing; set 15 stores 15 and schedules a save.
		set
		{
			if (!m_bStatsValid) return;
			if(value > this._maxSurvivedDays)
			{
				this._maxSurvivedDays = value;
				m_bStoreStats = true;
			}
		}
	}

	//-----------------------------------------------------------------------------
	// Purpose: Fired when map is explored
	//-----------------------------------------------------------------------------
	public int MapExplored
	{ 
		set
		{
			if (!m_bStatsValid) return;
			// Same rule as MaxSurvivedDays: only a higher value is kept.
			if(value > this._mapExplored)
			{
				this._mapExplored = value;
				m_bStoreStats = true;
			}
		}
	}

	//-----------------------------------------------------------------------------
	// Purpose: Callbacks from the game
	//-----------------------------------------------------------------------------

	public void OnCharacterDied(string stateID)
	{
		// An unlisted stateID unlocks and counts nothing, but the total is still recomputed and a
		// save scheduled.
		switch(stateID)
		{
		case "Hunger":
			this.UnlockAchievement("DeathHunger");
			this._hungerDeaths ++;
			break;
		case "Fatigue":
			this.UnlockAchievement("DeathFatigue");
			this._fatigueDeaths ++;
			break;
		case "Sickness":
			this.UnlockAchievement("DeathSickness");
			this._sicknessDeaths ++;
			break;
		case "Injury":
			this.UnlockAchievement("DeathInjury");
			this._injuryDeaths ++;
			break;
		case "Depression":
			this.UnlockAchievement("DeathDepression");
			this._depressionDeaths ++;
			break;
		}
		
		// The total is derived from the five causes, not counted on its own. Example: 2 hunger + 1
		// injury = 3.
		this._totalDeaths = this._hungerDeaths + this._fatigueDeaths + this._sicknessDeaths + this._injuryDeaths + this._depressionDeaths;
		m_bStoreStats = true;
	}

	public void OnNightWithoutFire()
	{
		this.UnlockAchievement("NightWithoutFire");
	}

	public void OnGameCompleted(int nbSurvivors)
	{
		this.UnlockAchievement("GameCompleted");

		// Checked first, so a one-character party that survives unlocks only GameCompletedAlone.
		if(nbSurvivors == 1){
			this.UnlockAchievement("GameCompletedAlone");
		}else if(nbSurvivors == Logic.Get().Characters.Length){
			this.UnlockAchievement("GameCompletedEverybody");
		}
	}

	public void OnCharacterSkillMaxed()
	{
		this.UnlockAchievement("SkillMaxed");
	}

	public void OnCharacterAllTraitsDiscovered()
	{
		this.UnlockAchievement("CharacterAllTraitsDiscovered");
	}

	public void OnCharactersRelationshipReachedValue(float val)
	{
		// Exact float comparison with the bounds; values in between unlock nothing.
		if(val == DataCharacterOpinion.__MAX_OPINION_VALUE)
			this.UnlockAchievement("RelationshipMax");
		else if(val == DataCharacterOpinion.__MIN_OPINION_VALUE)
			this.UnlockAchievement("RelationshipMin");
	}

	public void OnCraftingResearchComplete()
	{
		this.UnlockAchievement("ResearchComplete");
	}

	/// <summary>
	/// Each flag handler reacts only to true. A flag returning to false does not revoke the
	/// achievement.
	/// </summary>
	public void OnFlagChangedFireCamp(bool val)
	{
		if(val)
		this.UnlockAchievement("CraftFire");
	}

	public void OnFlagChangedFishing(bool val)
	{
		if(val)
			this.UnlockAchievement("CraftFishingRod");
	}

	public void OnFlagChangedBow(bool val)
	{
		if(val)
			this.UnlockAchievement("CraftHuntingBow");
	}

	public void OnFlagChangedGathering(bool val)
	{
		if(val)
			this.UnlockAchievement("CraftGatheringTools");
	}

	public void OnFlagChangedBasket(bool val)
	{
		if(val)
			this.UnlockAchievement("CraftFruitBasket");
	}

	public void OnFlagChangedSleeping(bool val)
	{
		if(val)
			this.UnlockAchievement("CraftSleepingArea");
	}

	public void OnFlagChangedPot(bool val)
	{
		if(val)
			this.UnlockAchievement("CraftCookingPot");
	}

	public void OnFlagChangedDryer(bool val)
	{
		if(val)
			this.UnlockAchievement("CraftMeatDryer");
	}

	public void OnFlagChangedInfirmary(bool val)
	{
		if(val)
			this.UnlockAchievement("CraftInfirmary");
	}

	public void OnFlagChangedAlejandroWintersRomance(bool val)
	{
		if(val)
			this.UnlockAchievement("AlejandroWintersRomance");
	}

	public void OnFlagChangedAlejandroJuliaRomance(bool val)
	{
		if(val)
			this.UnlockAchievement("AlejandroJuliaRomance");
	}

	public void OnFlagChangedJuliaKilledJacob(bool val)
	{
		if(val)
			this.UnlockAchievement("JuliaKilledJacob");
	}

	public void OnFlagChangedJuliaKilledBob(bool val)
	{
		if(val)
			this.UnlockAchievement("JuliaKilledBob");
	}

	public void OnFlagChangedPeedOnCairn(bool val)
	{
		if(val)
			this.UnlockAchievement("PeedOnCairn");
	}

	//-----------------------------------------------------------------------------
	// Purpose: Debug refresh
	//-----------------------------------------------------------------------------
	protected override void DebugInputs()
	{
		base.DebugInputs();

		// Delete resets all Steam stats and, with true, achievements, then requests fresh values
		// so OnUserStatsReceived reloads them.
		if (Input.GetKeyDown(KeyCode.Delete))
		{
			SteamUserStats.ResetAllStats(true);
			SteamUserStats.RequestCurrentStats();
		}
	}
}
