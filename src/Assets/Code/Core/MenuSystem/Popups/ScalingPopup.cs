/*
 * Specializes the tweening popup for popups that open and close by scaling. It requires a
 * TweenScale on the same object and judges visibility from the object's current scale.
 */
using UnityEngine;

[RequireComponent(typeof(TweenScale))]
public abstract class ScalingPopup : TweeningPopup<TweenScale> 
{
	#region Engine-Level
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
	#endregion Engine-Level

    #region Class-Specific Methods
    public override TweenScale Tweener
    {
        get { return _mainTweener as TweenScale; }
    }
    public override bool Visible
    {
        // Visible only while all three scale axes are above zero; a scale of (1, 0, 1), or any
        // negative axis, counts as hidden.
        get { return Tweener.gameObject.transform.localScale.x > 0f && Tweener.gameObject.transform.localScale.y > 0f && Tweener.gameObject.transform.localScale.z > 0f; }
    }
    #endregion Class-Specific Methods
}
