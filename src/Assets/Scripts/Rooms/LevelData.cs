using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds the level's rooms, read from the level file (Logic.LevelFile, Resources "Level"):
/// - empty lines and lines starting with "//" are ignored;
/// - every other line is one row of the map, from the top (y = 0) down;
/// - a row lists its cells from the left (x = 0), separated by spaces or tabs;
/// - a cell is "{E_RoomType}_{severity}" (severity in [1, 9], e.g. "Jungle_2": template "Prefabs/RoomsTemplates/Room_Jungle_2"),
///   or "Void" where there is no room. Missing cells at the end of a shorter row are Void.
/// The camp at severity 1 becomes Logic.StartRoom.
/// </summary>
public class LevelData : TPSingleton<LevelData>
{
	#region <Variables>
	private static readonly char[] __CELL_SEPARATORS = new char[] { ' ', '\t' };
	#endregion

	#region <Properties>
	/// <summary>[x, y], null where there is no room.</summary>
	public Room[,] _Rooms { get; protected set; }
	/// <summary>Set by SaveManager when loading a game: each room's saved data at [x, y], read by Room.Init.</summary>
	public SavedData_Room[,] LoadedDataRooms { get; set; }
	#endregion

	#region <Methods>
	public IEnumerator LoadLevelData(TextAsset levelFile)
	{
		List<string> lines = FileLoader.Load(levelFile, true);
		List<string[]> rows = new List<string[]>();
		int width = 0;
		for (int i = 0; i < lines.Count; i++)
		{
			string[] cells = lines[i].Split(__CELL_SEPARATORS, StringSplitOptions.RemoveEmptyEntries);
			if (cells.Length == 0) { continue; }
			rows.Add(cells);
			width = Mathf.Max(width, cells.Length);
		}

		_Rooms = new Room[width, rows.Count];

		// Rooms first: map tiles look up their room and its neighbours when created
		for (int y = 0; y < rows.Count; y++)
		{
			for (int x = 0; x < width; x++)
			{
				E_RoomType type = E_RoomType.Void;
				int severity = 1;
				if (x < rows[y].Length)
				{
					ParseCell(rows[y][x], out type, out severity);
				}
				_Rooms[x, y] = Room.CreateRoom(new Vector2(x, y), type, severity);
			}
		}

		// Then tiles, in the same frame: the rooms' Start (next frame) already updates them. Cells without a room are "None" (unreachable) tiles.
		Map map = TPSingleton<Logic>.Get().Map;
		for (int y = 0; y < rows.Count; y++)
		{
			for (int x = 0; x < width; x++)
			{
				Room room = _Rooms[x, y];
				map.CreateTile(new Vector2(x, y), room != null ? room.RoomType : E_RoomType.None, room != null ? room.Severity : 1);
			}
		}
		map.Init();

		Room.LoadResourcesCleanup();
		map.ResourcesCleanup();

		if (_extendedDebug.Logs) { TPDebug.Log(string.Format("Level loaded: {0}x{1} cells", width, rows.Count), this); }
		yield break;
	}

	protected void ParseCell(string cell, out E_RoomType type, out int severity)
	{
		severity = 1;
		string[] parts = cell.Split('_');
		try
		{
			type = (E_RoomType)Enum.Parse(typeof(E_RoomType), parts[0], true);
			if (parts.Length > 1) { severity = int.Parse(parts[1]); }
		}
		catch (Exception)
		{
			TPDebug.LogError(string.Format("Level cell \"{0}\" is invalid!", cell), this);
			type = E_RoomType.Error;
		}
	}

	/// <summary>
	/// New game: places the entities of DataLookup's distributions, for each severity, in random unexplored rooms of that severity and an allowed type, with a free entity slot.
	/// </summary>
	public IEnumerator DistributeEntities()
	{
		foreach (KeyValuePair<string, DataEntityDistribution> distribution in DataLookup._entitiesDistribution)
		{
			GameObject entityGO = Resources.Load(Constants.__PREFABPATH_ROOM_ENTITIES + distribution.Key) as GameObject;
			if (entityGO == null || entityGO.GetComponent<Entity>() == null)
			{
				TPDebug.LogWarning(string.Format("DistributeEntities => entity \"{0}\" not found in Resources. Skipping it.", distribution.Key), this);
				continue;
			}

			for (int severity = 1; severity <= distribution.Value._AmountPerSeverity.Length; severity++)
			{
				List<Room> fittingRooms = new List<Room>();
				foreach (Room room in _Rooms)
				{
					if (room != null && room.Severity == severity && room._HasFreeEntitySlot && !room._IsExploredAndGenerated
						&& distribution.Value._AllowedRoomTypes.Contains(room.RoomType))
					{
						fittingRooms.Add(room);
					}
				}

				for (int i = 0; i < distribution.Value._AmountPerSeverity[severity - 1] && fittingRooms.Count > 0; i++)
				{
					int roomIndex = UnityEngine.Random.Range(0, fittingRooms.Count);
					Room room = fittingRooms[roomIndex];
					room._Entities.Add(entityGO.GetComponent<Entity>());
					room._SavedData.EntitiesNames.Add(distribution.Key);
					if (_extendedDebug.Logs) { TPDebug.Log(string.Format("{0} placed in {1}", distribution.Key, room.name), this); }

					if (!room._HasFreeEntitySlot) { fittingRooms.RemoveAt(roomIndex); }
				}
			}
			yield return null;
		}
	}

	public void UnlockAllRooms()
	{
		foreach (Room room in _Rooms)
		{
			if (room != null) { room.ExploredValue = room._ExplorationNeededValue; }
		}
	}

	public Room GetRoomAtPos(Vector2 pos)
	{
		if (_Rooms == null || pos.x < 0 || pos.x >= _Rooms.GetLength(0) || pos.y < 0 || pos.y >= _Rooms.GetLength(1))
		{
			return null;
		}
		return _Rooms[(int)pos.x, (int)pos.y];
	}

	/// <summary>A room can be explored when it isn't yet and one of its neighbours (right, left, up, down) is.</summary>
	public bool IsExplorable(Room room)
	{
		if (room == null || room._IsExplored) { return false; }

		Vector2[] offsets = { new Vector2(1f, 0f), new Vector2(-1f, 0f), new Vector2(0f, 1f), new Vector2(0f, -1f) };
		for (int i = 0; i < offsets.Length; i++)
		{
			Room neighbour = GetRoomAtPos(room.MapPosition + offsets[i]);
			if (neighbour != null && neighbour._IsExplored) { return true; }
		}
		return false;
	}

	/// <summary>In [0, 100].</summary>
	public int GetExploredRoomsPercentage()
	{
		int nbRooms = 0, nbExplored = 0;
		foreach (Room room in _Rooms)
		{
			if (room == null) { continue; }
			nbRooms++;
			if (room._IsExplored) { nbExplored++; }
		}
		return nbRooms == 0 ? 0 : Mathf.FloorToInt(nbExplored * 100f / nbRooms);
	}

	/// <param name="lowestSeverityOnly">Keep only the explorable rooms of the lowest severity among them.</param>
	public List<Room> GetAllExplorableRooms(bool lowestSeverityOnly)
	{
		List<Room> ret = new List<Room>();
		int lowestSeverity = int.MaxValue;
		foreach (Room room in _Rooms)
		{
			if (!IsExplorable(room)) { continue; }
			ret.Add(room);
			lowestSeverity = Mathf.Min(lowestSeverity, room.Severity);
		}
		if (lowestSeverityOnly)
		{
			ret.RemoveAll((Room room) => { return room.Severity != lowestSeverity; });
		}
		return ret;
	}
	#endregion
}
