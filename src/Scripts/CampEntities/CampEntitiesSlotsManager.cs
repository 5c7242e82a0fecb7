using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds every camp entity slot: in slot picking mode (a character dragged or picked up), the slots are shown and can be dropped on
/// </summary>
public class CampEntitiesSlotsManager : TPSingleton<CampEntitiesSlotsManager>
{
	#region Public properties

	public bool _SlotPickingMode { get; protected set; }
	public CharacterEntity _SlotPickingCharacter { get; protected set; }

	protected List<CampEntitySlot> _slots = new List<CampEntitySlot>();

	#endregion

	#region Slots

	public void AddSlot(CampEntitySlot slot)
	{
		_slots.Add(slot);

		slot.Enable(_SlotPickingMode);
	}

	/// <summary>
	/// Enter slot picking mode for the given character, or leave it if null
	/// </summary>
	public void EnableCharacterSlotPickingMode(CharacterEntity character)
	{
		if (_extendedDebug.Logs)
		{
			TPDebug.Log(string.Format("Slot picking mode for {0}", (character != null ? character.name : "nobody")), this);
		}

		_SlotPickingCharacter = character;
		_SlotPickingMode = (character != null);

		if (_SlotPickingMode)
		{
			TPSingleton<EntityHighligther>.Get().Hover(null);
		}
		else
		{
			TPSingleton<EntityHighligther>.Get().HoverCampEntitySlot(null);
		}

		for (int i = 0; i < _slots.Count; i++)
		{
			// Destroyed with their entity
			if (_slots[i] == null)
			{
				continue;
			}

			_slots[i].Enable(_SlotPickingMode);

			if (!_SlotPickingMode)
			{
				_slots[i].DisplayArrow(false);

				// Back the HUD hidden while the character was hovered, whichever slot it went to
				_slots[i].OwnerEntity.DisplayHudInfo(true);
			}
		}
	}

	#endregion
}
