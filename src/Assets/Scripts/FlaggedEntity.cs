/*
 * Shows or hides its game object to follow a named game flag. Awake subscribes to the flag's
 * change event and, if flags are already initialised, applies the current value at once; otherwise
 * the change fired by flag initialisation applies it.
 */
using UnityEngine;

public class FlaggedEntity : TPBehavior
{
	//-- Public attribs
	public string FlagName;
	public bool KeepEntityWhenFlaggedOut;
	
	//-- Protected attribs
	protected Entity _myEntity;
	
	//-- Debug
	[System.Serializable]
	public class FlaggedEntityDebug { }
	public FlaggedEntityDebug CustomDebug;
	
	
	protected override void Awake()
	{
		GameFlag flag = GameFlags.Get().GetFlag(FlagName);
		
		if (flag == null)
		{
			TPDebug.LogError(string.Format("Couldn't find the flag \"{0}\" in GameFlags! Disabling self...", FlagName), this);
			enabled = false;
			return;
		}
		
		flag.ValueChanged += OnFlagValueChanged;
		
		_myEntity = GetComponent<Entity>();

		if (GameFlags.Get()._IsInited)
		{
			OnFlagValueChanged(flag.value);
		}
	}
	
	private void OnFlagValueChanged(bool val)
	{
		// Turning the flag on always activates the object, but turning it off deactivates it only
		// when KeepEntityWhenFlaggedOut is false.
		if (val || !KeepEntityWhenFlaggedOut)
		{
			gameObject.SetActive(val);
		}

		if (_extendedDebug.Logs)
		{
			TPDebug.Log(string.Format("OnFlagValueChanged => {0}", val), this);
		}

		if (_myEntity != null)
		{
			_myEntity.OnEntityFlagValueChanged(val);
		}
	}
}
