/*
 * Scrolls a cloud texture sideways across the UI at a random speed. When it passes the screen
 * edge, it wraps back to just off the opposite side with a new speed and a new alpha tween phase.
 * Awake makes the speed range positive, finds the parent UIRoot and calls Init. Init sets the
 * pivot and the start x, then rerolls speed and alpha. Only the first Init picks a random start
 * point; later calls place the cloud fully off screen.
 */
using UnityEngine;

public class MenuCloudsAnim : TPBehavior {

	// Inspector fields
	[SerializeField]
	protected bool _goingLeftToRight = true;
	[SerializeField]
	protected UITexture _texture;
	[SerializeField]
	protected UnityEngine.Vector2 _speedRange = new UnityEngine.Vector2(2,50);
	[SerializeField]
	protected TweenAlpha _alphaTweener;

	// Runtime fields
	private bool _randomStartPos = true;
	private Vector3 _motion;

	// Links
	protected UIRoot _uiRoot;


	#region TPBehavior
	protected override void Awake()
	{
		base.Awake();

		// Both bounds are made positive, so direction comes only from _goingLeftToRight, whose
		// sign RandomVelocity applies.
		_speedRange = new UnityEngine.Vector2(Mathf.Abs(_speedRange.x), Mathf.Abs(_speedRange.y));

		_uiRoot = NGUITools.FindInParents<UIRoot>(gameObject);

		Init();
	}


	protected override void Start()
	{
		base.Start();

		RandomVelocity();
	}


	protected override void Update()
	{
		base.Update();

		transform.localPosition += _motion * Time.deltaTime;

		// The edge is half the UIRoot manual width from the centre. For example, a width of 1024
		// wraps a rightward cloud at x >= 512.
		if(_goingLeftToRight ? transform.localPosition.x >= _screenWidth*0.5f : transform.localPosition.x <= -_screenWidth*0.5f) {
			Init();
		}
	}

	protected override void FixedUpdate() {
		base.FixedUpdate();
	}

	protected override void LateUpdate() {
		base.LateUpdate();
	}

	protected override void OnEnable() {
		base.OnEnable();
	}

	protected override void OnDisable() {
		base.OnDisable();
	}

	#endregion


	#region Accessors
	/// <summary>
	/// Reads UIRoot manualWidth as the screen width in UI units, so Awake must have found a UIRoot
	/// first.
	/// </summary>
	private int _screenWidth {
		get {
			return _uiRoot.manualWidth;
		}
	}
	#endregion

	#region Public
	public override void Init() {
		
		base.Init();
		
		// The pivot sits on the trailing edge, so the wrap test in Update fires only after the
		// whole texture has left the screen.
		_texture.pivot = (_goingLeftToRight ? UIWidget.Pivot.Left : UIWidget.Pivot.Right);
		
		float x;
		if(_randomStartPos) {
			// For the first placement only, x is random between 0 and texture width plus half the
			// screen, mirrored for direction. With width 200 and screen 1024, a rightward cloud
			// starts in -712..0, so some clouds begin already visible.
			x = Random.Range(0, _texture.width + _screenWidth * 0.5f) * (_goingLeftToRight ? -1 : 1);
			_randomStartPos = false;
		}else{
			// x is exactly texture width plus half the screen on the entry side, so the cloud
			// re-enters from fully hidden.
			x = (_texture.width + _screenWidth * 0.5f) * (_goingLeftToRight ? -1 : 1);
		}

		transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);

		RandomVelocity();

		RandomAlphaTweenFactor();
	}


	public void RandomVelocity()
	{
		_motion = new Vector3(Random.Range(_speedRange.x, _speedRange.y) * (_goingLeftToRight ? 1 : -1), 0, 0);
	}

	public void RandomAlphaTweenFactor()
	{
		// A random tweenFactor in 0..1 puts each cloud's fade at a different phase.
		_alphaTweener.tweenFactor = Random.Range(0.0f, 1.0f);
	}
	#endregion

	#region Protected & Private
	#endregion


	#region Debug
	[System.Serializable]
	public class MenuCloudsAnimDebug
	{
		public MenuCloudsAnimDebug() {}
	}
	public MenuCloudsAnimDebug CustomDebug;


	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion
}
