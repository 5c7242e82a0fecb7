using UnityEngine;

/// <summary>
/// Shows the name of the hovered or selected entity, or of the hovered camp entity slot, above it
/// </summary>
public class EntityHighligther : TPSingleton<EntityHighligther>
{
	#region Public properties

	/// <summary>
	/// Label in NGUI space (child of a panel centered on the screen)
	/// </summary>
	public UILabel EntityNameLbl;

	public CampEntitySlot _HoveredCampEntitySlot { get; protected set; }

	protected Entity _hoveredEntity;
	protected Entity _selectedEntity;
	protected bool _hoverHidden;

	#endregion

	#region Unity events

	protected override void LateUpdate()
	{
		base.LateUpdate();

		// Follow the target while the camera scrolls
		Refresh();
	}

	#endregion

	#region Highlight

	public void Hover(Entity entity)
	{
		_hoveredEntity = entity;
		Refresh();
	}

	public void HoverCampEntitySlot(CampEntitySlot slot)
	{
		_HoveredCampEntitySlot = slot;
		Refresh();
	}

	/// <summary>
	/// Keep the name displayed on the given entity (null to unselect)
	/// </summary>
	public void Select(Entity entity)
	{
		_selectedEntity = entity;
		Refresh();
	}

	/// <summary>
	/// Hide the name while the camera scrolls
	/// </summary>
	public void HideHover(bool hide)
	{
		_hoverHidden = hide;
		Refresh();
	}

	/// <summary>
	/// A hovered camp slot takes priority over any entity. Hiding the hover also hides a selected
	/// entity's name, and an inactive entity shows no label.
	/// </summary>
	protected void Refresh()
	{
		// The selected entity takes priority over the hovered one.
		Entity entity = (_selectedEntity != null ? _selectedEntity : _hoveredEntity);

		if (_HoveredCampEntitySlot != null && !_hoverHidden)
		{
			EntityNameLbl.text = _HoveredCampEntitySlot._Name;
			EntityNameLbl.transform.localPosition = _HoveredCampEntitySlot.GetTop(true, true);
		}
		else if (entity != null && !_hoverHidden && entity.gameObject.activeInHierarchy)
		{
			EntityNameLbl.text = entity._Name;
			EntityNameLbl.transform.localPosition = entity.GetTop(true, true);
		}
		else
		{
			EntityNameLbl.gameObject.SetActive(false);
			return;
		}

		// Only reached when one of the branches above has set the text and the position.
		EntityNameLbl.gameObject.SetActive(true);
	}

	#endregion
}
