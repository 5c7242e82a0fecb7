/*
 * Relays each OnLocalize message this object receives to every non-null GameObject in Targets; its
 * lifecycle overrides only call their base versions.
 */
using UnityEngine;

public class OnLocalizeForwarder : TPBehavior
{
	[System.Serializable]
	public class OnLocalizeForwarderDebug
	{
	}
	
	
	public GameObject[] Targets;
	
	public OnLocalizeForwarderDebug CustomDebug;
	

	#region INIT - UPDATE - ...
	
	
	protected override void Awake()
	{
		base.Awake();
	}
	
	protected override void Start()
	{
		base.Start();
	}
	
	protected override void Update()
	{
		base.Update();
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
	
	#endregion
	
	
	void OnLocalize()
	{
		if(Targets == null)
		{
			return;
		}

		for(int i = 0 ; i < Targets.Length ; i++)
		{
			if(Targets[i] != null)
			{
				// DontRequireReceiver lets a target with no OnLocalize method be passed over
				// without an error; a null Targets array and null entries are skipped too.
				Targets[i].SendMessage("OnLocalize", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
}
