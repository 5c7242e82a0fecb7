/*
 * Immutable craft recipe with research and craft difficulty, required materials and the target it
 * produces, plus localized texts keyed on _LocId. DataInventoryEntry is the serializable item-id
 * and quantity pair used for the materials.
 */
using System;
using UnityEngine;

public class DataCraftableElem
{
	public readonly string _SpriteName;
	public readonly int _ResearchDifficulty;
	public readonly int _CraftDifficulty;
	public readonly DataInventoryEntry[] _CraftMaterials;
	public readonly E_CraftTargetType _Type;
	public readonly string _TargetId;
	/// <summary>
	/// The initializer runs before the constructor, which always overwrites it with locId.
	/// </summary>
	public readonly string _LocId = "Item";
	
	public DataCraftableElem (string locId, string spriteName, int researchDifficulty, int craftDifficulty, E_CraftTargetType type, string targetId, DataInventoryEntry[] craftMaterials)
	{
		_LocId = locId;
		_SpriteName = spriteName;
		_ResearchDifficulty = researchDifficulty;
		_CraftDifficulty = craftDifficulty;
		_CraftMaterials = craftMaterials;
		_Type = type;
		_TargetId = targetId;
	}
	
	/// <summary>
	/// Each text property builds its key from a prefix plus _LocId, so one id covers the name and
	/// both descriptions.
	/// </summary>
	public string _Name
	{ get {	return Localization.Get ("Craftable_Name_" + _LocId); } }
	public string _ResearchDesc
	{ get {	return Localization.Get ("Craftable_ResearchDesc_" + _LocId); } }
	public string _CraftDesc
	{ get {	return Localization.Get ("Craftable_CraftDesc_" + _LocId); } }
}

[Serializable]
public class DataInventoryEntry
{
	public string ItemId;
	public int Quantity;

	/// <summary>
	/// Parameterless constructor for serialization; it leaves a placeholder id and a zero quantity.
	/// </summary>
	public DataInventoryEntry ()
	{
		ItemId = "TBD";
		Quantity = 0;
	}

	public DataInventoryEntry (string itemId, int quantity)
	{
		ItemId = itemId;
		Quantity = quantity;
	}
}
