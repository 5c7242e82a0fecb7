using System.Collections;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// This class Manages a custom icon + text display, which can be tweened
/// </summary>
public class GenericTweeningInfo : TPBehavior
{
	#region Simple Editor-Set Variables
	[SerializeField] protected UILabel NameLbl;
	[SerializeField] protected UISprite IconSprt;
	#endregion

	#region Main Vars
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
	// Generic widget
	public virtual void Init(string name, string iconId = null)
	{
		// Without a name label nothing is set, and the icon keeps its current state.
		if (NameLbl == null)
			return;

		NameLbl.text = name;
		// A null or empty icon id hides the icon. Any other id replaces its sprite name.
		if (!string.IsNullOrEmpty(iconId))
			IconSprt.spriteName = iconId;
		else
			IconSprt.enabled = false;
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
		// Snapping a running tween to its end first makes the new relative offset start from the
		// earlier target.
		if (_tweener != null)
			_tweener.Complete();
		_tweenFinished = false;

		// The offset is relative to the current local position. The z offset is always 0.
		_tweener = HOTween.To(transform,
				duration,
				new TweenParms().Id(string.Format("{0} Info Tween", name))
				.Prop("localPosition", new Vector3(posOffset.x, posOffset.y, 0), true)
				.AutoKill(true)
				.OnComplete(OnTweenFinished)
				.Ease(EaseType.EaseOutQuint));

		while (!_tweenFinished)
			yield return null;

		yield return new WaitForSeconds(waitDuration);
		// The info removes itself after the wait, so each instance is tweened through this method
		// only once.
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
}
