/*
 * Singleton holding the list of game flags set in the inspector. Init sets each named flag to its
 * start value, which fires its listeners, then sets _IsInited so that listeners subscribing later
 * know to read the current value themselves. GetFlag looks up flags by name.
 */
using UnityEngine;

public class GameFlags : TPSingleton<GameFlags>
{
	//-- Public attribs
	public GameFlag[] Flags;

	//-- Properties
	public bool _IsInited { get; protected set; }

	//-- Debug
	[System.Serializable]
	public class GameFlagsDebug {
		public string FlagName;
	}
	public GameFlagsDebug CustomDebug;



	//--------------------------------------------------
	// Unity Callbacks
	//--------------------------------------------------
	
	protected override void Awake()
	{
		base.Awake();

		_IsInited = false;
	}
	
	protected override void Start()
	{
		base.Start();
	}
	
	public override void Init()
	{
		base.Init();
		
		for (int i = 0; i < Flags.Length; i++)
		{
			// Entries that are null or have no name are left uninitialised.
			if (Flags[i] == null || string.IsNullOrEmpty(Flags[i].Name))
			{
				continue;
			}
			
			if (_extendedDebug.Logs)
			{
				TPDebug.Log(string.Format("-> {0} to {1}", Flags[i].Name, Flags[i].ValueOnStart), null);
			}
			
			Flags[i].Init();
		}

		if (_extendedDebug.Logs)
		{
			Debug.Log("Flags init done\n------------------");
		}
		
		_IsInited = true;
	}
	
	public GameFlag GetFlag(string name)
	{
		// Returns the first flag whose Name matches, or null when none does, which FlaggedEntity
		// treats as a setup error.
		return System.Array.Find<GameFlag>(Flags, (GameFlag flag) => { return flag.Name == name; });
	}
	
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
}
