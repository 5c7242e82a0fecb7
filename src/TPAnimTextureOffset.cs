using UnityEngine;

public class TPAnimTextureOffset : TPBehavior
{
	[System.Serializable]
	public class TPAnimTextureOffsetDebug
	{
	}
	public TPAnimTextureOffsetDebug CustomDebug;

	private Material _mat;
	public Vector2 DeltaOffset = new Vector2(0.1f, 0.1f);
	public float SpeedMultiplier = 1f;

	/// <summary>
	/// Reading renderer.material gives this renderer its own material instance, so the scroll does
	/// not affect other objects sharing the asset.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		// Initialize members
		_mat = renderer.material;
	}

	// Use this for initialization
	protected override void Start()
	{
		base.Start();
	}

	// Called once per frame after Update()
	protected override void Update()
	{
		base.Update();

		// With no material there is nothing to scroll, so the component switches itself off
		// instead of checking every frame.
		if(_mat == null)
		{
			this.enabled = false;
			return;
		}

		// Scroll speed is in UV units per second. Example: 0.1 × 1 scrolls one full tile every 10
		// s.
		_mat.mainTextureOffset += DeltaOffset * SpeedMultiplier * Time.deltaTime;
	}

	// Called during a physics frame
	protected override void FixedUpdate()
	{
		base.FixedUpdate();
	}

	// called every frame after everything else is done! Use this for camera
	protected override void LateUpdate()
	{
		base.LateUpdate();
	}

	// Called when script gets enabled ( also before start) and when editor recompiles
	protected override void OnEnable()
	{
		base.OnEnable();
	}

	// Called when script gets disabled
	protected override void OnDisable()
	{
		base.OnDisable();
	}

	// Called when the object is destroyed: the material instance made in Awake goes with it
	protected void OnDestroy()
	{
		Destroy(_mat);
	}

	// Call order : Awake() - OnEnable() - Reset() - Start()

	//-----------------------------------------------------------------------------
	// Purpose: Debug inputs
	//-----------------------------------------------------------------------------
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
}
