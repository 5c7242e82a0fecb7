// Stand-in for Steamworks.NET's SteamManager script (global namespace, as Steamworks.NET ships it): the one
// persistent object that initializes the (in-memory) Steam client and runs its callbacks every frame.
// As in Steamworks.NET, the first use of SteamManager.Initialized creates it if no scene holds one.
using UnityEngine;
using Steamworks;

public class SteamManager : MonoBehaviour
{
	private static SteamManager s_instance;
	private static SteamManager Instance
	{
		get
		{
			if (s_instance == null)
				return new GameObject("SteamManager").AddComponent<SteamManager>();
			return s_instance;
		}
	}

	private bool m_bInitialized;
	public static bool Initialized { get { return Instance.m_bInitialized; } }

	private void Awake()
	{
		// Only one instance of SteamManager at a time
		if (s_instance != null)
		{
			Destroy(gameObject);
			return;
		}
		s_instance = this;
		// We want our SteamManager instance to persist across scenes
		DontDestroyOnLoad(gameObject);
		m_bInitialized = SteamAPI.Init();
	}

	private void OnDestroy()
	{
		if (s_instance != this)
			return;
		s_instance = null;
	}

	private void Update()
	{
		if (!m_bInitialized)
			return;
		// Run Steam client callbacks
		SteamAPI.RunCallbacks();
	}
}
