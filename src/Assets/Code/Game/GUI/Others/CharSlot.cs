/*
 * A slot that holds at most one character and shows that character's portrait. A slot that must
 * not be empty, and has neither an index nor a character, takes its zero-based CharIndex from the
 * number at the end of its object name. Fill places, replaces or clears the character according to
 * the slot's occupancy rules. The static AssignCharacterToNonNullableSlots gives a character to
 * every empty, must-fill slot in the scene whose index matches.
 */
using UnityEngine;
using System;

public class CharSlot : TPBehavior 
{
	#region Custom Debug
	public CharSlotDebug CustomDebug;
    [System.Serializable]
    public class CharSlotDebug
    {
    }
	#endregion Custom Debug

	#region Data
    /// <summary>
    /// -1 means no index. Start may derive one, and AssignCharacterToNonNullableSlots matches
    /// against the zero-based value.
    /// </summary>
    public int CharIndex = -1;
    public CharacterEntity AssignedChar;
    public bool CanBeEmpty;
    public UISprite PortraitSprite;
    public UISprite IsAssignedSprite;
    public UILabel ApValueLbl;
    public UILabel SkillValueLbl;

    private UIButton _button;
    #endregion Data

    #region Engine-Level
	#region Awake / Start / Update / FixedUpdate / LateUpdate / OnEnable / OnDisable
    /// <summary>
    /// Shared by all slots, with the error color meaning "not read yet". The first slot that wakes
    /// with an AP label stores that label's color, and later slots keep it.
    /// </summary>
    private static Color __ApLblEnabledColor = TPHelpers.__COLOR_ERROR;
    protected override void Awake()
    {
        base.Awake();

        _button = GetComponent<UIButton>();

        if (__ApLblEnabledColor == TPHelpers.__COLOR_ERROR && ApValueLbl != null)
            __ApLblEnabledColor = ApValueLbl.color;
    }
    protected override void Start()
	{
		base.Start();

        //set autonomous char index
        if (!CanBeEmpty && CharIndex == -1 && AssignedChar == null)
        {
            // Uses the last underscore-separated part of the name; "Char_3" gives 3, which the
            // decrement below makes 2.
            string[] charIndex = name.Split('_');
            if (!int.TryParse(charIndex[charIndex.Length - 1], out CharIndex))
            {
                TPDebug.LogError("Failed to auto assign a character to this slot base on the name of this gameObject; defaulting to 0.\nsyntax is supposedly \"Char_#\" where # is [1..5].\nNEEDS A FIX!", this);
                // A failed parse falls back to 1, which the decrement turns into index 0.
                CharIndex = 1;//yaays 1 indexed arrays :|
            }

            CharIndex--;//more conveniently 0 indexed :)
        }

        // For a CanBeEmpty slot this passes the current character, which Fill treats as a toggle,
        // so the slot starts empty. Other slots show their preset character or stay empty.
        Fill(AssignedChar);

        if (IsAssignedSprite != null)
            IsAssignedSprite.enabled = false;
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
	#endregion Awake / Start / Update / FixedUpdate / LateUpdate / OnEnable / OnDisable
    
    #region Util Functions
    public bool Fill(CharacterEntity character)
    {
        // An occupied slot refuses a different non-null character and returns false, so it must be
        // emptied before it takes someone else.
        if (character != AssignedChar && character != null && AssignedChar != null)
            return false;

        // Filling a CanBeEmpty slot with its own character empties it. Passing null empties any
        // slot, because null then goes straight into AssignedChar.
        if (character == AssignedChar && CanBeEmpty)
            character = null;

        AssignedChar = character;

        if (_extendedDebug.Logs)
            TPDebug.Log(string.Format("Newly assigned char is {0}", character != null ? character._Name : "Empty"), this);

        if (AssignedChar != null)
        {
            PortraitSprite.spriteName = AssignedChar._Portrait;
            PortraitSprite.gameObject.SetActive(true);
        }
        else
        {
            PortraitSprite.gameObject.SetActive(false);
        }

        return true;
    }
    public void UpdateLabels(CAction action)
    {
        if (SkillValueLbl != null)
        {
            // Shows the skill name, then the base value, then the modified value in brackets, e.g.
            // "Skill: 5 (7)". It needs a skill on the action and an assigned character.
            SkillValueLbl.text = string.Format("{0}: {1:f0} ({2:f0})", action.SkillToCheck._Name, AssignedChar.GetSkillOriginalValue(action.SkillToCheck.name, false), AssignedChar.GetSkillModifiedValue(action.SkillToCheck.name, false));
        }
    }
    public bool _IsCharAssignedToASlot
    {
        get
        {
            // Only reads the sprite's enabled flag, which Start switches off.
            return IsAssignedSprite != null && IsAssignedSprite.enabled;
        }
    }
    public bool _IsEnabled
    {
        get
        {
            return _button != null && _button.isEnabled;
        }
        set
        {
            if (_button == null)
                return;

            _button.isEnabled = value;
        }
    }
    
    public static void AssignCharacterToNonNullableSlots(CharacterEntity character, int index)
    {
        CharSlot[] slots = FindObjectsOfType<CharSlot>();
        // Matches slots that must not be empty, are currently empty and have this zero-based
        // index. Every match gets the character, so one character can fill several slots, and Fill
        // on an empty slot always succeeds. FindObjectsOfType skips inactive objects.
        CharSlot[] possibleResults = Array.FindAll<CharSlot>(slots, (slot) => { return !slot.CanBeEmpty && slot.AssignedChar == null && slot.CharIndex == index; });

        for (int i = 0; i < possibleResults.Length; i++)
			possibleResults[i].Fill(character);
    }
    #endregion Util Functions

    #region Debug Info
    protected override void DebugInputs() { base.DebugInputs(); }
    #endregion Debug Info
	#endregion Engine-Level
}
