/*
 * Moves and/or rotates its transform every frame to follow the mouse. The pointer position is
 * mapped to a value from -1 to 1 on each axis around the screen centre, then scaled by the maximum
 * offset or angle. MotionType selects translation, rotation or both; in the combined mode the
 * translation is mirrored.
 */
using UnityEngine;

/// <summary>
/// This behavior will move/rotate the camera according to the mouse position when the user is idle.
/// </summary>
public class LimitedCam : TPSingleton<LimitedCam>
{
	//-- Public attribs
	public E_MotionType MotionType;
	public float MoveMaxValue = 0.5f;
	public float RotateMaxValue = 1.6f;
	public float MaxValueMousePos = 1.0f;
	
	
	//-- Internal enums
	public enum E_MotionType
	{
		Move,
		Rotate,
		MoveRotate
	}


	
	//-- Debug
	[System.Serializable]
	public class LimitedCamDebug { }
	public LimitedCamDebug CustomDebug;
	
	
	
	//--------------------------------------------------
	// Unity Callbacks
	//--------------------------------------------------
	protected override void Awake()
	{
		base.Awake();
		
		// Kept between 0 and 1. At 0.5, full deflection is reached halfway from the centre to the
		// edge.
		MaxValueMousePos = Mathf.Clamp01(MaxValueMousePos);
	}

	protected override void Start()
	{
		base.Start();
	}

	protected override void Update()
	{
		base.Update();
		
		//-- Get mouse pos
		Vector2 mousePos = new Vector2(Mathf.Clamp((Mathf.Clamp01(Input.mousePosition.x / Screen.width) - 0.5f) * 2.0f / MaxValueMousePos, -1.0f, 1.0f), Mathf.Clamp((Mathf.Clamp01(Input.mousePosition.y / Screen.height) - 0.5f) * 2.0f / MaxValueMousePos, -1.0f, 1.0f));
		
		// Example of the mouse value above: on a 1000-pixel-wide screen with the mouse at x 750
		// and MaxValueMousePos 1, x is (0.75 - 0.5) * 2 = 0.5. Move mode then shifts by 0.25 when
		// MoveMaxValue is 0.5.
		if (MotionType == E_MotionType.Move)
		{
			_transform.localPosition = new Vector3(mousePos.x * MoveMaxValue, mousePos.y * MoveMaxValue, _transform.localPosition.z);
		}
		else if (MotionType == E_MotionType.Rotate)
		{
			// Vertical mouse offset pitches around X and is negated so that moving the mouse up
			// tilts the view up. Horizontal offset turns around Y, and Z keeps the current roll.
			_transform.localRotation = Quaternion.Euler(new Vector3(-mousePos.y * RotateMaxValue, mousePos.x * RotateMaxValue, _transform.localEulerAngles.z));
		}
		else
		{
			_transform.localPosition = new Vector3(-mousePos.x * MoveMaxValue, -mousePos.y * MoveMaxValue, _transform.localPosition.z);
			_transform.localRotation = Quaternion.Euler(new Vector3(-mousePos.y * RotateMaxValue, mousePos.x * RotateMaxValue, _transform.localEulerAngles.z));
		}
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

	//--------------------------------------------------
	// Debug Functions
	//--------------------------------------------------
	protected override void DebugInputs()
	{
		base.DebugInputs();
		
	}
}
