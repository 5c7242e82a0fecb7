/*
 * Switches room content on or off by time of day. UpdateDayTimeAffectedContent reads
 * DayManager._TimeOfDay as an index into a per-period flag array. It toggles particle emission
 * when a ParticleSystem is present, and otherwise activates or deactivates the whole GameObject.
 */
using UnityEngine;

public class DayTimeAffectedContent : TPBehavior
{
	#region <Variables>
	protected ParticleSystem _ps;

	/// <summary>
	/// Holds one flag per day period, sized DAYTIME_DIVISION; _TimeOfDay must stay below that
	/// length or the lookup throws.
	/// </summary>
	[SerializeField] protected bool[] _isActiveForDaytime = new bool[DayManager.DAYTIME_DIVISION];

	public DayTimeAffectedContentDebug CustomDebug;
	[System.Serializable]
	public class DayTimeAffectedContentDebug
	{

	}
	#endregion

	#region <Events>
	protected override void Awake()
	{
		base.Awake();

		// Get optional optionals
		_ps = GetComponent<ParticleSystem>();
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

	#region <Methods>
	public void UpdateDayTimeAffectedContent()
	{
		// _ps is cached in Awake, so this method should run only after Awake.
		bool isActiveNow = _isActiveForDaytime[TPSingleton<DayManager>.Get()._TimeOfDay];
		if(_ps != null)
		{
			_ps.enableEmission = isActiveNow;
		}
		else
		{
			// Fallback
			gameObject.SetActive(isActiveNow);
		}
	}

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion
}
