// Stand-in for Steamworks.NET (the C# wrapper of the Steam client API), with only the members the game
// calls (SteamStatsAndAchievements.cs, SaveManager.cs). No Steam client here: a plain in-memory client
// with one local user, the game's app id, and stats and achievements that Get/Set/Store really keep
// (for the process' lifetime). Results are queued and delivered to the Callback<T> handlers by
// SteamAPI.RunCallbacks(), which the SteamManager script calls every frame, as with the real client.
using System;
using System.Collections.Generic;

namespace Steamworks
{
	public enum EResult
	{
		k_EResultOK = 1,
		k_EResultFail = 2,
		k_EResultInvalidParam = 8,
	}

	public struct AppId_t
	{
		public uint m_AppId;
		public AppId_t(uint value) { m_AppId = value; }
		public override string ToString() { return m_AppId.ToString(); }
	}

	public struct CGameID
	{
		public ulong m_GameID;
		public CGameID(AppId_t nAppID) { m_GameID = nAppID.m_AppId; }
		public static explicit operator ulong(CGameID id) { return id.m_GameID; }
		public override string ToString() { return m_GameID.ToString(); }
	}

	public struct CSteamID
	{
		public ulong m_SteamID;
		public CSteamID(ulong id) { m_SteamID = id; }
		public override string ToString() { return m_SteamID.ToString(); }
	}

	public struct UserStatsReceived_t
	{
		public ulong m_nGameID;
		public EResult m_eResult;
		public CSteamID m_steamIDUser;
	}

	public struct UserStatsStored_t
	{
		public ulong m_nGameID;
		public EResult m_eResult;
	}

	public struct UserAchievementStored_t
	{
		public ulong m_nGameID;
		public bool m_bGroupAchievement;
		public string m_rgchAchievementName;
		public uint m_nCurProgress;
		public uint m_nMaxProgress;
	}

	/// <summary>A registered handler of one callback type; results of that type are dispatched to it by SteamAPI.RunCallbacks.</summary>
	public sealed class Callback<T>
	{
		public delegate void DispatchDelegate(T param);

		static readonly List<Callback<T>> __registered = new List<Callback<T>>();
		readonly DispatchDelegate _func;

		Callback(DispatchDelegate func) { _func = func; }

		public static Callback<T> Create(DispatchDelegate func)
		{
			Callback<T> callback = new Callback<T>(func);
			__registered.Add(callback);
			return callback;
		}

		public void Unregister() { __registered.Remove(this); }

		internal static void Dispatch(T param)
		{
			foreach (Callback<T> callback in __registered.ToArray())
			{
				// a handler of a destroyed Unity object is no longer called
				if (callback._func.Target is UnityEngine.Object owner && owner == null)
					continue;
				callback._func(param);
			}
		}
	}

	public static class SteamAPI
	{
		static readonly Queue<Action> __pending = new Queue<Action>();

		public static bool Init() { return true; }

		internal static void Post<T>(T result) { __pending.Enqueue(() => Callback<T>.Dispatch(result)); }

		/// <summary>Delivers the results queued since the last call to their registered handlers.</summary>
		public static void RunCallbacks()
		{
			int count = __pending.Count;
			for (int i = 0; i < count; i++)
				__pending.Dequeue()();
		}
	}

	public static class SteamUtils
	{
		// the game's Steam app id (its store page is app/384310)
		public static AppId_t GetAppID() { return new AppId_t(384310); }
	}

	public static class SteamUser
	{
		public static CSteamID GetSteamID() { return new CSteamID(76561197960265729UL); }
	}

	public static class SteamUserStats
	{
		static readonly Dictionary<string, int> __intStats = new Dictionary<string, int>();
		static readonly Dictionary<string, float> __floatStats = new Dictionary<string, float>();
		static readonly HashSet<string> __achieved = new HashSet<string>();
		// achievements set since the last StoreStats
		static readonly List<string> __unstoredAchievements = new List<string>();

		static ulong _GameID { get { return (ulong)new CGameID(SteamUtils.GetAppID()); } }

		public static bool RequestCurrentStats()
		{
			UserStatsReceived_t result = new UserStatsReceived_t();
			result.m_nGameID = _GameID;
			result.m_eResult = EResult.k_EResultOK;
			result.m_steamIDUser = SteamUser.GetSteamID();
			SteamAPI.Post(result);
			return true;
		}

		public static bool GetStat(string pchName, out int pData)
		{
			__intStats.TryGetValue(pchName, out pData);
			return true;
		}

		public static bool GetStat(string pchName, out float pData)
		{
			__floatStats.TryGetValue(pchName, out pData);
			return true;
		}

		public static bool SetStat(string pchName, int nData)
		{
			__intStats[pchName] = nData;
			return true;
		}

		public static bool SetStat(string pchName, float fData)
		{
			__floatStats[pchName] = fData;
			return true;
		}

		public static bool GetAchievement(string pchName, out bool pbAchieved)
		{
			pbAchieved = __achieved.Contains(pchName);
			return true;
		}

		public static bool SetAchievement(string pchName)
		{
			if (__achieved.Add(pchName))
				__unstoredAchievements.Add(pchName);
			return true;
		}

		/// <summary>"name" and "desc" give the achievement id (no Steam partner site here), "hidden" gives "0".</summary>
		public static string GetAchievementDisplayAttribute(string pchName, string pchKey)
		{
			switch (pchKey)
			{
				case "name":
				case "desc":
					return pchName;
				case "hidden":
					return "0";
			}
			return string.Empty;
		}

		public static bool StoreStats()
		{
			UserStatsStored_t stored = new UserStatsStored_t();
			stored.m_nGameID = _GameID;
			stored.m_eResult = EResult.k_EResultOK;
			SteamAPI.Post(stored);

			foreach (string achievement in __unstoredAchievements)
			{
				UserAchievementStored_t achievementStored = new UserAchievementStored_t();
				achievementStored.m_nGameID = _GameID;
				achievementStored.m_rgchAchievementName = achievement;
				SteamAPI.Post(achievementStored);
			}
			__unstoredAchievements.Clear();
			return true;
		}

		public static bool ResetAllStats(bool bAchievementsToo)
		{
			__intStats.Clear();
			__floatStats.Clear();
			if (bAchievementsToo)
			{
				__achieved.Clear();
				__unstoredAchievements.Clear();
			}
			return true;
		}
	}
}
