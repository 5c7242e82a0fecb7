/*
 * A camp slot sprite that one character can be assigned to, registering itself with the slots
 * manager when it awakes. Hover and drag callbacks switch its halo and circle between normal and
 * hover looks, tell the highlighter which slot is hovered, and ask the owning entity to refresh
 * its HUD. Read-only properties pass pose, direction, scale, depth and masking layer to whatever
 * places the assigned character. On enable, an arrow child is shown only during a tutorial quest
 * whose id is listed for this slot.
 */
using UnityEngine;
using System;

public class CampEntitySlot : TPBehavior {

	#region Type definitions.

	public enum E_Impact {

		/// <summary>
		/// Positive takes the next value after None, so the three values are -1, 0 and 1.
		/// </summary>
		Negative = -1,
		None = 0,
		Positive
	}

	[System.Serializable]
	public struct S_Impact {

		public string Name;
		public E_Impact Impact;

		public S_Impact(string name, E_Impact impact = E_Impact.None) {

			Name = name;
			Impact = impact;
		}
	}

	[System.Serializable]
	public class CampEntitySlotDebug {

	} // class CampEntitySlotDebug.

	#endregion

	#region Member variables.
	
	public string Name = "Placeholder Name";
	[SerializeField]
	protected string _locId = string.Empty;
	[SerializeField]
	protected Vector2 _nameDisplayOffset = new Vector2(0.0f, 50.0f);
	[SerializeField]
	protected int _contentDisplayLayer;
	[SerializeField]
	protected E_CharacterPose _characterPose;
	[SerializeField]
	protected E_CharacterDirection _characterDirection;
	[SerializeField]
	protected string[] _activateArrowOnQuestIds;

	[SerializeField]
	
	protected Vector3 _haloScaleNormal = new Vector3(1.0f, 0.5f, 1.0f);
	[SerializeField]
	protected Vector3 _haloScaleOnHover = new Vector3(1.5f, 0.75f, 1.0f);
	[SerializeField]
	protected Color _haloColorNormal = new Color(1.0f, 1.0f, 1.0f, 0.5f);
	[SerializeField]
	protected Color _haloColorOnHover = new Color(1.0f, 1.0f, 1.0f, 1.0f);

	[SerializeField]
	
	protected Color _circleColorNormal = new Color(1.0f, 1.0f, 1.0f, 0.5f);
	[SerializeField]
	protected Color _circleColorOnHover = new Color(1.0f, 1.0f, 1.0f, 1.0f);

	[SerializeField]
	protected float _characterScale = 1.0f;
	[SerializeField]
	protected E_MaskingType _maskingType;

	/// <summary>
	/// The five default state entries all start with no impact until set in the inspector.
	/// </summary>
	[SerializeField]
	protected S_Impact[] _impactOnStates = new S_Impact[] {

		new S_Impact("Hunger"),
		new S_Impact("Fatigue"),
		new S_Impact("Sickness"),
		new S_Impact("Injury"),
		new S_Impact("Depression")
	};

	public S_Impact[] _ImpactOnStates {

		get {

			return _impactOnStates;
		}
	}

	[SerializeField]
	protected SpriteRenderer _iconRenderer;
	[SerializeField]
	protected SpriteRenderer _haloRenderer;
	[SerializeField]
	protected SpriteRenderer _circleRenderer;
	[SerializeField]
	protected S_Impact[] _impactOnSkills;

	public S_Impact[] _ImpactOnSkills {

		get {

			return _impactOnSkills;
		}
	}

	public CampEntity OwnerEntity {

		get;
		set;
	}
	
	protected CharacterEntity _assignedCharacter;
	protected SpriteRenderer _spriteRenderer;
	protected SpriteRenderer _arrowRenderer;

	#endregion

	#region MonoBehaviour functions.

