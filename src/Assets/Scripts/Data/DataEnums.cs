// Enums of the game's data, with the values the scripts name.

// CAction
public enum E_CActionConditionType
{
	None,
	Flag,
	CharacterStateValue,
	ItemInInventory
}

public enum E_CActionIntermediaryPopup
{
	None,
	ActorsChoice,
	Crafting,
	ItemSelection
}

public enum E_CActionResultDisplayType
{
	Nothing,
	NumericResult,
	ProgressGauge
}

// Characters & camp slots (E_CharacterPose indexes CharacterEntity.PosesGOs)
public enum E_CharacterPose
{
	Error		= -1,
	Standing	= 0
}

public enum E_CharacterDirection
{
	Right,
	Left
}

public enum E_MaskingType
{
	None,
	FullMask,
	MaskBlocker
}

// Skills
public enum E_SkillCategory
{
	Physical,
	Intelligence,
	Utility,
	Food
}

public enum E_SkillType
{
	Fixed,
	Learnable
}

// Items & crafting
public enum E_ItemType
{
	Usable,
	Weapon,
	Material,
	Food
}

public enum E_ItemPopupType
{
	Error		= -1,
	UseItem		= 0,
	EquipItem
}

public enum E_CraftTargetType
{
	Flag,
	Item
}

// Rooms (also names the room templates "Prefabs/RoomsTemplates/Room_{type}_{severity}")
public enum E_RoomType
{
	Error		= -1,
	None		= 0,
	Void,
	Camp,
	Jungle
}
