// Stand-in for Easy Save 2's static ES2 class, with only the members the game calls (SaveManager.cs,
// MenuSaveManager). Paths are "folder/file.ext?tag=name", relative to Application.persistentDataPath (the data
// folder); one file holds many tags. Each file is a JSON object, one property per tag, written with
// System.Text.Json (public fields included; UnityEngine Vector2/Vector3/Color as their x,y,z / r,g,b,a fields;
// 2D arrays as their two lengths and their cells row by row, null cells kept).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using UnityEngine;

public static class ES2
{
	static readonly JsonSerializerOptions __options = CreateOptions();

	static JsonSerializerOptions CreateOptions()
	{
		JsonSerializerOptions options = new JsonSerializerOptions();
		options.IncludeFields = true;
		options.IgnoreReadOnlyProperties = true;
		options.NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals;
		options.WriteIndented = true;
		options.Converters.Add(new FloatsConverter<Vector2>(v => new[] { v.x, v.y }, f => new Vector2(f[0], f[1])));
		options.Converters.Add(new FloatsConverter<Vector3>(v => new[] { v.x, v.y, v.z }, f => new Vector3(f[0], f[1], f[2])));
		options.Converters.Add(new FloatsConverter<Color>(c => new[] { c.r, c.g, c.b, c.a }, f => new Color(f[0], f[1], f[2], f[3])));
		return options;
	}

	#region Paths
	// Splits "folder/file.ext?tag=name" into the full file (or folder) path and the tag (null without one)
	static string FullPath(string path, out string tag)
	{
		tag = null;
		int query = path.IndexOf('?');
		if (query >= 0)
		{
			foreach (string parameter in path.Substring(query + 1).Split('&'))
			{
				if (parameter.StartsWith("tag="))
					tag = parameter.Substring(4);
			}
			path = path.Substring(0, query);
		}
		return Path.Combine(Application.persistentDataPath, path);
	}

	static JsonObject ReadFile(string file)
	{
		if (!File.Exists(file))
			return new JsonObject();
		return JsonNode.Parse(File.ReadAllText(file)).AsObject();
	}

	static JsonNode ReadTag(string path)
	{
		string tag;
		string file = FullPath(path, out tag);
		if (!File.Exists(file))
			throw new FileNotFoundException("ES2: no file at " + path, file);
		JsonNode node;
		if (!ReadFile(file).TryGetPropertyValue(tag ?? string.Empty, out node))
			throw new KeyNotFoundException("ES2: no tag '" + tag + "' in " + file);
		return node;
	}
	#endregion

	#region Save
	public static void Save<T>(T data, string path)
	{
		string tag;
		string file = FullPath(path, out tag);
		JsonObject content = ReadFile(file);
		content[tag ?? string.Empty] = JsonSerializer.SerializeToNode(data, __options);
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, content.ToJsonString(__options));
	}

	public static void Save2DArray<T>(T[,] data, string path)
	{
		Array2D<T> saved = new Array2D<T>();
		saved.Length0 = data.GetLength(0);
		saved.Length1 = data.GetLength(1);
		saved.Cells = data.Cast<T>().ToArray();
		Save(saved, path);
	}
	#endregion

	#region Load
	public static T Load<T>(string path)
	{
		return ReadTag(path).Deserialize<T>(__options);
	}

	public static List<T> LoadList<T>(string path)
	{
		return Load<List<T>>(path);
	}

	public static Dictionary<TKey, TValue> LoadDictionary<TKey, TValue>(string path)
	{
		return Load<Dictionary<TKey, TValue>>(path);
	}

	public static T[,] Load2DArray<T>(string path)
	{
		Array2D<T> saved = Load<Array2D<T>>(path);
		T[,] data = new T[saved.Length0, saved.Length1];
		for (int i = 0; i < saved.Cells.Length; i++)
			data[i / saved.Length1, i % saved.Length1] = saved.Cells[i];
		return data;
	}
	#endregion

	#region Files
	/// <summary>A tag of a file ("file?tag=name"), a file or a folder exists.</summary>
	public static bool Exists(string path)
	{
		string tag;
		string file = FullPath(path, out tag);
		if (tag != null)
			return File.Exists(file) && ReadFile(file).ContainsKey(tag);
		return File.Exists(file) || Directory.Exists(file);
	}

	/// <summary>Deletes a tag of a file ("file?tag=name"), a file or a folder with all it holds.</summary>
	public static void Delete(string path)
	{
		string tag;
		string file = FullPath(path, out tag);
		if (tag != null)
		{
			if (!File.Exists(file))
				return;
			JsonObject content = ReadFile(file);
			content.Remove(tag);
			File.WriteAllText(file, content.ToJsonString(__options));
		}
		else if (Directory.Exists(file))
			Directory.Delete(file, true);
		else if (File.Exists(file))
			File.Delete(file);
	}

	/// <summary>The names of the files of a folder (none if the folder doesn't exist), in name order.</summary>
	public static string[] GetFiles(string path)
	{
		string tag;
		string folder = FullPath(path, out tag);
		if (!Directory.Exists(folder))
			return new string[0];
		string[] files = Directory.GetFiles(folder).Select(f => Path.GetFileName(f)).ToArray();
		Array.Sort(files, StringComparer.Ordinal);
		return files;
	}
	#endregion

	#region Serialization
	class Array2D<T>
	{
		public int Length0;
		public int Length1;
		public T[] Cells;
	}

	// A Unity struct written as its float fields, in an array
	class FloatsConverter<T> : JsonConverter<T>
	{
		readonly Func<T, float[]> _toFloats;
		readonly Func<float[], T> _fromFloats;

		public FloatsConverter(Func<T, float[]> toFloats, Func<float[], T> fromFloats)
		{
			_toFloats = toFloats;
			_fromFloats = fromFloats;
		}

		public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
		{
			return _fromFloats(JsonSerializer.Deserialize<float[]>(ref reader, options));
		}

		public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options)
		{
			JsonSerializer.Serialize(writer, _toFloats(value), options);
		}
	}
	#endregion
}