	protected override void Awake() {
		
		base.Awake();
		
		_spriteRenderer = GetComponent<SpriteRenderer>();
		// This needs a child named Arrow; if there is none, FindChild returns null and the
		// GetComponent call throws.
		_arrowRenderer = _transform.FindChild("Arrow").GetComponent<SpriteRenderer>();
		_arrowRenderer.enabled = false;
		
		// Accessing CampEntitiesSlotsManager singleton in Awake, to be sure it is created before adding the current slot.
		TPSingleton<CampEntitiesSlotsManager>.Get().AddSlot(this);
		
		// This runs through the setter, which calls OwnerEntity, so OwnerEntity must already be
		// set before this Awake runs.
		AssignedCharacter = null;
		
		// The halo starts in its normal look so that hover-out later restores the same values.
		_haloRenderer.transform.localScale = _haloScaleNormal;
		_haloRenderer.color = _haloColorNormal;
	}

	protected override void Start() {
		
		base.Start();
	}
	
	protected override void Update() {

		base.Update();
	}

	protected override void FixedUpdate() {
		
		base.FixedUpdate();
	}

	protected override void LateUpdate() {
		
		base.LateUpdate();
	}

	protected override void OnEnable() {
		
		base.OnEnable();
		
		if (TPSingleton<QuestManager>.Get()._IsCurrentQuestTuto) {
			
			// Array.Find returns the matching id or null, so a match turns the arrow on; the id
			// array must not be null, or Array.Find throws.
			if (Array.Find(_activateArrowOnQuestIds, (string id) => { return (id == TPSingleton<QuestManager>.Get()._CurrentQuestId); }) != null) {
				
				DisplayArrow(true);
			}
			else {
				
				DisplayArrow(false);
			}
		}
		else {

			DisplayArrow(false);
		}
	}

	protected override void OnDisable() {
		
		base.OnDisable();
	}
	
	#endregion
	
	#region Member functions.
	
	public CharacterEntity AssignedCharacter {
		get {
			
			return _assignedCharacter;
		}
		
		set {

			// A character cannot replace another one directly. The slot must be cleared with null
			// first. An empty slot accepts any value, and clearing always passes. Every accepted
			// change notifies the owner, even null onto null.
			if (_assignedCharacter != null && value != null) {
				
				return;
			}

			_assignedCharacter = value;
			OwnerEntity.OnCharacterAssigned(_assignedCharacter);
		}
	}
	
	public Vector2 GetTop(bool nguiSpace = false, bool addDisplayOffset = false) {
		
		// This offsets the sprite's position by its height times one minus the pivot's y. For
		// example, a height of 2 with a pivot y of 0.5 adds 1 and reaches the top edge, which is
		// then turned into viewport coordinates between 0 and 1.
		Vector2 top = (Vector2)Camera.main.WorldToViewportPoint(_spriteRenderer.transform.position + new Vector3(0.0f, _spriteRenderer.bounds.size.y * (1.0f - _spriteRenderer.sprite.GetSpritePivot().y), 0.0f));
		
		if (nguiSpace) {
			
			top = TPSingleton<Logic>.Get().ViewportToNGUISpace(top);
		}

		if (addDisplayOffset) {
			
			// The offset is added after the optional NGUI conversion, so it applies in whichever
			// space was returned.
			top += _nameDisplayOffset;
		}
		
		return top;
	}

	public int ContentDisplayLayer {
		get {
			
			return _contentDisplayLayer;
		}
	}

	/// <summary>
	/// Turns the visuals, collider and this component on or off together; the arrow renderer is
	/// left as it is.
	/// </summary>
	public void Enable(bool enable) {
		
		_spriteRenderer.enabled = enable;
		_haloRenderer.enabled = enable;
		_circleRenderer.enabled = enable;
		collider2D.enabled = enable;
		
		enabled = enable;
	}

	public E_CharacterPose _CharacterPose {
		get {
			
			return _characterPose;
		}
	}
	
	public E_CharacterDirection _CharacterDirection {
		get {
			
			return _characterDirection;
		}
	}
	
	public Vector3 _CharacterScale {
		get {
			
			return new Vector3(_characterScale, _characterScale, _characterScale);
		}
	}
	
