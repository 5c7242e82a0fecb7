using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	const string __FACES_PATH = "Prefabs/Interface/Dialogs/Faces/";

	// Skill values in the order of GameAssets.__Skills: Agility, Strength, Constitution, Fighting, Stealth, Intelligence, Knowledge,
	// Discussion, Medecine, Crafting, Exploration, Scavenging, Harvesting, Hunting, Fishing, Cooking.
	static readonly float[][] __CHARACTER_SKILLS =
	{
		new float[] { 50, 55, 55, 45, 40, 60, 55, 60, 30, 45, 55, 40, 35, 40, 35, 30 },
		new float[] { 45, 65, 60, 70, 55, 45, 40, 35, 35, 40, 50, 45, 30, 60, 40, 25 },
		new float[] { 55, 35, 45, 25, 45, 60, 60, 55, 70, 35, 40, 45, 50, 30, 35, 50 },
		new float[] { 70, 40, 45, 35, 65, 50, 45, 40, 25, 50, 65, 60, 45, 45, 55, 35 },
		new float[] { 35, 60, 65, 40, 30, 40, 35, 50, 40, 60, 35, 50, 60, 50, 60, 70 },
	};

	// Opinion of each character (row) about the others, in the order of GameAssets.__CHARACTERS (its own one unused).
	static readonly float[][] __CHARACTER_OPINIONS =
	{
		new float[] { 0, 10, 30, 20, 15 },
		new float[] { 0, 0, 15, 5, 20 },
		new float[] { 25, 10, 0, 30, 10 },
		new float[] { 20, -5, 25, 0, 15 },
		new float[] { 15, 20, 10, 5, 0 },
	};

	// Potential traits of each character (DataTraits ids), split into positive and negative ones by their data.
	static readonly string[][] __CHARACTER_TRAITS =
	{
		new[] { "Depression_State_Down_Overnight", "Discussion_Xp_Up", "Opinions_On_Me_Up_Mult_Up", "Character_Xp_Up", "Fatigue_State_Up_Mult_Down", "Hunger_State_Up_Mult_Up", "Crafting_Xp_Down" },
		new[] { "Injury_State_Down_Overnight", "Fighting_Xp_Up", "Physical_Xp_Up", "Strength_Xp_Up", "Injury_State_Up_Mult_Down", "Opinions_On_Me_Down_Mult_Down", "Depression_State_Up_Overnight" },
		new[] { "Medecine_Xp_Up", "Sickness_State_Up_Mult_Down", "Knowledge_Xp_Up", "Traits_Xp_Up", "Depression_State_Down_Mult_Down", "Fatigue_State_Up_Mult_Up", "Strength_Xp_Down" },
		new[] { "Exploration_Xp_Up", "Stealth_Xp_Up", "Agility_Xp_Up", "Fatigue_State_Down_Overnight", "Utility_Xp_Up", "Sickness_State_Up_Overnight", "Intelligence_Xp_Down" },
		new[] { "Cooking_Xp_Up", "Food_Xp_Up", "Hunger_State_Up_Mult_Down", "Fishing_Xp_Up", "Opinions_On_Me_Down_Mult_Up", "Injury_State_Down_Mult_Up", "Character_Xp_Down" },
	};

	/// <summary>The five character prefabs (Logic.Characters), with their poses and data assets, and their dialogue faces.</summary>
	static GameObject[] CharacterPrefabs()
	{
		string[] ids = GameAssets.__CHARACTERS;
		foreach (string id in ids)
			Engine.RegisterResource(__FACES_PATH + id + "_" + CharacterExpression.__EXPRESSION_DEFAULT, Ui.Prefab(id + "_" + CharacterExpression.__EXPRESSION_DEFAULT, DialogFace));

		// Shared tables
		DataSkillValueToValueTable aps = GameAssets.ApTable();
		DataSkillValueToValueTable skillPoints = GameAssets.ValueTable(25f, 1f, 50f, 2f, 75f, 3f, 100f, 4f);
		DataSkillValueToValueTable failOdds = GameAssets.ValueTable(20f, 0f, 40f, 10f, 60f, 25f, 80f, 40f, 100f, 60f);
		DataSkillValueToValueTable failOddsGood = GameAssets.ValueTable(20f, 0f, 40f, 5f, 60f, 15f, 80f, 30f, 100f, 50f);
		DataSkillValueToValueTable failOddsBad = GameAssets.ValueTable(20f, 10f, 40f, 25f, 60f, 40f, 80f, 60f, 100f, 80f);
		DataSkillValueToValueTable traitThresholds = GameAssets.ValueTable(1f, 10f, 2f, 15f, 3f, 20f, 4f, 30f, 5f, 40f);
		var recaps = new Dictionary<string, DataValueToStringTable>();
		foreach (string state in new[] { "Hunger", "Fatigue", "Sickness", "Injury", "Depression" })
			recaps[state] = GameAssets.StringTable(20f, "", 40f, "StateRecap_" + state + "_1", 70f, "StateRecap_" + state + "_2", 100f, "StateRecap_" + state + "_3");

		var prefabs = new GameObject[ids.Length];
		for (int c = 0; c < ids.Length; c++)
		{
			string id = ids[c];
			int index = c;

			// Standing pose: a Uni2D sprite that UICamera reaches (collider, event trigger)
			GameObject standing = Ui.Prefab(id + "_Standing", go =>
			{
				go.AddComponent<Uni2DSprite>();
				go.AddComponent<SkinnedMeshRenderer>().localBounds = new Bounds(new Vector3(0f, 1.5f, 0f), new Vector3(1.5f, 3f, 0f));
				go.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 3f);
				go.AddComponent<UIEventTrigger>();
			});
			// The character shown on the room's stage while acting outside the camp
			GameObject resultAnimator = Ui.Prefab(id + "_CActionResult", go =>
			{
				go.AddComponent<Animator>();
				GameObject sprite = Ui.Go("Sprite", go.transform);
				sprite.AddComponent<Uni2DSprite>();
				sprite.AddComponent<SkinnedMeshRenderer>().localBounds = new Bounds(new Vector3(0f, 1.5f, 0f), new Vector3(1.5f, 3f, 0f));
			});

			prefabs[c] = Ui.Prefab(id, go =>
			{
				CharacterEntity character = go.AddComponent<CharacterEntity>();
				character.Name = id;
				character.PortraitSpritename = "Portrait_" + id;
				character.PortraitLockedSpritename = "Portrait_" + id + "_Dead";

				Transform visual = Ui.Go("Visual", go.transform).transform;
				visual.gameObject.AddComponent<SpriteRenderer>().sprite = GameAssets.BlankSprite;
				Ui.Go("Colliders", go.transform);
				Ui.Set(character, "VisualsContainerTR", visual);
				character.PosesGOs = new[] { standing };
				character.CActionResultAnimator = resultAnimator.GetComponent<Animator>();

				// Action wheel: [0] sheet, [1] use an item (UseItemPopup takes GetActions()[1]), talk, heal, send back, equip a weapon
				GameObject cActions = Ui.Go("CActions", go.transform);
				CA_OpenCharacterSheet sheet = cActions.AddComponent<CA_OpenCharacterSheet>();
				sheet.DoDisplayActionResult = false;
				cActions.AddComponent<CA_UseItem>().IntermediaryPopup = E_CActionIntermediaryPopup.ItemSelection;
				CA_Talk talk = cActions.AddComponent<CA_Talk>();
				ActorsAction(talk, "Talk", "The others cheer up " + id + ".", "Discussion", "Depression");
				CA_Heal heal = cActions.AddComponent<CA_Heal>();
				ActorsAction(heal, "Heal", "The others tend " + id + "'s wounds.", "Medecine", "Injury");
				CA_SendToCampEntity sendTo = cActions.AddComponent<CA_SendToCampEntity>();
				sendTo.ComputeName = true;
				sendTo.DoDisplayActionResult = false;
				character.SendToLastEntityAction = sendTo;
				cActions.AddComponent<CA_EquipItem>().IntermediaryPopup = E_CActionIntermediaryPopup.ItemSelection;

				Ui.Set(character, "_dataCharacterSkills", GameAssets.Asset<DataCharacterSkills>(id + "Skills", "Skills",
					GameAssets.__Skills.Select((skill, i) => new DataCharacterSkill(GameAssets.Skill(skill), __CHARACTER_SKILLS[index][i], 0f)).ToList()));
				Ui.Set(character, "_dataCharacterOpinions", GameAssets.Asset<DataCharacterOpinions>(id + "Opinions", "Opinions",
					ids.Where(other => other != id).Select(other => new DataCharacterOpinion(other, __CHARACTER_OPINIONS[index][System.Array.IndexOf(ids, other)], 0f)).ToList()));
				Ui.Set(character, "_dataCharacterTraits", GameAssets.Asset<DataCharacterTraits>(id + "Traits", "_dataXPThresholdsForTraitLevel", traitThresholds,
					"_potentialPositiveTraitsIds", __CHARACTER_TRAITS[index].Where(t => DataLookup.GetTrait(t)._IsPositive).ToList(),
					"_potentialNegativeTraitsIds", __CHARACTER_TRAITS[index].Where(t => !DataLookup.GetTrait(t)._IsPositive).ToList()));
				Ui.Set(character, "_dataAPsForAgilitySkillValue", aps);
				Ui.Set(character, "_dataLevelUpSkillPointsForIntelligenceSkillValue", skillPoints);
				Ui.Set(character, "_dataOpinionFailOddsForDepressionValue", failOdds);
				Ui.Set(character, "_dataOpinionFailOddsForDepressionValueGood", failOddsGood);
				Ui.Set(character, "_dataOpinionFailOddsForDepressionValueBad", failOddsBad);
				Ui.Set(character, "_dataTooltipsSkillValueToColor", GameAssets.SkillColors);
				Ui.Set(character, "_dataTooltipsStateValueToColor", GameAssets.StateColors);
				foreach (KeyValuePair<string, DataValueToStringTable> recap in recaps)
					Ui.Set(character, "_data" + recap.Key + "TextRecap", recap.Value);
			});
		}
		return prefabs;
	}

	// A character action done by the others (actor choice), on the condition that the character has some of the state it lowers.
	static void ActorsAction(CAction action, string name, string description, string skill, string state)
	{
		action.Name = name;
		action.Description = description;
		action.IntermediaryPopup = E_CActionIntermediaryPopup.ActorsChoice;
		action.ActionResultIsSequenced = false;
		action.MaxActors = 2;
		action.SkillToCheck = GameAssets.Skill(skill);
		action.ResultDisplayType = E_CActionResultDisplayType.NumericResult;
		action.TooltipSkills.Add(skill);
		action.Conditions.Add(new CAction.CActionsCondition { ConditionType = E_CActionConditionType.CharacterStateValue, idToCheck = state });
	}

	// A dialogue face (named "{character id}_{expression}"): the portrait and its mouth, sliding in and out with its tween.
	static void DialogFace(GameObject go)
	{
		go.AddComponent<UI2DSprite>().sprite2D = GameAssets.BlankSprite;
		// Slides out quicker than the popup closes: back in the storage before the popup hides it
		TweenPosition slide = go.AddComponent<TweenPosition>();
		slide.enabled = false;
		slide.duration = __POPUP_TWEEN_DURATION * 0.5f;
		UI2DSprite mouth = Ui.Add<UI2DSprite>("Mouth", go.transform);
		mouth.sprite2D = GameAssets.BlankSprite;
		Ui.Set(go.AddComponent<DialogExpressionAnim>(), "_mouth2dSprt", mouth);
	}

	/// <summary>The faces that the scene's DialogFacesStorage holds as its children, one per character.</summary>
	static void DialogFaces(DialogFacesStorage storage)
	{
		foreach (string id in GameAssets.__CHARACTERS)
			DialogFace(Ui.Go(id + "_" + CharacterExpression.__EXPRESSION_DEFAULT, storage.transform));
	}
}
