// Stands in for NGUI (the Tasharen UI library): Localization, the static string table. Keeps only the members the game calls.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads the "Localization" TextAsset of Resources: a CSV whose header is KEY then one column per language
/// (values in double quotes may hold commas, "" is a quote, a written \n is a new line).
/// Get returns the key itself when it is missing, and the first language's text when the current one has none.
/// The language is kept in PlayerPrefs "Language"; changing it sends OnLocalize to every active object.
/// </summary>
public static class Localization
{
	static string[] mLanguages;
	static Dictionary<string, string[]> mDictionary;
	static int mLanguageIndex = -1;
	static TextAsset mAsset;

	public static string[] knownLanguages
	{
		get
		{
			Load();
			return mLanguages;
		}
	}

	public static string language
	{
		get
		{
			Load();
			return mLanguageIndex < 0 ? null : mLanguages[mLanguageIndex];
		}
		set
		{
			Load();
			int index = System.Array.IndexOf(mLanguages, value);
			if (index < 0 || index == mLanguageIndex)
				return;
			mLanguageIndex = index;
			PlayerPrefs.SetString("Language", value);
			foreach (Object obj in Object.FindObjectsOfType(typeof(GameObject)))
				((GameObject)obj).SendMessage("OnLocalize", SendMessageOptions.DontRequireReceiver);
		}
	}

	public static bool Exists(string key)
	{
		Load();
		return key != null && mDictionary.ContainsKey(key);
	}

	public static string Get(string key)
	{
		Load();
		string[] values;
		if (key == null || mLanguageIndex < 0 || !mDictionary.TryGetValue(key, out values))
			return key;
		string value = mLanguageIndex < values.Length ? values[mLanguageIndex] : null;
		return string.IsNullOrEmpty(value) ? values[0] : value;
	}

	public static string Format(string key, params object[] parameters)
	{
		return string.Format(Get(key), parameters);
	}

	/// <summary>Reads the table (again when the engine serves another Localization asset, after a reset).</summary>
	static void Load()
	{
		TextAsset asset = Resources.Load("Localization") as TextAsset;
		if (mDictionary != null && ReferenceEquals(asset, mAsset))
			return;
		mAsset = asset;
		mDictionary = new Dictionary<string, string[]>();
		mLanguages = new string[0];
		mLanguageIndex = -1;

		if (asset == null)
		{
			Debug.LogError("Localization: no Localization file in Resources");
			return;
		}

		List<List<string>> rows = ReadCSV(asset.text);
		if (rows.Count == 0)
			return;
		mLanguages = rows[0].GetRange(1, rows[0].Count - 1).ToArray();
		for (int i = 1; i < rows.Count; ++i)
		{
			List<string> row = rows[i];
			if (string.IsNullOrEmpty(row[0]))
				continue;
			string[] values = new string[mLanguages.Length];
			for (int l = 0; l < values.Length; ++l)
				values[l] = l + 1 < row.Count ? row[l + 1].Replace("\\n", "\n") : "";
			mDictionary[row[0]] = values;
		}

		if (mLanguages.Length > 0)
		{
			mLanguageIndex = System.Array.IndexOf(mLanguages, PlayerPrefs.GetString("Language", mLanguages[0]));
			if (mLanguageIndex < 0)
				mLanguageIndex = 0;
		}
	}

	/// <summary>Rows of fields; quoted fields may hold commas, new lines and "" (a quote).</summary>
	static List<List<string>> ReadCSV(string text)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < text.Length; ++i)
		{
			char c = text[i];
			if (quoted)
			{
				if (c != '"')
					field.Append(c);
				else if (i + 1 < text.Length && text[i + 1] == '"')
					field.Append(text[++i]);
				else
					quoted = false;
			}
			else if (c == '"')
				quoted = true;
			else if (c == ',')
			{
				row.Add(field.ToString());
				field.Length = 0;
			}
			else if (c == '\n')
			{
				row.Add(field.ToString());
				field.Length = 0;
				if (row.Count > 1 || row[0].Length > 0)
					rows.Add(row);
				row = new List<string>();
			}
			else if (c != '\r')
				field.Append(c);
		}
		row.Add(field.ToString());
		if (row.Count > 1 || row[0].Length > 0)
			rows.Add(row);
		return rows;
	}
}
