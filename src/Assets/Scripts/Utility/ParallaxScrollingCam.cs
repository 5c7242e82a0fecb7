/*
 * Moves the camera from three per-frame sources: mouse-driven parallax around a scroll offset,
 * horizontal scrolling of that offset by one of three modes clamped to CamOffsetRange, and a timed
 * drunk animator state. The scroll offset reaches the transform only through Move or MoveRotate
 * parallax, and Update runs parallax before scrolling, so each frame shows the offset computed on
 * the previous frame. The enable methods park the active mode in a backup field and set it to
 * None, then restore it later. AutoScrollTo tweens the offset with HOTween while manual scrolling
 * is off, and scroll start and stop hide or show the camp HUD and hover unless slot picking is
 * active.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class ParallaxScrollingCam : TPSingleton<ParallaxScrollingCam>
{
	[System.Serializable]
	public class ParallaxScrollingCamDebug
	{
	}
	
	
	public enum E_ParallaxMotionType { None, Move, Rotate, MoveRotate } public E_ParallaxMotionType ParallaxMotionType;
	public enum E_ScrollMotionType { None, ScreenBorders, DistFromCenter, MomentumBased } public E_ScrollMotionType ScrollMotionType; 
	
	public ParallaxScrollingCamDebug CustomDebug;
	
	
	public Vector2 MoveMaxValue = new Vector2(21.33f, 0.5f);
	public float RotateMaxValue = 1;
	public float MaxValueMousePos = 1;
	public float ScrollSpeed = 2;


	[SerializeField]
	protected Animator _animator;
	
	/// <summary>
	/// x is the lowest and y the highest allowed scroll offset x; a zero range makes
	/// EnableManualScrolling keep scrolling off.
	/// </summary>
	public Vector2 CamOffsetRange { get; set; }
	/// <summary>
	/// The HOTween tween in AutoScrollTo addresses this property by the name "_posScrollOffset", so
	/// renaming it breaks auto scrolling.
	/// </summary>
	public Vector3 _posScrollOffset { get; set; }
	public bool _IsScrolling { get; protected set; }
	public bool _IsAutoScrolling { get; protected set; }
	
	/// <summary>
	/// Each holds the mode saved while its feature is disabled; None means nothing is saved.
	/// </summary>
	protected E_ParallaxMotionType _parallaxMotionTypeBckup;
	protected E_ScrollMotionType _scrollMotionTypeBckup;

	

	/// <summary>
	/// -1, 0 or 1 as set by the border hover callbacks; only ScreenBorders scrolling reads it.
	/// </summary>
	protected int _direction;
	
	protected Tweener _translationTweener;
	protected float _autoScrollTargetPosX;
	protected bool _reenableManualScrollingAfter;
	
	
	public float DeadZoneXCenterBased = 0.33f;
	public float DeadZoneYBoundBased = 0.33f;
	public float ScrollSpeed2 = 21.33f;
	public float MomentumGain = 1;
	public float MaxMomentum = 1;
	public float MinMomentum = 0.0001f;
	public float ChangeDirBoost = 10;
	public float MomentumDampenStrength = 3;
	
	/// <summary>
	/// Only x is used, as a per-frame offset step added without Time.deltaTime, so its size is in
	/// units per frame.
	/// </summary>
	protected Vector2 _momentumV = Vector2.zero;
	

	/// <summary>
	/// -1 means not drunk; otherwise it is the Time.time at which the drunk state began.
	/// </summary>
	protected float _drunkStartTime;
	protected float _drunkDuration;
	public bool _WaitingToBeDrunk { get; protected set; }
	

	#region INIT - UPDATE - ...
	
	protected override void Awake()
	{
		base.Awake();
		
		_drunkStartTime = -1;
		_WaitingToBeDrunk = false;
		
		// UpdateParallax divides by this value, so values below 1 make the parallax reach its
		// maximum before the mouse reaches the screen edge.
		MaxValueMousePos = Mathf.Clamp01(MaxValueMousePos);
		
		// Parks the inspector modes in the backups (manual scrolling only if time is not
		// advancing); Start's Reinit then restores parallax, while scrolling stays off because the
		// range is zero.
		EnableParallaxAndScrolling(false);
	}
	
	protected override void Start()
	{
		base.Start();
		
		Reinit(Vector2.zero);
	}
	
	protected override void Update()
	{
		base.Update();
		
		
		UpdateParallax();
		UpdateScrolling();
		
		UpdateDrunkness();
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
	
	
	public void Reinit(Vector2 offsetRange)
	{
		CamOffsetRange = offsetRange;
		
		
		// Sets x to 0 and copies it into the scroll offset, keeping the offset's y and z.
		transform.position = new Vector3(0, transform.position.y, transform.position.z);
		                                 
		_posScrollOffset = new Vector3(transform.position.x, _posScrollOffset.y, _posScrollOffset.z);
	
	
		OnStopScrolling();

		EnableParallaxAndScrolling(true);
		
		if(_translationTweener != null)
		{
			_translationTweener.Kill();
		}
		
		Debug.LogWarning("Cam init done");
	}
	
	public IEnumerator AutoScrollTo(float posX, float speed = 10, bool speedBased = false, bool reenableManualScrollingAfter = true)
	{
        // The target is clamped first, e.g. with range (-10, 10) a posX of 15 becomes 10.
        float targetX = Mathf.Clamp(posX, CamOffsetRange.x, CamOffsetRange.y);
		
		if(_translationTweener != null)
		{
			// A running tween is completed so it cannot keep driving the offset alongside the new
			// one.
			_translationTweener.Complete();
		}
		
		// Forced so auto scrolling takes over even while the day is advancing, when an unforced
		// call would return early.
		EnableManualScrolling(false, true);
		
		_IsAutoScrolling = true;
		
		OnStartScrolling();
		
		_autoScrollTargetPosX = targetX;
		_reenableManualScrollingAfter = reenableManualScrollingAfter;
        // speed is a duration in seconds unless speedBased is true, when HOTween reads it as units
        // per second; only x changes because y and z take their current values.
        _translationTweener = HOTween.To(this, speed, new TweenParms().Id("CamAutoScroll")
                                                                        .SpeedBased(speedBased)
		                                                                 .Prop("_posScrollOffset", new Vector3(_autoScrollTargetPosX,
		                                                                        _posScrollOffset.y,
		                                                                        _posScrollOffset.z))
                                         .AutoKill(true)
                                         .OnComplete(OnAutoScrollComplete)
		                                 .Ease(EaseType.EaseInOutQuad));

		// The coroutine ends after the tween's duration, so callers can yield on it to wait for
		// the scroll.
		yield return new WaitForSeconds(_translationTweener.duration);
	}


	public void EnableParallaxAndScrolling(bool enable)
	{
		EnableParallax(enable);
		EnableManualScrolling(enable);
	}
	
	public void EnableManualScrolling(bool enable, bool force = false)
	{
        // While DayManager reports time advancing, unforced calls change nothing.
        if(!force && TPSingleton<DayManager>.Get()._AdvancingTime)
			return;
		
        OnStopScrolling();

        if(!enable || CamOffsetRange == Vector2.zero)
        {
            // Saved only when the backup is empty, so a second disable does not overwrite the real
            // mode with None.
            if(_scrollMotionTypeBckup == E_ScrollMotionType.None)
            {
                _scrollMotionTypeBckup = ScrollMotionType;
            }

            ScrollMotionType = E_ScrollMotionType.None;
        }
        else
        {
            // Momentum is cleared so re-enabled MomentumBased scrolling does not resume an old
            // drift.
            _momentumV = Vector2.zero;

			if(_scrollMotionTypeBckup != E_ScrollMotionType.None)
            {
                ScrollMotionType = _scrollMotionTypeBckup;
            }

            _scrollMotionTypeBckup = E_ScrollMotionType.None;
        }

        // Runs after OnStopScrolling and overrides its HUD call: the camp HUD shows only while a
        // scroll mode is active.
        TPSingleton<Logic>.Get().EnableCampHUD(ScrollMotionType != E_ScrollMotionType.None);
	}
	
	public void EnableParallax(bool enable)
	{
		if(!enable)
		{
			// Called while the mode is still set, so the camera is put back to its zero-mouse pose
			// (offset position, no pitch or yaw) rather than left at its last tilt.
			UpdateParallax(Vector2.zero);
			
			if(_parallaxMotionTypeBckup == E_ParallaxMotionType.None)
			{
				_parallaxMotionTypeBckup = ParallaxMotionType;
			}
			
			ParallaxMotionType = E_ParallaxMotionType.None;
		}
		else
		{
			if(_parallaxMotionTypeBckup != E_ParallaxMotionType.None)
			{
				ParallaxMotionType = _parallaxMotionTypeBckup;
			}
			
			_parallaxMotionTypeBckup = E_ParallaxMotionType.None;
		}
	}
	
	
	public void UpdateParallax()  
	{
		// The error vector is a sentinel telling the overload to read the real mouse position.
		UpdateParallax(TPHelpers.__VECTOR2_ERROR);
	}
	
	public void UpdateParallax(Vector2 forceMousePos)  
	{
		if(ParallaxMotionType != E_ParallaxMotionType.None)
		{
            //center the mousepos
			Vector2 mousePos;
						
			// Worked: with MaxValueMousePos 1, a mouse at 75% of the screen width gives (0.75 -
			// 0.5) * 2 / 1 = 0.5; with 0.5 it gives 1, and anything further out is clamped to 1.
			if(forceMousePos == TPHelpers.__VECTOR2_ERROR)
			{
                //map the minimum border of screen resolution to -value and max to value as well (eg. if maxValue = 0.5  lowest(left/down) corner will be -0.5, the corner(up/right) 0.5) 
				mousePos = new Vector2( Mathf.Clamp( (Mathf.Clamp01(Input.mousePosition.x / Screen.width) - 0.5f) * 2 / MaxValueMousePos, -1, 1), 
                                        Mathf.Clamp( (Mathf.Clamp01(Input.mousePosition.y / Screen.height) - 0.5f) * 2 / MaxValueMousePos, -1, 1));
			}
			else
			{
				mousePos = forceMousePos;
			}
			
			
			if(ParallaxMotionType == E_ParallaxMotionType.Move)
			{
				// Move shifts the camera with the mouse, while MoveRotate below applies the same
				// displacement with the opposite sign.
				_transform.localPosition = _posScrollOffset + new Vector3(mousePos.x * MoveMaxValue.x, 
				                                                          mousePos.y * MoveMaxValue.y, 
				                                                          _transform.localPosition.z);
			}
			else if(ParallaxMotionType == E_ParallaxMotionType.Rotate)
			{
				// Pitch follows the inverted mouse y and yaw the mouse x, each up to
				// RotateMaxValue degrees, while roll is kept.
				_transform.localRotation = Quaternion.Euler(new Vector3(-mousePos.y * RotateMaxValue, 
				                                                        mousePos.x * RotateMaxValue, 
				                                                        _transform.localEulerAngles.z));
			}
			else if(ParallaxMotionType == E_ParallaxMotionType.MoveRotate)
			{
				_transform.localPosition = _posScrollOffset + new Vector3(-mousePos.x * MoveMaxValue.x,
                                                                          -mousePos.y * MoveMaxValue.y,
                                                                          _transform.localPosition.z);

				_transform.localRotation = Quaternion.Euler(new Vector3(-mousePos.y * RotateMaxValue,
                       													 mousePos.x * RotateMaxValue,
                                                                         _transform.localEulerAngles.z));	

			}

		}
	}
	
	public void UpdateScrolling()  
	{
		if(ScrollMotionType != E_ScrollMotionType.None)
		{
			if(ScrollMotionType == E_ScrollMotionType.ScreenBorders)
			{
				if(_direction != 0)
				{
					// Constant speed in units per second toward the hovered border.
					_posScrollOffset += new Vector3(ScrollSpeed * _direction, 0, 0) * Time.deltaTime;
				}
				
			}
			else if(ScrollMotionType == E_ScrollMotionType.DistFromCenter)
			{
				Vector2 mousePosVp = (Vector2)Camera.main.ScreenToViewportPoint(Input.mousePosition) - new Vector2(0.5f, 0.5f); //mouse pos in viewport coords (ranging [-0.5, .5] on x, and y, with 0,0 being at the center of viewport)
				
				// Worked: with dead zone 0.33 and the mouse at viewport x 0.9, the offset from
				// centre is 0.4 and the factor is (0.4 - 0.33) / (0.5 - 0.33) ≈ 0.41, so the
				// offset moves right by about 0.41 * ScrollSpeed2 units per second.
				float mousePosVpAbsX = Mathf.Abs(mousePosVp.x);  //used to know the dist from center

				//if we're past deadzone
				if (mousePosVpAbsX >= DeadZoneXCenterBased)
				{
					//distance from center, unclamped: 1 if we're at the border (+ or - 0.5), 0 if at center, between 1 / 0 if in-between (i.e lerp), clamped outside deadzone (ex. 0.5)
					float distanceFromCenterClamped = (mousePosVpAbsX - DeadZoneXCenterBased) / (0.5f - DeadZoneXCenterBased);
					
					//increment scrolling offset
					_posScrollOffset += new Vector3(Mathf.Sign(mousePosVp.x) * distanceFromCenterClamped * ScrollSpeed2 * Time.deltaTime, 0, 0);
				}
			}
			else if(ScrollMotionType == E_ScrollMotionType.MomentumBased)
			{
				Vector2 mousePosVp = (Vector2)Camera.main.ScreenToViewportPoint(Input.mousePosition) - new Vector2(0.5f, 0.5f); //mouse pos in viewport coords (ranging [-0.5, .5] on x, and y, with 0,0 being at the center of viewport)
				
				// Clamped to 0.5 so the speed factor below never exceeds 1 when the pointer is
				// beyond the viewport edge.
				float mousePosVpAbsX = Mathf.Clamp(Mathf.Abs(mousePosVp.x), 0f, 0.5f);  //used to know the dist from center
				float mousePosVpSignX = Mathf.Sign(mousePosVp.x);
				// Momentum builds only while the pointer's vertical distance from the centre stays
				// within DeadZoneYBoundBased.
				float mousePosVpAbsY = Mathf.Clamp(Mathf.Abs(mousePosVp.y), 0f, 0.5f);

				//if we're past deadzone
				if (mousePosVpAbsX >= DeadZoneXCenterBased
                    && mousePosVpAbsY <= DeadZoneYBoundBased)
				{
					//check limits
					if ((mousePosVpSignX < 0 && _posScrollOffset.x <= CamOffsetRange.x) || (mousePosVpSignX > 0 && _posScrollOffset.x >= CamOffsetRange.y))
					{
						//clamp motion
						return;
					}
										
					// Zero momentum here means this frame begins a scroll; the limit check above
					// returns from the whole method, skipping momentum and the final clamp.
					if(_momentumV.x == 0)
						OnStartScrolling();
					

					//distance from center, unclamped: 1 if we're at the border (+ or - 0.5), 0 if at center, between 1 / 0 if in-between (i.e lerp), clamped at deadzone (ex. 0.5)
					float distanceFromCenterClamped = (mousePosVpAbsX - DeadZoneXCenterBased) / (0.5f - DeadZoneXCenterBased);

					//if we're quickly changing dir
					if(_momentumV.x != 0 && Mathf.Sign(_momentumV.x) != mousePosVpSignX)
					{
						// Pushing against the current momentum multiplies the gain, by 10 with the
						// default ChangeDirBoost, so a change of direction overcomes the old
						// momentum faster.
						distanceFromCenterClamped *= ChangeDirBoost;
					}
					
					// The result is then capped at ±MaxMomentum, e.g. with the default 1 a value
					// of 1.2 becomes 1.
					float mX = _momentumV.x;
                    //increment momentum (scrolling offset)
                    mX += mousePosVpSignX * MomentumGain * distanceFromCenterClamped * Time.deltaTime;
					
					//saturate
					if(Mathf.Abs(mX) > MaxMomentum)
						 mX = Mathf.Sign(mX) * MaxMomentum;

					_momentumV = new Vector2(mX, _momentumV.y);
				}
				else if(Mathf.Abs(_momentumV.x) > 0)
				{
					// Outside the active zone, momentum is dampened each frame with NGUI's
					// SpringDampen; once it falls to MinMomentum or below it is zeroed and the
					// scroll counts as stopped.
					NGUIMath.SpringDampen(ref _momentumV, MomentumDampenStrength, Time.deltaTime);
					
					if(Mathf.Abs(_momentumV.x) <= MinMomentum)
					{
						_momentumV = Vector2.zero;
						
                        OnStopScrolling();
					}
				}

				if(Mathf.Abs(_momentumV.x) > 0)
				{
					_posScrollOffset += new Vector3(_momentumV.x, 0, 0);
				}
			}
			
			
			// Applies to every scroll mode; a MomentumBased scroll that hits a bound also loses
			// its momentum and ends.
			if(_posScrollOffset.x < CamOffsetRange.x)
			{
				_posScrollOffset = new Vector3(CamOffsetRange.x, _posScrollOffset.y, _posScrollOffset.z);
				
				if(ScrollMotionType == E_ScrollMotionType.MomentumBased)
				{
					_momentumV = Vector2.zero;
					
					OnStopScrolling();
				}
			}
			else if(_posScrollOffset.x > CamOffsetRange.y)
			{
				_posScrollOffset = new Vector3(CamOffsetRange.y, _posScrollOffset.y, _posScrollOffset.z);
				
				if(ScrollMotionType == E_ScrollMotionType.MomentumBased)
				{
					_momentumV = Vector2.zero;
					
					OnStopScrolling();
				}
			}
		}
	}


	
	/// <summary>
	/// The duration is stored either way; without dontWait only _WaitingToBeDrunk is raised, and
	/// the effect waits for a StartBeingDrunk call.
	/// </summary>
	public void BeDrunk(float duration, bool dontWait = false)
	{
		_drunkDuration = duration;
		
		if(dontWait)
		{
			StartBeingDrunk();
		}
		else
		{
			_WaitingToBeDrunk = true;
		}
	}
	
	public void StartBeingDrunk()
	{
		_WaitingToBeDrunk = false;
		
		TPSingleton<SoundManager>.Get().PlayGetDrunkSound();
		
		// Worked: started at Time.time 10 with duration 5, UpdateDrunkness stops it on the first
		// frame at or after 15.
		_drunkStartTime = Time.time;

		_animator.SetBool("IsDrunk", true);
	}
	
	public void StopBeingDrunk()
	{
		_drunkStartTime = -1;
		
		_animator.SetBool("IsDrunk", false);
	}
	
	void UpdateDrunkness()
	{
		if(_drunkStartTime != -1)
		{
			if(Time.time >= _drunkStartTime + _drunkDuration)
			{
				StopBeingDrunk();
			}
		}
	}
	
	public void PlayFightFx()
	{
		_animator.SetTrigger("Fight");
	}
	

	
	#region AUTODELEGATES
	
	
	public void OnAutoScrollComplete()
	{
		// Snaps to the stored target so the final offset is exact, then re-enables manual
		// scrolling unforced, which does nothing while time is advancing.
		_posScrollOffset = new Vector3(_autoScrollTargetPosX, _posScrollOffset.y, _posScrollOffset.z);
		
		_IsAutoScrolling = false;
		
		if(_reenableManualScrollingAfter)
		{
			EnableManualScrolling(true);
		}
	}


    public void OnStartScrolling()
    {
		_IsScrolling = true;

		// While slot picking mode is on, scrolling leaves hover and the camp HUD as they are.
		if(!TPSingleton<CampEntitiesSlotsManager>.Get()._SlotPickingMode)
        {
            TPSingleton<EntityHighligther>.Get().HideHover(true);
            TPSingleton<Logic>.Get().EnableCampHUD(false);
        }
    }

    public void OnStopScrolling()
    {
		_IsScrolling = false;

		if(!TPSingleton<CampEntitiesSlotsManager>.Get()._SlotPickingMode)
        {
            TPSingleton<EntityHighligther>.Get().HideHover(false);
            TPSingleton<Logic>.Get().EnableCampHUD(true);
        }
    }
	
	
	public void OnRightBorderHoveredOver()
	{
		_direction = 1;
	}
	
	public void OnRightBorderHoveredOut()
	{
		_direction = 0;
	}
	
	public void OnLeftBorderHoveredOver()
	{
		_direction = -1;
	}
	
	public void OnLeftBorderHoveredOut()
	{
		_direction = 0;
	}
	
	
	#endregion
	
	protected override void DebugInputs()
	{
		base.DebugInputs();
		
		
		if(Input.GetKeyDown(KeyCode.F2))
		{
			// F2 toggles manual scrolling, and F3 and F4 force the camp HUD on or off.
			EnableManualScrolling(ScrollMotionType == E_ScrollMotionType.None);
		}
		
		if(Input.GetKeyDown(KeyCode.F3))
		{
			TPSingleton<Logic>.Get().EnableCampHUD(true);
		}
		
		if(Input.GetKeyDown(KeyCode.F4))
		{
			TPSingleton<Logic>.Get().EnableCampHUD(false);
		}
	}
}
