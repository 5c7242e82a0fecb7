using System;
using System.Collections;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// A component which works in collaboration with the LevelUpBox.
/// It displays a tiny label with the numerical level up of a Character, and animates it with tweens
/// </summary>
public class CharacterLevelUpDisplay : TPBehavior
{
	#region Debug Params
	[Serializable]
	public class CharacterLevelUpDisplayDebug
	{
	}
	public CharacterLevelUpDisplayDebug CustomDebug;
	#endregion

	#region Simple Editor-Set Variables
	// The label displaying the value
	[SerializeField] protected UILabel ValueLbl;
	#endregion

	#region Main Vars
	// Current displayed value
	protected int _value;
	protected bool _tweenFinished;
	protected Holoville.HOTween.Tweener _tweener;
	#endregion

	#region Monobehavior Methods
	// Use this for initialization
	protected override void Awake()
	{
		base.Awake();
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
	/// <summary>
	/// Does nothing when no label is assigned, because the Value setter writes straight to the
	/// label.
	/// </summary>
	public void Init(int value)
	{
		if (ValueLbl == null)
			return;

		Value = value;
	}

	public int Value
	{
		get
		{
			return (_value);
		}
		set
		{
			_value = value;
			ValueLbl.text = string.Format("{0}", _value);
		}
	}

	/// <summary>
	/// Move by the given offset, then wait and destroy itself
	/// </summary>
	/// <param name="posOffset"></param>
	/// <param name="duration"></param>
	/// <param name="waitDuration"></param>
	/// <returns></returns>
	public IEnumerator TweenTo(Vector2 posOffset, float duration, float waitDuration = 0)
	{
		// Any running tween is snapped to its end first, so the new relative offset starts from
		// the earlier target rather than from a point mid-move.
		if (_tweener != null)
			_tweener.Complete();
		_tweenFinished = false;

		// The offset is relative to the current local position. For example, (0, 40) from (10, 5,
		// 0) ends at (10, 45, 0).
		_tweener = HOTween.To(transform,
				duration,
				new TweenParms().Id(string.Format("{0} Offset Value Tween", name))
				.Prop("localPosition", new Vector3(posOffset.x, posOffset.y, 0), true)
				.AutoKill(true)
				.OnComplete(OnTweenFinished)
				.Ease(EaseType.EaseOutQuint));

		// Checked once per frame until OnTweenFinished raises the flag.
		while (!_tweenFinished)
			yield return null;

		yield return new WaitForSeconds(waitDuration);
		// The display removes itself once shown, so it must not be reused after this coroutine
		// ends.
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
