/*
 * Drives a menu camera from the mouse on each Update. UpdateParallax offsets and/or tilts the
 * transform around a scroll anchor, _posScrollOffset. UpdateScrolling then moves that anchor along
 * x by the selected mode and clamps it to CamOffsetRange (x = min, y = max). Because the anchor
 * changes before the next parallax pass writes the transform, scrolling becomes visible only in
 * the Move and MoveRotate modes. AutoScrollTo tweens the same anchor through HOTween. The border
 * hover callbacks feed _direction for the ScreenBorders mode.
 */
using Holoville.HOTween;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class ParallaxScrollingCamMenu : TPSingleton<ParallaxScrollingCamMenu> {

	[System.Serializable]
	public class ParallaxScrollingCamMenuDebug
	{}


	public enum E_ParallaxMotionType
	{
		None,
		Move,
		Rotate,
		MoveRotate,
	}
	
	public enum E_ScrollMotionType
	{
		None,
		ScreenBorders,
		DistFromCenter,
		MomentumBased,
	}
	
	
	public E_ParallaxMotionType ParallaxMotionType;
	public E_ScrollMotionType ScrollMotionType;

	public Vector2 MoveMaxValue = new Vector2(21.33F, 0.5F);
	public float RotateMaxValue = 1;
	public float MaxValueMousePos = 1;

	public float ScrollSpeed = 2;
	public float DeadZoneXCenterBased = 0.33F;
	public float DeadZoneYBoundBased = 0.33F;
	public float ScrollSpeed2 = 21.33F;	
	public float MomentumGain = 1;
	public float MaxMomentum = 1;
	public float MinMomentum = 0.0001F;
	public float ChangeDirBoost = 10;
	public float MomentumDampenStrength = 3;
	
	

	/// <summary>
	/// Holds the parallax mode while parallax is disabled; None means nothing is stored.
	/// </summary>
	protected E_ParallaxMotionType _parallaxMotionTypeBckup = E_ParallaxMotionType.None;
	protected E_ScrollMotionType _scrollMotionTypeBckup  = E_ScrollMotionType.None;
	protected int _direction = 0;
	
	/// <summary>
	/// Only x is used as the scroll velocity, in world units per frame.
	/// </summary>
	protected Vector2 _momentumV = Vector2.zero;
	protected Tweener _translationTweener = null;
	
	protected float _autoScrollTargetPosX = 0;
	protected bool _reenableManualScrollingAfter;

	public Vector2 CamOffsetRange{ get; set; }
	public Vector3 _posScrollOffset{ get; set; }
	public bool _IsScrolling{ get; protected set; }

	public ParallaxScrollingCamMenuDebug CustomDebug;
	

	// Unity's Awake function
	protected override void Awake() 
	{
		base.Awake();

		// Used as a divisor in UpdateParallax, so values below 1 make the parallax reach full
		// strength before the mouse reaches the screen edge.
		this.MaxValueMousePos = Mathf.Clamp01(this.MaxValueMousePos);

		this.EnableParallaxAndScrolling(false);
	}


	// Unity's Start function
	protected override void Start() 
	{
		base.Start();

		this.Reinit(Vector2.zero);
	}



	// Unity's Update function
	protected override void Update() 
	{
		base.Update();

		this.UpdateParallax();
		this.UpdateScrolling();
	}
	
	
	// Unity's FixedUpdate function
	protected override void FixedUpdate() 
	{
		base.FixedUpdate();
	}


	// Unity's LateUpdate function
	protected override void LateUpdate() 
	{
		base.LateUpdate();
	}
	

	// Unity's OnEnable function
	protected override void OnEnable() 
	{
		base.OnEnable();
	}



	// Unity's OnDisable function
	protected override void OnDisable() 
	{
		base.OnDisable();
	}
	
	
	/// <summary>
	/// Snaps the camera x to 0 and copies that into the scroll anchor, keeping the anchor's y and
	/// z. It then re-enables parallax and kills any running auto-scroll tween.
	/// </summary>
	public void Reinit(Vector2 offsetRange)
	{
		this.CamOffsetRange = offsetRange;
		
		base.transform.position = new Vector3(0, base.transform.position.y, base.transform.position.z);
		this._posScrollOffset = new Vector3(base.transform.position.x, this._posScrollOffset.y, this._posScrollOffset.z);
		

		this.OnStopScrolling();
		this.EnableParallaxAndScrolling(true);
		
		if (this._translationTweener != null)
		{
			this._translationTweener.Kill();
		}
	
		Debug.LogWarning("Cam init done");
	}



	/// <summary>
	/// Any running tween is completed first, so it jumps to its end before the new one starts. The
	/// target is clamped, so with range (0, 20) a request for 25 goes to 20. speed is a duration
	/// unless speedBased is true.
	/// </summary>
	public IEnumerator AutoScrollTo(float posX, float speed = 10, bool speedBased = false, bool reenableManualScrollingAfter = true)
	{
		if (this._translationTweener != null)
		{
			this._translationTweener.Complete();
		}
		
		this.EnableManualScrolling(false, true);		
		this.OnStartScrolling();
		
		this._autoScrollTargetPosX = Mathf.Clamp(posX, this.CamOffsetRange.x, this.CamOffsetRange.y);
		
		this._reenableManualScrollingAfter = reenableManualScrollingAfter;
		
		// HOTween finds the property by its string name, so renaming _posScrollOffset would stop
		// this tween from moving anything.
		this._translationTweener = HOTween.To(this, speed,
					new TweenParms()
					.Id("CamAutoScroll")
					.SpeedBased(speedBased)
					.Prop("_posScrollOffset", new Vector3(this._autoScrollTargetPosX, this._posScrollOffset.y, this._posScrollOffset.z))
					.AutoKill(true)
					.OnComplete(this.OnAutoScrollComplete)
					.Ease(EaseType.EaseOutQuad)
				);

		// Coroutine callers resume once the tween's duration has elapsed.
		yield return new WaitForSeconds(this._translationTweener.duration);
	}
	
	
	

	public void EnableParallaxAndScrolling(bool enable)
	{
		this.EnableParallax(enable);
		
		this.EnableManualScrolling(enable);
	}
		

	public void EnableManualScrolling(bool enable, bool force = false)
	{	
	}
	
	
	
	/// <summary>
	/// Disabling first applies a zero input while the mode is still active, which returns the
	/// camera to its neutral pose. The mode is stored only if no backup exists, so repeated
	/// disables keep the original. Example: Move, disabled twice, keeps Move as the backup;
	/// enabling restores Move and clears the backup.
	/// </summary>
	public void EnableParallax(bool enable)
	{
		if (!enable)
		{
			this.UpdateParallax(Vector2.zero);
			if (this._parallaxMotionTypeBckup == E_ParallaxMotionType.None)
			{
				this._parallaxMotionTypeBckup = this.ParallaxMotionType;
			}
			this.ParallaxMotionType = E_ParallaxMotionType.None;
		} else {
			if (this._parallaxMotionTypeBckup != E_ParallaxMotionType.None)
			{
				this.ParallaxMotionType = this._parallaxMotionTypeBckup;
			}
			
			this._parallaxMotionTypeBckup = E_ParallaxMotionType.None;
		}
	}
	
	public void UpdateParallax()
	{
		UpdateParallax(TPHelpers.__VECTOR2_ERROR);
	}
	
	/// <summary>
	/// The error sentinel means read the real mouse position. Otherwise the given value is used
	/// directly in -1..1. Example: with MaxValueMousePos 0.5, a mouse at 60% of the width gives
	/// (0.6-0.5)*2/0.5 = 0.4.
	/// </summary>
	public void UpdateParallax(Vector2 forceMousePos)
	{
		if (this.ParallaxMotionType != E_ParallaxMotionType.None)
		{	
			Vector2 p;
			if (forceMousePos == TPHelpers.__VECTOR2_ERROR)
			{
				p = new Vector2(Mathf.Clamp(( Mathf.Clamp01(Input.mousePosition.x / Screen.width) - 0.5F) * 2 / this.MaxValueMousePos, -1, 1),
			                	Mathf.Clamp(( Mathf.Clamp01(Input.mousePosition.y / Screen.height) - 0.5F) * 2 / this.MaxValueMousePos, -1, 1));
			} else {
				p = forceMousePos;
			}
			
			if (this.ParallaxMotionType == E_ParallaxMotionType.Move)
			{
				_transform.localPosition = _posScrollOffset + new Vector3(p.x * this.MoveMaxValue.x, p.y * this.MoveMaxValue.y, _transform.localPosition.z);
			} else if (this.ParallaxMotionType == E_ParallaxMotionType.Rotate) {
				_transform.localRotation = Quaternion.Euler(new Vector3(-p.y * this.RotateMaxValue, 
			        	                                     				  p.x * this.RotateMaxValue, 
			        	                                     					_transform.localEulerAngles.z));
			} else if (this.ParallaxMotionType == E_ParallaxMotionType.MoveRotate) {
				
				// MoveRotate moves opposite to the mouse, unlike Move.
				_transform.localPosition = _posScrollOffset + new Vector3(-p.x * this.MoveMaxValue.x, -p.y * this.MoveMaxValue.y, _transform.localPosition.z);
				_transform.localRotation = Quaternion.Euler(new Vector3(-p.y * this.RotateMaxValue, 
			        	                                     					  p.x * this.RotateMaxValue, 
			        	                                     					  _transform.localEulerAngles.z));
			}
		}
	}
	
	
	public void UpdateScrolling()
	{
		if (this.ScrollMotionType != E_ScrollMotionType.None)
		{		
			if (this.ScrollMotionType == E_ScrollMotionType.ScreenBorders)
			{
				if (this._direction != 0)
				{
					// Moves ScrollSpeed units per second while a border is hovered; _direction is
					// -1, 0 or 1.
					this._posScrollOffset += (new Vector3(this.ScrollSpeed * this._direction, 0, 0)) * Time.deltaTime;
				}
			}
			else if (this.ScrollMotionType == E_ScrollMotionType.DistFromCenter)
			{	
				// Viewport coordinates shifted so the screen centre is 0 and the edges are ±0.5.
				Vector2 mouseViewportPos = (Vector2)Camera.main.ScreenToViewportPoint(Input.mousePosition) - new Vector2(0.5F, 0.5F);
				float xDistFromCenter = Mathf.Abs(mouseViewportPos.x);

				if (xDistFromCenter >= this.DeadZoneXCenterBased)
				{
					// Maps the zone outside the dead zone to 0..1. Example: dead zone 0.33 and x
					// 0.415 give 0.085/0.17 = 0.5 of ScrollSpeed2 per second.
					float strengthAmount = (xDistFromCenter - this.DeadZoneXCenterBased) / (0.5F - this.DeadZoneXCenterBased);
					
					this._posScrollOffset += new Vector3(Mathf.Sign(mouseViewportPos.x) * strengthAmount * this.ScrollSpeed2 * Time.deltaTime, 0, 0);
				}
			}
			else if (this.ScrollMotionType == E_ScrollMotionType.MomentumBased)
			{	
				Vector2 mouseViewportPos = (Vector2)Camera.main.ScreenToViewportPoint(Input.mousePosition) - new Vector2(0.5F, 0.5F);
				float xDistFromCenter = Mathf.Clamp(Mathf.Abs(mouseViewportPos.x), 0, 0.5F);
				float signX = Mathf.Sign(mouseViewportPos.x);
				float yDistFromCenter = Mathf.Clamp(Mathf.Abs(mouseViewportPos.y), 0, 0.5F);

				// Gains momentum only when the mouse is outside the x dead zone and inside the
				// vertical band.
				if (xDistFromCenter >= this.DeadZoneXCenterBased
				    && yDistFromCenter <= this.DeadZoneYBoundBased)
				{
					if ((signX < 0 && this._posScrollOffset.x <= this.CamOffsetRange.x)
					    || (signX > 0 && this._posScrollOffset.x >= this.CamOffsetRange.y))
					{
						// Pushing further into an edge skips this frame entirely, including the
						// momentum step and the clamp below.
						return;
					}

					if (this._momentumV.x == 0)
					{
						OnStartScrolling();
					}
					
					float boostAmount = (xDistFromCenter - this.DeadZoneXCenterBased) / (0.5F - this.DeadZoneXCenterBased);
					
					// Reversing against existing momentum multiplies the gain by ChangeDirBoost,
					// so the camera turns around faster.
					if (this._momentumV.x != 0
					    && Mathf.Sign(this._momentumV.x) != signX)
					{
						boostAmount *= this.ChangeDirBoost;
					}
	
					float newValue = this._momentumV.x;

					
					newValue += signX * this.MomentumGain * boostAmount * Time.deltaTime;
					
					if (Mathf.Abs(newValue) > this.MaxMomentum)
					{
						newValue = Mathf.Sign(newValue) * this.MaxMomentum;
					}

					this._momentumV = new Vector2(newValue, this._momentumV.y);
				}
				else if (Mathf.Abs(this._momentumV.x) > 0)
				{
					// Once the mouse leaves the zone, momentum decays; it snaps to zero once below
					// MinMomentum.
					NGUIMath.SpringDampen(ref this._momentumV, this.MomentumDampenStrength, Time.deltaTime);
					if (Mathf.Abs(this._momentumV.x) <= this.MinMomentum)
					{
						this._momentumV = Vector2.zero;
						this.OnStopScrolling();
					}
				}
				
				if (Mathf.Abs(this._momentumV.x) > 0)
				{					
					// Momentum is added per frame without deltaTime because it is itself already a
					// per-frame distance.
					this._posScrollOffset += new Vector3(this._momentumV.x, 0, 0);
				}
			}
			
			
			
			// Hitting either bound clamps the anchor; in momentum mode it also zeroes momentum so
			// it does not keep pushing against the bound.
			if (this._posScrollOffset.x < this.CamOffsetRange.x)
			{
				this._posScrollOffset = new Vector3(this.CamOffsetRange.x, this._posScrollOffset.y, this._posScrollOffset.z);
				
				if (this.ScrollMotionType == E_ScrollMotionType.MomentumBased)
				{
					this._momentumV = Vector2.zero;
					this.OnStopScrolling();
				}
			}
			else if (this._posScrollOffset.x > this.CamOffsetRange.y)
			{
				this._posScrollOffset = new Vector3(this.CamOffsetRange.y, this._posScrollOffset.y, this._posScrollOffset.z);
				
				if (this.ScrollMotionType == E_ScrollMotionType.MomentumBased)
				{
					this._momentumV = Vector2.zero;
					this.OnStopScrolling();
				}
			}
		}
	}
	
	
	public void OnAutoScrollComplete()
	{
	}
	
	
	public void OnStartScrolling()
	{
	}
	
	
	public void OnStopScrolling()
	{
	}
	
	
	
	public void OnRightBorderHoveredOver()
	{
		// Set by the border hover callbacks and read only by the ScreenBorders mode.
		this._direction = 1;
	}
	
	public void OnRightBorderHoveredOut()
	{
		this._direction = 0;
	}
	
	
	public void OnLeftBorderHoveredOver()
	{
		this._direction = -1;
	}
	
	public void OnLeftBorderHoveredOut()
	{
		this._direction = 0;
	}
	
	
	protected override void DebugInputs()
	{
		base.DebugInputs();
		
		// F2 passes true only when scrolling is currently off, and F3 and F4 show and hide the
		// camp HUD.
		if (Input.GetKeyDown(KeyCode.F2))
		{
			this.EnableManualScrolling(this.ScrollMotionType == E_ScrollMotionType.None);
		}
		
		if (Input.GetKeyDown(KeyCode.F3))
		{
			TPSingleton<Logic>.Get().EnableCampHUD(true);
		}

		if (Input.GetKeyDown(KeyCode.F4))
		{
			TPSingleton<Logic>.Get().EnableCampHUD(false);
		}
	}
}
