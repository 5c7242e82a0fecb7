using System;
using System.Collections;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// A component which works in collaboration with the ContaminationBox.
/// It displays a symbol and a little popup showing which action infected a character (How 'n' When, which character dun it..)
/// </summary>
public class ContaminationDisplay : TPBehavior
{
	#region Debug Params
	[Serializable]
	public class ContaminationDisplayDebug
	{
	}
	public ContaminationDisplayDebug CustomDebug;
	#endregion

	protected CharacterEntity _contaminatorCharacter;
	protected CharacterEntity _targetCharacter;
	protected bool _tweenFinished;
	protected Holoville.HOTween.Tweener _tweener;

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
	public void Init(CharacterEntity contaminatorCharacter)
	{
		_contaminatorCharacter = contaminatorCharacter;
	}

	/// <summary>
	/// Move to the given position, then wait and destroy itself
	/// </summary>
	/// <param name="targetPos"></param>
	/// <param name="duration"></param>
	/// <param name="waitDuration"></param>
	/// <returns></returns>
	public IEnumerator TweenTo(Vector2 targetPos, float duration, float waitDuration = 0)
	{
		// The flag is cleared only after any earlier tween is completed, so a completion callback
		// from that tween cannot end the wait loop below before the new tween has run.
		if (_tweener != null)
			_tweener.Complete();
		_tweenFinished = false;

		// Only x and y move. The current local z is kept, and the false flag makes the target an
		// absolute position, not an offset.
		_tweener = HOTween.To(transform,
				duration,
				new TweenParms().Id(string.Format("{0} Offset Value Tween", name))
				.Prop("localPosition", new Vector3(targetPos.x, targetPos.y, transform.localPosition.z), false)
				.AutoKill(true)
				.OnComplete(OnTweenFinished)
				.Ease(EaseType.EaseInOutSine));

		// This polls once per frame until OnTweenFinished sets the flag. The object is then
		// destroyed after waitDuration, so each TweenTo is the last move this display makes.
		while (!_tweenFinished)
			yield return null;

		yield return new WaitForSeconds(waitDuration);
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
		// Completing the tween also runs OnTweenFinished, so a running TweenTo goes on to its wait
		// and then destroys the object.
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
