using UnityEngine;

/// <summary>
/// Counter badge: hidden when the value is zero, shown with the amount otherwise.
/// </summary>
public class Notification : TPBehavior
{
	[System.Serializable]
	public class NotificationDebug
	{
	}


	public UILabel AmountLbl = null;

	[SerializeField] protected UISprite _sprt = null;
	[SerializeField] protected UITweener _tweener = null;

	private bool _isEnabled = false;

	public NotificationDebug CustomDebug;
	[SerializeField] protected Color _enabledColor = Color.white, _disabledColor = Color.white;



	/*******************
	 * TP METHODS
	*********************/
#region Core methods

	/// <summary> Called before Start(), never called again </summary>
	protected override void Awake()
	{
		base.Awake();

		// Starts hidden until a positive value is set.
		Setup(0);
	}

	/// <summary> Called upon scene start, just once </summary>
	protected override void Start()
	{
		base.Start();
	}

	/// <summary> Called every frame </summary>
	protected override void Update()
	{
		base.Update();
	}

	/// <summary> Called every fixed update </summary>
	protected override void FixedUpdate()
	{
		base.FixedUpdate();
	}

	/// <summary> Called every frame, after Update </summary>
	protected override void LateUpdate()
	{
		base.LateUpdate();
	}

	/// <summary> Called every time the component becomes Enabled </summary>
	protected override void OnEnable()
	{
		base.OnEnable();
	}

	/// <summary> Called every time the component becomes Disabled </summary>
	protected override void OnDisable()
	{
		base.OnDisable();
	}

#endregion


	public int _Value { get; protected set; }

	/// <summary>
	/// Negative values are clamped to 0, which hides the object. forceDontEnable shows the count
	/// but leaves it in the disabled look.
	/// </summary>
	public void Setup(int val, bool forceDontEnable = false)
	{
		if (val < 0)
			val = 0;

		_Value = val;

		if (_Value > 0)
		{
			AmountLbl.text = val.ToString();
			gameObject.SetActive(true);

			_IsEnabled = !forceDontEnable;
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Switches the sprite color and the tween together. Either reference may be left unassigned.
	/// </summary>
	public bool _IsEnabled
	{
		get { return _isEnabled; }
		set
		{
			_isEnabled = value;
			if (_isEnabled)
			{
				if (_sprt != null)
					_sprt.color = _enabledColor;

				if (_tweener != null)
					_tweener.enabled = true;
			}
			else
			{
				if (_sprt != null)
					_sprt.color = _disabledColor;

				if (_tweener != null)
					_tweener.enabled = false;
			}
		}
	}



	/*******************
	 * DEBUG METHODS
	*********************/
#region Debug methods

	/// <summary> Called every frame ONLY IF DEBUG </summary>
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

#endregion
}
