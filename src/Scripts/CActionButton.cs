/*
 * A button in the actions popup that represents one CAction. Assigning CAction fills in the name,
 * a use count and an icon, and disables the button when the action's conditions are not met.
 * Clicking the button hides the popup and advances the action to its next step.
 */
using UnityEngine;


public class CActionButton : TPBehavior
{
	#region Serialized variables
	public UILabel Lbl;
	[SerializeField]
	protected UILabel _nbUsesLbl;
	public UISprite Icon;
	public UIButton Button;
	#endregion

	#region Properties
	protected CAction _cAction;
	public CAction CAction
	{
		get {return _cAction;}
		set
		{
			_cAction = value;
			
			Lbl.text = _cAction._Name;
			
			// An action that removes all actions on use always shows "(x1)" in the red
			// destroy-entity color. Other actions show their use count only when it is positive:
			// NbUses 3 gives "(x3)" and 0 gives an empty label.
			if (_cAction.RemoveAllCActionsOnUse)
			{
				_nbUsesLbl.text = "(x1)";
				_nbUsesLbl.color = _colorOnDestroyEntity;
			}
			else
			{
				_nbUsesLbl.text = (_cAction.NbUses>0? string.Format("(x{0})", _cAction.NbUses) : string.Empty);
			}
			
			// An empty icon name falls back to the default action-wheel sprite, and the icon is
			// then resized to the sprite's pixel size.
			Icon.spriteName = (string.IsNullOrEmpty(_cAction.IconSpriteName)? "actionWheel_icon1" : _cAction.IconSpriteName);
			Icon.MakePixelPerfect();
			
			// The setter only ever disables the button; otherwise it keeps the spawned prefab's
			// enabled state, since the popup creates a fresh button for each action.
			if (_cAction==null || !_cAction.AreConditionsMet())
				Button.isEnabled = false;
		}
	}
	#endregion
	
	#region Monobehaviour functions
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
	
	#region Button handlers
	public void OnClick()
	{
		if (CAction!=null)
		{
			TPSingleton<Logic>.Get(false).CActionsPopup.Hide();
			CAction.GoToNextStep();
		}
	}
	#endregion

	#region DEBUG ###################################################################################################################
	[SerializeField]
	protected Color _colorOnDestroyEntity = Color.red;

	#region Debugging inspector variables
	[System.Serializable]
	public class CActionButtonDebug
	{
	}
	public CActionButtonDebug CustomDebug;
	#endregion
	
	#region Debugging
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion
	#endregion DEBUG ################################################################################################################
}
