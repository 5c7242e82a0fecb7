/*
 * Immutable item definition: type, sprite and a localization id from which the name, description
 * and effects texts are looked up with the Item_Name_, Item_Desc_ and Item_Effects_ prefixes.
 */
using UnityEngine;

public class DataItem
{
	public readonly E_ItemType _Type;
	public readonly string _SpriteName;

	protected readonly string _locId = "Item";
	
	public DataItem (string locId, E_ItemType type, string spriteName)
	{
		_locId = locId;
		_Type = type;
		_SpriteName = spriteName;
	}
	
	public string _Name
	{ get {	return Localization.Get ("Item_Name_" + _locId); } }
	public string _Description
	{ get {	return Localization.Get ("Item_Desc_" + _locId); } }
	public string _Effects
	{ get {	return Localization.Get ("Item_Effects_" + _locId); } }
}
