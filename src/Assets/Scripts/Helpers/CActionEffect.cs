/*
 * A static toolbox of one-step game effects with no state of its own. Each method forwards to a
 * target object or to a TPSingleton such as Logic, Inventory, Crafting or EffectsLog. The effects
 * cover entity activation, room exploration, popups, inventory, water, flags, research, crafting,
 * character stats, effect lists, items, traits, entity kills and the drunk camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class CActionEffect
{
	//------------------------------------------------------------------------
	// Entity and Room
	public static void ActivateEntity(Entity target, bool activate)
	{
		target.gameObject.SetActive(activate);
	}

	public static void ExploreRoom(Room target, float explorationValue)
	{
		// This sets exploration to an absolute value, while AddToRoomExploration shifts it.
		// Neither clamps the result here.
		target.ExploredValue = explorationValue;
	}

	public static void AddToRoomExploration(Room target, float offset)
	{
		target.ExploredValue += offset;
	}

	//------------------------------------------------------------------------
	// Popups
	public static void OpenInventory()
	{
		TPSingleton<Logic>.Get().InventoryPopup.Display();
	}

	public static void OpenMap(bool explorationMode)
	{
		TPSingleton<Logic>.Get().Map.Display(explorationMode);
	}

	public static void OpenWaterSuppliesPopup()
	{
		TPSingleton<Logic>.Get().WaterSuppliesPopup.Display();
	}

	public static void OpenFireIntensityPopup()
	{
		TPSingleton<Logic>.Get().FireCampPopup.Display();
	}

	public static void OpenCharacterSheet(CharacterEntity character)
	{
		TPSingleton<Logic>.Get().CharacterSheetPopup.Display(character, false);
	}


	//------------------------------------------------------------------------
	// Inventory
	public static void GiveItem(string itemId, int quantity)
	{
		// We NEED to put a positive quantity without any controls here because we want to be able to display a negative value in the effect log
		TPSingleton<Inventory>.Get().AddItem(itemId, quantity);
	}

	/// <summary>
	/// Source items are consumed in list order until quantity is reached, and the target then
	/// receives exactly the amount consumed. For example, with sources A (3 held) and B (4 held)
	/// and quantity 5, the method takes 3 of A and 2 of B and gives 5 of the target. If the sources
	/// hold too little, the target gets only what was taken. A non-positive quantity runs no
	/// iterations and adds 0.
	/// </summary>
	public static void TransformItems(List<string> sourceItemIds, string targetItemId, int quantity)
	{
		int itemQuantitySum = 0;
		int itemQuantity;
		for(int i=0; i<sourceItemIds.Count && itemQuantitySum<quantity; i++)
		{
			// The clamp caps each take at both the remaining need and the quantity held, so
			// inventory is never driven below zero by this method.
			itemQuantity = Mathf.Clamp(quantity - itemQuantitySum, 0, TPSingleton<Inventory>.Get().GetItemQuantity(sourceItemIds[i]));

			// Items that are not held are skipped rather than ending the loop.
			if(itemQuantity == 0) continue;

			TPSingleton<Inventory>.Get().AddItem(sourceItemIds[i], -itemQuantity);
			
			itemQuantitySum += itemQuantity;
		}

		TPSingleton<Inventory>.Get().AddItem(targetItemId, itemQuantitySum);
	}


	//------------------------------------------------------------------------
	// Water Supplies
	public static void GiveWaterSupplies(int quantity)
	{
		// We NEED to put a positive quantity without any controls here because we want to be able to display a negative value in the effect log
		TPSingleton<WaterSupplies>.Get().Value += quantity;
	}


	//------------------------------------------------------------------------
	// Misc
	public static void SetFlag(string flagId, bool val)
	{
		// An unknown flag id is ignored silently.
		GameFlag flag = TPSingleton<GameFlags>.Get().GetFlag(flagId);
		if(flag != null)
		{
			flag.value = val;
		}
	}

	public static void AddToResearch(float offset)
	{
		// Research takes an absolute value, so the offset is added to the current research value
		// first.
		TPSingleton<Crafting>.Get().Research(TPSingleton<Crafting>.Get()._CurrentResearchValue + offset);
	}

	public static void AddToRadio()
	{
		TPSingleton<Crafting>.Get().UseRadio();
	}


	public static void AddToCraft(int index, float offset)
	{
		// The index must be valid for _CraftingValues, and the new absolute value is the current
		// one plus the offset.
		TPSingleton<Crafting>.Get().Craft(index, TPSingleton<Crafting>.Get()._CraftingValues[index] + offset);
	}


	//------------------------------------------------------------------------
	// Character state, skills and opinions
	public static void AddToCharacterState(CharacterEntity target, string characterStateId, float valueOffset, bool dontWriteInLog = false)
	{
		target.AddToStateValueFromId(characterStateId, valueOffset, dontWriteInLog);
	}

	public static void AddToCharacterSkill(CharacterEntity target, string characterSkillId, float valueOffset)
	{
		target.AddToSkillValue(characterSkillId, valueOffset);
	}

	public static void AddToCharacterOpinion(CharacterEntity target, string otherCharacterId, float valueOffset)
	{
		target.AddToOpinionValue(otherCharacterId, valueOffset);
	}


	public static void CommonSkillCheckWithEffects(List<CharacterEntity> targets, string characterSkillId, Constants.CharacterTargetsDelegate onSuccess, Constants.CharacterTargetsDelegate onFail)
	{
		CharacterEntity.CommonSkillCheckWithEffects(targets, characterSkillId, onSuccess, onFail);
	}


	//------------------------------------------------------------------------
	// Entity internal values
	public static void AddToEntityIntensity(Entity entity, float intensityOffset)
	{
		// SendMessage calls AddIntensity on any component of the entity's GameObject.
		// DontRequireReceiver keeps entities without such a method from raising an error.
		entity.SendMessage("AddIntensity", intensityOffset, SendMessageOptions.DontRequireReceiver);
	}


	//------------------------------------------------------------------------
	// Combined effects
	public static bool ApplyEffectsList(List<CharacterEntity> targets, string effectsListId)
	{
		// The method returns false when the list id is unknown, otherwise it returns whatever the
		// list's Execute returns.
		DataUsableItemEffectList effects = DataLookup.GetEffectsList(effectsListId);
		if(effects == null)
		{
			TPDebug.LogError(string.Format("No effects found for effectsList with id \"{0}\". Aborting...", effectsListId));
			return false;
		}

		return effects.Execute(targets);
	}


	//------------------------------------------------------------------------
	// Items
	public static void UseItem(CharacterEntity target, string itemId)
	{
		// Check target
		if(target == null)
		{
			TPDebug.LogError(string.Format("Target is null. Aborting..."));
			return;
		}

		// Get Item to use effects
		DataUsableItemEffectList effects = DataLookup.GetEffectsList(itemId);
		if(effects == null)
		{
			TPDebug.LogError(string.Format("No effects found for item {0}. Aborting...", itemId));
			return;
		}

		// Remove 1 of this item from inventory
		GiveItem(itemId, -1);

		// Apply ability effects on target(s)
		List<CharacterEntity> targets = new List<CharacterEntity>();
		targets.Add(target);
		effects.Execute(targets);
	}


	//------------------------------------------------------------------------
	// Items
	public static void EquipItem(CharacterEntity target, string itemId)
	{
		Debug.Log("YOUPLA Item equipped!");
	}


	//------------------------------------------------------------------------
	// Traits
	public static void AddToCharacterTraitXp(CharacterEntity target, float offset)
	{
		target.AddToTraitXp(offset);
	}

	public static void KillEntityInCurrentRoom(string entityId)
	{
		// An id not found in the current room is ignored.
		Entity entity = TPSingleton<Logic>.Get().CurrentRoom.GetEntity(entityId);
		if(entity != null)
		{
			entity.Kill();
		}
	}


	// Set Cam drunk time
	public static void BeDrunk(float duration, bool dontWait = false)
	{
		// Besides the camera effect, a blank line and the localized "LOG_Drunk" entry are written
		// to the effects log.
		TPSingleton<ParallaxScrollingCam>.Get().BeDrunk(duration, dontWait);
		TPSingleton<EffectsLog>.Get().AddEmptyLine();
		TPSingleton<EffectsLog>.Get().AddEntry(Localization.Get("LOG_Drunk"));
	}


	// Character send to camp entity
	public static void SendCharacterToCampEntity(CharacterEntity character, string targetEntityId)
	{
		if(character == null) return;

		character.SendToCampEntity(targetEntityId);
	}
}