	public float _CharacterZPos {
		get {
			
			// Each layer of difference moves the character 0.075 along z. For example, layer 5
			// against an owner sorting order of 3 gives -0.15.
			return -0.075f * (ContentDisplayLayer - OwnerEntity.OptionalRefSpriteRenderer.sortingOrder);
		}
	}
	
	public E_MaskingType _MaskingType {
		get {
			
			return _maskingType;
		}
	}
	
	public int _MaskingLayer {
		get {
			
			// A masking layer exists only while a character is assigned and the masking type is
			// FullMask or MaskBlocker; every other case gives -1.
			if (_assignedCharacter != null) {
				
				if (_MaskingType == E_MaskingType.FullMask) {
					
					return Constants.__LAYER_LUT_MASK_FULL;
				}
				else if (_MaskingType == E_MaskingType.MaskBlocker) {
					
					return Constants.__LAYER_LUT_MASK_BLOCKER;
				}
			}

			return -1;
		}
	}

	public string _Id {

		get {

			// Built from the owner's name and this slot's index in the owner's Slots, such as
			// "Tent|2". If the slot is not in that list, the index is -1.
			return string.Format("{0}|{1}", OwnerEntity.name, OwnerEntity.Slots.FindIndex((CampEntitySlot slot) => { return (slot == this); }));
		}
	}

	public string _Name {

		get {

			// With no localization id, this falls back to the owning entity's action name.
			return (string.IsNullOrEmpty(_locId) ? OwnerEntity._ActionName : Localization.Get(_locId));
		}
	}

	public void DisplayArrow(bool display) {

		if (_arrowRenderer != null) {

			_arrowRenderer.enabled = display;
		}
	}

	#endregion

	#region NGUI callbacks.

	public void OnHoverOver() {

		OnHover(true);
	}

	public void OnHoverOut() {

		OnHover(false);
	}

	public void OnHover(bool isOver) {
		
		if (isOver) {
			
			// The highlighter receives this slot on hover-in and null on hover-out, so only one
			// slot is reported as hovered at a time.
			TPSingleton<EntityHighligther>.Get().HoverCampEntitySlot(this);

			// Halo.
			_haloRenderer.transform.localScale = _haloScaleOnHover;
			_haloRenderer.color = _haloColorOnHover;
			// Circle.
			_circleRenderer.color = _circleColorOnHover;
		}
		else {
			
			TPSingleton<EntityHighligther>.Get().HoverCampEntitySlot(null);

			// Halo.
			_haloRenderer.transform.localScale = _haloScaleNormal;
			_haloRenderer.color = _haloColorNormal;
			// Circle.
			_circleRenderer.color = _circleColorNormal;
		}
		
		OwnerEntity.ForceHUDSlotsDraggedCharInfoRefresh();
	}
	
	public void OnDragOver() {
		
		if (_extendedDebug.Logs) {
			
			TPDebug.Log("OnDragOver", this);
		}

		// Dragging over a slot looks and behaves exactly like hovering it.
		OnHoverOver();
	}
	
	public void OnDragOut() {
		
		if (_extendedDebug.Logs) {
			
			TPDebug.Log("OnDragOut", this);
		}
		
		OnHoverOut();
	}
	
	public void OnClick() {
		
		if (_extendedDebug.Logs) {
			
			TPDebug.Log("OnClick", this);
		}

		// In picking mode, a click stops the picking character's simulated drag and resets this
		// slot's hover visuals.
		if (TPSingleton<CampEntitiesSlotsManager>.Get()._SlotPickingMode) {
		
			TPSingleton<CampEntitiesSlotsManager>.Get()._SlotPickingCharacter.SimulateDrag = false;
			OnHoverOut();
		}
	}

	public void OnDragStart() {
		
		if (_extendedDebug.Logs) {
			
			TPDebug.Log("OnDragStart", this);
		}

		// Starting a drag on a slot is handled exactly as a click.
		OnClick();
	}

	#endregion

	#region Debug.

	protected override void DebugInputs() {
		
		base.DebugInputs();
	}

	#endregion

} // class CampEntitySlot.
