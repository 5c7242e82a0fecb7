/*
 * Test component that writes a console message, with itself as context, each time it is enabled or
 * disabled; its other overrides only call TPBehavior.
 */
using UnityEngine;

public class TestEnable : TPBehavior
{
	[System.Serializable]
	public class TestEnableDebug
	{
	}
	public TestEnableDebug CustomDebug;
	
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
	
	// Code
	protected override void OnEnable()
	{
		// The base call subscribes TPBehavior's debug graph handlers; without it, graph toggles
		// would no longer reach this object.
		base.OnEnable();
		Debug.Log("Enabled",this);
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
		Debug.Log("Disabled",this);
	}

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
}
