using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>The Game scene's ScriptableObject assets and missing art, in their plainest form, shared by its parts.</summary>
public static class GameAssets
{
	public static readonly string[] __CHARACTERS = { "Alejandro", "Winters", "Julia", "Jacob", "Bob" };

	static readonly string[][] __SKILLS_BY_CATEGORY =
	{
		new[] { "Agility", "Strength", "Constitution", "Fighting", "Stealth" },
		new[] { "Intelligence", "Knowledge", "Discussion", "Medecine", "Crafting" },
		new[] { "Exploration", "Scavenging", "Harvesting" },
		new[] { "Hunting", "Fishing", "Cooking" },
	};
	static readonly string[] __FIXED_SKILLS = { "Agility", "Strength", "Constitution", "Intelligence" };
	public static IEnumerable<string> __Skills { get { return __SKILLS_BY_CATEGORY.SelectMany(s => s); } }

	static readonly Dictionary<string, DataSkill> _skills = new Dictionary<string, DataSkill>();
	static Sprite _blankSprite;
	static DataValueToColorTable _skillColors, _stateColors;

	/// <summary>Forgets the assets of the previous build of the scene.</summary>
	public static void Reset()
	{
		_skills.Clear();
		_blankSprite = null;
		_skillColors = _stateColors = null;
	}

	public static T Asset<T>(string name, params object[] fieldsAndValues) where T : ScriptableObject
	{
		T asset = ScriptableObject.CreateInstance<T>();
		asset.name = name;
		for (int i = 0; i < fieldsAndValues.Length; i += 2)
			Ui.Set(asset, (string)fieldsAndValues[i], fieldsAndValues[i + 1]);
		return asset;
	}

	public static DataSkill Skill(string id)
	{
		DataSkill skill;
		if (!_skills.TryGetValue(id, out skill))
		{
			int category = Array.FindIndex(__SKILLS_BY_CATEGORY, s => s.Contains(id));
			_skills[id] = skill = Asset<DataSkill>(id, "_Category", (E_SkillCategory)category,
				"_Type", __FIXED_SKILLS.Contains(id) ? E_SkillType.Fixed : E_SkillType.Learnable,
				"_hiddenBonusTable", ValueTable(100f, 0f),
				"_xpThresholdPerLevelTable", ValueTable(25f, 5f, 50f, 10f, 75f, 15f, 100f, 20f));
		}
		return skill;
	}

	/// <summary>Pairs of (skill value threshold, value).</summary>
	public static DataSkillValueToValueTable ValueTable(params float[] pairs)
	{
		var table = new List<DataSkillValueToValue>();
		for (int i = 0; i < pairs.Length; i += 2)
			table.Add(new DataSkillValueToValue { SkillValueThreshold = pairs[i], Value = pairs[i + 1] });
		return Asset<DataSkillValueToValueTable>("ValueTable", "Table", table);
	}

	/// <summary>Skill values: red when low, orange in the middle, green when high.</summary>
	public static DataValueToColorTable SkillColors
	{
		get { return _skillColors ?? (_skillColors = ColorTable("SkillColorTable", Color.red, Color.green)); }
	}

	/// <summary>States (worse the higher they are): green when low, orange in the middle, red when high.</summary>
	public static DataValueToColorTable StateColors
	{
		get { return _stateColors ?? (_stateColors = ColorTable("StateColorTable", Color.green, Color.red)); }
	}

	static DataValueToColorTable ColorTable(string name, Color low, Color high)
	{
		var table = new List<DataValueToColor>
		{
			new DataValueToColor { ValueThreshold = 33f, ColorValue = low },
			new DataValueToColor { ValueThreshold = 66f, ColorValue = new Color(1f, 0.5f, 0f) },
			new DataValueToColor { ValueThreshold = 100f, ColorValue = high },
		};
		return Asset<DataValueToColorTable>(name, "Table", table);
	}

	/// <summary>Action points for an Agility skill value.</summary>
	public static DataSkillValueToValueTable ApTable()
	{
		return ValueTable(25f, 1f, 50f, 2f, 75f, 3f, 100f, 4f);
	}

	/// <summary>Pairs of (value threshold, string).</summary>
	public static DataValueToStringTable StringTable(params object[] pairs)
	{
		var table = new List<DataValueToString>();
		for (int i = 0; i < pairs.Length; i += 2)
			table.Add(new DataValueToString { ValueThreshold = Convert.ToSingle(pairs[i]), StringValue = (string)pairs[i + 1] });
		return Asset<DataValueToStringTable>("StringTable", "Table", table);
	}

	/// <summary>Missing art: a blank 100x100 sprite.</summary>
	public static Sprite BlankSprite
	{
		get { return _blankSprite ?? (_blankSprite = Sprite.Create(new Texture2D(100, 100) { name = "blank" }, new Rect(0f, 0f, 100f, 100f), new Vector2(0.5f, 0f))); }
	}
}
