/*
 * Models the camp fire as an entity whose intensity, kept between 0 and 100, sets the flame
 * sprite's scale and switches the "FireCamp" game flag off when it reaches 0. Overnight decreases
 * and direct additions both go through the Intensity setter, so clamping, scaling and the flag
 * update happen in one place, and each change adds a line to the effects log. When the entity's
 * flag turns back on, intensity is reset from Logic's load value and the lit and unlit visuals are
 * swapped.
 */
using System;
using UnityEngine;

public class FireCampEntity : CampEntity
{
	#region Public properties

	public const float __MAX_INTENSITY = 100f;

	// When fire is at min intensity
	public const float __MIN_SCALE = 0.2f;
	// When fire is at max intensity
	public const float __MAX_SCALE = 1f;

	[SerializeField]
	protected GameObject FireVisualsGO;
	[SerializeField]
	protected GameObject FireOffVisualsGO;

	public SpriteRenderer FlameSprite;

	protected float _intensity;
	public float Intensity
	{
		get { return _intensity; }
		set
		{
			_intensity = Mathf.Clamp(value, 0f, __MAX_INTENSITY);

			// Maps intensity linearly onto the scale range: 0 gives 0.2, 100 gives 1, and 50 gives
			// 50 / 100 * 0.8 + 0.2 = 0.6.
			float scaleToApply = _intensity / __MAX_INTENSITY * (__MAX_SCALE - __MIN_SCALE) + __MIN_SCALE;
			FlameSprite.transform.localScale = new Vector3(scaleToApply, scaleToApply, scaleToApply);

			if (_intensity == 0)
			{
				TPSingleton<GameFlags>.Get().GetFlag("FireCamp").value = false;
			}
		}
	}

	#endregion

	#region Debug variables

	public FireEntityDebug CustomDebug;

	[Serializable]
	public class FireEntityDebug
	{
		public float Intensity;
	}

	#endregion

	#region Unity events

	#region Awake

	protected override void Awake()
	{
		base.Awake();
	}

	#endregion

	#region Start

	protected override void Start()
	{
		base.Start();
	}

	#endregion

	#region Update

	protected override void Update()
	{
		base.Update();
	}

	#endregion

	#region FixedUpdate

	protected override void FixedUpdate()
	{
		base.FixedUpdate();
	}

	#endregion

	#region LateUpdate

	protected override void LateUpdate()
	{
		base.LateUpdate();
	}

	#endregion

	#region OnEnable

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	#endregion

	#region OnDisable

	protected override void OnDisable()
	{
		base.OnDisable();
	}

	#endregion

	#endregion

	public void DecreaseFireIntensity(int nbTimes)
	{
		float intensityBefore = Intensity;

		// Each pass draws a new rounded random amount and goes through the setter, so the value
		// clamps at 0 on every step; a count of 0 or less leaves intensity unchanged but still
		// writes a log entry.
		for (; nbTimes > 0; --nbTimes)
		{
			float toDecrease = Mathf.Round(UnityEngine.Random.Range(DataLookup.__FIRE_INTENSITY_OVERNIGHT_DECREASE_RANGE.x, DataLookup.__FIRE_INTENSITY_OVERNIGHT_DECREASE_RANGE.y));
			Intensity -= toDecrease;
		}

		if (_extendedDebug.Logs)
		{
			TPDebug.Log(string.Format("Fire intensity decreased: {0} -> {1}", intensityBefore, Intensity), this);
		}

		// Logs
		float intensityDelta = Intensity - intensityBefore;
		TPSingleton<EffectsLog>.Get().AddEntry(
			Localization.Format("LOG_FireIntensity", (intensityDelta < 0 ? string.Empty : "+"), intensityDelta, Intensity, (Intensity < DataLookup.__FIRE_INTENSITY_CRITICAL_THRESHOLD ? "[FF0000]" : "[9E393A]"), "[9E393A]"));

		if (Intensity == 0)
		{
			TPSingleton<EffectsLog>.Get().AddEntry(string.Format("[b]{0}{2}{1}[/b]", "[FF0000]", "[9E393A]", Localization.Get("LOG_FireDied")));
		}
	}

	public void AddIntensity(float offset)
	{
		Intensity += offset;
		TPSingleton<EffectsLog>.Get().AddEntry(Localization.Get("LOG_FireIntensityIncreased"));
	}

	#region Misc events

	public override void OnEntityFlagValueChanged(bool flagVal)
	{
		base.OnEntityFlagValueChanged(flagVal);

		if (flagVal)
		{
			Intensity = TPSingleton<Logic>.Get().FireCampIntensityOnLoad;
			if (TPSingleton<DayManager>.Get()._AdvancingTime)
			{
				DoToAllSubComponents<SpriteRenderer>(PrepareForFadeIn);
			}
		}

		FireVisualsGO.SetActive(flagVal);
		FireOffVisualsGO.SetActive(!flagVal);
	}

	#endregion

	#region Debug

	#region Debug inputs

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	#endregion

	#endregion

	#region CampEntity overrides

	public override bool _NeedsToExecuteAction
	{
		// The fire needs at least two assigned characters, on top of the base conditions, before
		// its action runs.
		get { return base._NeedsToExecuteAction && _AssignedCharacters.Count > 1; }
	}

	public override void OnCharacterAssigned(CharacterEntity character)
	{
		base.OnCharacterAssigned(character);

		// Tuto

		if (TPSingleton<QuestManager>.Get()._CurrentQuestId == "TUTO_FIRECAMP" &&
			character != null && _AssignedCharacters.Count >= 2)
		{
			TPSingleton<QuestManager>.Get().ValidateCurrentQuestFlag();
		}
	}

	#endregion
}
