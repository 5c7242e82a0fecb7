/*
 * Test component whose public OnClick logs "Clicked" with itself as context, so a TPSubCollider
 * forwarding a click can be checked; the other overrides only defer to TPBehavior.
 */
using UnityEngine;

public class TestClick : TPBehavior
{
	[System.Serializable]
	public class TestClickDebug
	{
	}
	public TestClickDebug CustomDebug;
	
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
	public void OnClick()
	{
		TPDebug.Log("Clicked",this);
	}

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
}
