/*
 * Shows one character state as a tweening percentage gauge and, when a living character is
 * attached, an arrow for how the character's current slot affects that state. Every Init overload
 * ends in Init(float), which feeds the base gauge and then sets up the arrow. The
 * Init(CharacterEntity) overloads store the character. A later Init(float) or Init(float, string)
 * call still uses that stored character for the arrow and the tooltip. SetGaugeValue runs on every
 * Value change and recolors the label and the bar from the value table.
 */
using UnityEngine;

/// <summary>
/// This tweenin' gauge is updating itself automatically with the values of a CharacterEntity state
/// </summary>
public class CharacterStateGauge : GenericTweeningGauge
{
	/// <summary>
	/// The state key used to look up the display name, the character's value, the slot impact and
	/// the tooltip text; it must be set before Init(float) runs.
	/// </summary>
	public string StateId;

	#region Simple Editor-Set Variables
	[SerializeField] protected DataValueToColorTable _colorsForValues;
	[SerializeField] protected UISprite SkullSprt;
	[SerializeField] protected GameObject _arrowContainerGo;
	[SerializeField] protected UISprite _arrowSprt;
	/// <summary>
	/// Index 0 colors a positive impact and index 1 a negative one, so the array needs at least two
	/// entries.
	/// </summary>
	[SerializeField] protected Color[] _colorsForArrows = new Color[2]; // 0=pos, 1=neg
	#endregion

	protected CharacterEntity _character;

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
	/// <summary>
	/// Overriden Init for CharacterEntity states
	/// </summary>
	/// <param name="val"></param>
	public void Init(float val)
	{
		// Both the value and the maximum are floored, and the minimum is always 0. For example, a
		// value of 73.9 is shown as 73.
		Init(DataLookup.GetStateName(StateId), Mathf.FloorToInt(val), Mathf.FloorToInt(CharacterState.__MAX_VALUE), 0);

		// Without an arrow sprite the arrow logic is skipped. Without a character, or with a dead
		// one, the arrow is hidden.
		if (_arrowSprt != null)
		if (_character == null || _character._IsDead)
			_arrowSprt.gameObject.SetActive(false);
		else
		{
			CampEntitySlot.S_Impact[] statesImpactList = _character.CurrentSlot._ImpactOnStates;
			bool arrowSet = false;
			if (statesImpactList != null)
			{
				for (int i = 0; i < statesImpactList.Length; i++)
				{
					// Only the first impact entry whose Name equals StateId is used. If there is
					// no match, or the list is null, the arrow is hidden.
					if (statesImpactList[i].Name == StateId)
					{
						SetArrow(statesImpactList[i].Impact);
						arrowSet = true;
						break;
					}
				}
			}
			if (!arrowSet)
				SetArrow(CampEntitySlot.E_Impact.None);
		}
	}

	public void Init(float val, string stateId)
	{
		StateId = stateId;
		Init(val);
	}

	/// <summary>
	/// Init-er used with characters, in the CharacterDetailedInfo
	/// </summary>
	/// <param name="character"></param>
	public void Init(CharacterEntity character)
	{
		if (character == null)
			return;

		_character = character;
		Init(character.GetStateValueFromId(StateId));
	}

	/// <summary>
	/// Init-er used with characters, in the InspectPopup
	/// </summary>
	/// <param name="character"></param>
	/// <param name="stateId"></param>
	public void Init(CharacterEntity character, string stateId)
	{
		StateId = stateId;
		Init(character);
	}

	protected override void SetGaugeValue()
	{
		base.SetGaugeValue();

		// The label and the bar foreground always share the color that the table picks for the
		// current value.
		ValueLbl.color = _colorsForValues.GetColorForValue(_value);
		Gauge.foregroundWidget.color = ValueLbl.color;
		// The skull shows only while the value falls in the last band of the color table.
		SkullSprt.gameObject.SetActive(_colorsForValues.IsLastOfTable(_value));
	}

	//===============================================
	protected void SetArrow(CampEntitySlot.E_Impact impact)
	{
		if (impact == CampEntitySlot.E_Impact.None)
			_arrowSprt.gameObject.SetActive(false);
		else
		{
			if (impact == CampEntitySlot.E_Impact.Positive)
			{
				// A positive impact turns the arrow container by 180 degrees. Every other non-None
				// impact uses the unrotated container and the second arrow color.
				_arrowContainerGo.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
				_arrowSprt.color = _colorsForArrows[0];
			}
			else
			{
				_arrowContainerGo.transform.localRotation = Quaternion.identity;
				_arrowSprt.color = _colorsForArrows[1];
			}

			_arrowSprt.gameObject.SetActive(true);
		}
	}
	#endregion

	//===============================================
	#region Callbacks
	private void OnTooltip(bool show)
	{
		// Passing null hides the tooltip; this also happens when no character was given.
		if (show && _character != null)
			UITooltip.ShowText(_character.GetStateTooltipText(StateId));
		else
			UITooltip.ShowText(null);
	}
	#endregion
}
