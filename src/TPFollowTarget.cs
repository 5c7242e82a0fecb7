/*
 * Copies a target's position onto this object every frame, but only on the axes ticked in
 * FollowOnAxes, so the other axes keep their own values.
 */
using UnityEngine;

public class TPFollowTarget : TPBehavior
{
	[System.Serializable]
	public class AllowedAxes
	{
		public bool X;
		public bool Y;
		public bool Z;
	}

	public Transform Target;

	public AllowedAxes FollowOnAxes;

	protected override void Awake()
	{
		// Set the components we'll need to cache
		TPFlagsHelper.SetToZero(ref this._cacheMask);
		TPFlagsHelper.Set(ref this._cacheMask, CachedComponents.CTransform);

		base.Awake();
	}

	// Use this for initialization
	protected override void Start()
	{
		base.Start();

		// With no target at start, the component turns itself off.
		if(this.Target == null)
		{
			if(this._extendedDebug.Logs)
				TPDebug.LogError("No target to follow => disabling self.");

			this.enabled = false;
		}
	}

	// Update is called once per frame
	protected override void Update()
	{
		base.Update();

		if(this.Target != null)
		{
			// Example: with only Y ticked, an object at (1,2,3) following a target at (5,6,7)
			// moves to (1,6,3).
			this._transform.position = new Vector3(
				FollowOnAxes.X ? this.Target.position.x : this._transform.position.x,
				FollowOnAxes.Y ? this.Target.position.y : this._transform.position.y,
				FollowOnAxes.Z ? this.Target.position.z : this._transform.position.z);
		}
	}
}
