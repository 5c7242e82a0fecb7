using UnityEngine;

/// <summary>
/// A menu panel shown and hidden by its Animator ("Show" / "Hide" triggers).
/// The end of each clip calls OnShowAnimationFinished / OnHideAnimationFinished by an animation event.
/// The panel's children are active only while the panel is shown.
/// </summary>
[RequireComponent(typeof(Animator))]
public class MenuPanelAnimatorEvents : TPBehavior
{
	protected Animator _animator;
	
	protected bool _isShown;
	
	public bool _IsVisible { get; protected set; }
	

	#region INIT - UPDATE - ...
	
	
	protected override void Awake()
	{
		base.Awake();
		
		_animator = GetComponent<Animator>();
		
		NGUITools.SetActiveChildren(gameObject, false);
	}
	
	#endregion
	
	
	public virtual void Show()
	{
		if(_isShown)
		{
			return;
		}
		
		_isShown = true;
		
		if(_extendedDebug.Logs) TPDebug.Log("Showing " + name, this);
		
		NGUITools.SetActiveChildren(gameObject, true);
		
		_animator.ResetTrigger("Hide");
		_animator.SetTrigger("Show");
	}
	
	public void Hide()
	{
		if(!_isShown)
		{
			return;
		}
		
		_isShown = false;
		_IsVisible = false;
		
		if(_extendedDebug.Logs) TPDebug.Log("Hiding " + name, this);
		
		_animator.ResetTrigger("Show");
		_animator.SetTrigger("Hide");
	}
	
	
	#region Animation events
	
	public void OnShowAnimationFinished()
	{
		_IsVisible = _isShown;
	}
	
	public void OnHideAnimationFinished()
	{
		if(_isShown)
		{
			return;
		}
		
		NGUITools.SetActiveChildren(gameObject, false);
		
		OnHidden();
	}
	
	#endregion
	
	
	protected virtual void OnHidden()
	{
	}
}
