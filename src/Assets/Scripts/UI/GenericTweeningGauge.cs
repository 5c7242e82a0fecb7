using System;
using System.Collections;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// This class Manages a custom gauge display, which can be tweened (from 0 to X%) along with a text
/// </summary>
public class GenericTweeningGauge : TPBehavior
{
	#region Debug Params
	[Serializable]
	public class GenericGaugeDebug
	{
	}
	public GenericGaugeDebug CustomDebug;
	#endregion

	#region Simple Editor-Set Variables
	public bool DestroyOnTweenEnd = true;
	public bool NameToUpperCase = true;
	[SerializeField] protected UIProgressBar Gauge;
	[SerializeField] protected UILabel NameLbl;
	[SerializeField] protected UILabel ValueLbl;
	#endregion

	#region Main Vars
	// Current displayed value
	protected int _value;
	protected int _valueMin;
	protected int _valueMax;
	protected bool _tweenFinished;
	protected Holoville.HOTween.Tweener _tweener;
	#endregion

	#region Monobehavior Methods
	// Use this for initialization
	protected override void Awake()
	{
		base.Awake();
		// Starts true so that setting Value outside a tween, as Init does, plays no tick sound.
		_tweenFinished = true;
	}

	protected override void Start()
	{
		base.Start();
	}

	// Update is called once per frame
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

	#region Main Methods
	// Generic % widget
	public virtual void Init(string name, int value, int valueMax, int valueMin = 0)
	{
		if (Gauge == null || NameLbl == null || ValueLbl == null)
			return;

		_valueMin = valueMin;
		_valueMax = valueMax;

		NameLbl.text = NameToUpperCase ? name.ToUpper() : name;
		Value = value;
	}

	// Generic % widget
	public int Value
	{
		get
		{
			return (_value);
		}
		set
		{
			// The tick plays only while a tween drives the value and only when the integer
			// actually changes. Repeated writes of the same int during a tween stay silent.
			if (!_tweenFinished && value != _value)
				TPSingleton<SoundManager>.Get().PlayGaugeTickSound();
			_value = value;

			// The text is floored. For example, 2 in the range 0..3 is 66.67 and shows as 66%.
			ValueLbl.text = string.Format("{0}%", Mathf.FloorToInt(ValueAsPercentage));
			
			SetGaugeValue();
		}
	}

	// 0 -> 1 value
	public float ValueAsPercentage01
	{
		get
		{
			// Clamped to 0..1, so values outside min..max show an empty or full gauge. For
			// example, 25 in 0..200 gives 0.125.
			return Mathf.Clamp01((float)(_value - _valueMin) / (_valueMax - _valueMin));
		}
	}

	// 0 -> 100 value
	public float ValueAsPercentage
	{
		get
		{
			return ValueAsPercentage01 * 100f;
		}
	}

	//===============================================
	protected virtual void SetGaugeValue()
	{
		Gauge.value = ValueAsPercentage01;
	}

	/// <summary>
	/// Tween the gauge to the given value, then wait and possibly destroy itself
	/// </summary>
	/// <param name="newVal"></param>
	/// <param name="duration"></param>
	/// <param name="waitDuration"></param>
	/// <returns></returns>
	public IEnumerator TweenTo(int newVal, float duration, float waitDuration = 0)
	{
		if (_tweener != null)
			_tweener.Complete();
		_tweenFinished = false;

		// The target is kept inside min..max so the tween never drives the value out of range.
		newVal = Mathf.Clamp(newVal, _valueMin, _valueMax);
		// Tweening the Value property itself means every step updates the label, the gauge and the
		// tick sound.
		_tweener = HOTween.To(this,
				duration,
				new TweenParms().Id(string.Format("{0} Gauge Tween", name))
				.Prop("Value", newVal)
				.AutoKill(true)
				.OnComplete(OnTweenFinished)
				.Ease(EaseType.EaseOutQuad));
		
		while (!_tweenFinished)
			yield return null;

		yield return new WaitForSeconds(waitDuration);
		// When DestroyOnTweenEnd is false, the gauge stays alive and can be tweened again.
		if(DestroyOnTweenEnd)
			Destroy(gameObject);
	}
	
	public virtual void OnTweenFinished()
	{
		_tweenFinished = true;
	}

	/// <summary>
	/// Stops curreent tween and snap to its position
	/// </summary>
	public void FinishInstantly()
	{
		_tweener.Complete();
	}
	#endregion

	//===============================================
	#region Callbacks
	#endregion

	//===============================================
	#region Debug Methods
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	#endregion
}
