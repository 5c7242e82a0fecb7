/*
 * Builds and runs a grid minimap of the level's rooms inside a popup. CreateTile is called once
 * per grid position: it sizes `_MapTiles` from the LevelData room grid on first use, adds a tile
 * prefab under TilesContainer, lays it out by grid position, and stores it. Display records
 * whether the map is in exploration mode, refreshes every tile's look, shows the popup, and then
 * puts the overlay on the tile of the current room, or of the room being explored in exploration
 * mode. Tiles report clicks back through OnTileClicked, which uses the same mode flag to decide
 * what the click does. Manual camera scrolling is turned off while the popup is open.
 */
using UnityEngine;

public class Map : TranslatingPopup
{
	[System.Serializable]
	public class MapDebug
	{
		public bool ShowUnreachableTiles = false;
		/// <summary>
		/// CreateTile indexes this array by the room type's enum index, so it needs an entry for
		/// each room type that reaches that code.
		/// </summary>
		public Color[] TilesColors = new Color[7];
	}


	public GameObject TilesContainer = null;
	public UISprite CurrentTileOverlay = null;

#region Master variables

	/// <summary>
	/// Indexed [x, y] by grid position and allocated on the first CreateTile call. A cell stays
	/// null where no tile was created, such as None rooms when the debug flag is off.
	/// </summary>
	public MapTile[,] _MapTiles { get; protected set; }
	/// <summary>
	/// The prefab is loaded on the first CreateTile and reused after that. ResourcesCleanup drops
	/// the reference, so the next CreateTile loads it again.
	/// </summary>
	private GameObject _tilePrefab = null;

#endregion


#region Mode variables

	/// <summary>
	/// Set only by Display. It decides which room the overlay follows, which tiles get click
	/// colliders, and how OnTileClicked reacts.
	/// </summary>
	private bool _isInExplorationMode = false;

#endregion


#region Private variables

	/// <summary>
	/// The step between tiles is size plus spacing. With the defaults of 10 and 1, tile (3,2) sits
	/// at local (33, -22).
	/// </summary>
	public Vector2 TileSize = new Vector2(10f, 10f);
	public Vector2 TileSpacing = new Vector2(1f, 1f);

#endregion

	public MapDebug CustomDebug;



	/*******************
	 * TP METHODS
	*********************/
#region Core methods

	/// <summary> Called before Start(), never called again </summary>
	protected override void Awake()
	{
		base.Awake();
	}


	/// <summary> Called upon scene start, just once </summary>
	protected override void Start()
	{
		base.Start();
	}


	/// <summary> Called every frame </summary>
	protected override void Update()
	{
		base.Update();
	}


	/// <summary> Called every fixed update </summary>
	protected override void FixedUpdate()
	{
		base.FixedUpdate();
	}


	/// <summary> Called every frame, after Update </summary>
	protected override void LateUpdate()
	{
		base.LateUpdate();
	}


	/// <summary> Called every time the component becomes Enabled </summary>
	protected override void OnEnable()
	{
		base.OnEnable();
	}


	/// <summary> Called every time the component becomes Disabled </summary>
	protected override void OnDisable()
	{
		base.OnDisable();
	}


	/// <summary> Called to initialize the component, can be recalled </summary>
	public override void Init()
	{
		base.Init();
		
		// Register clickable component
		//	used to force camera mvt into scene
		RegisterSubComponents<Collider>(false);
	}

#endregion


	/** 
	 *	Display
	 */

	public void DisplayStandardMode()
	{
		Display(false);
	}

	public void DisplayExplorationMode()
	{
		Display(true);
	}

	/// <summary>
	/// The mode is stored before the tile refresh so each tile gets the right flag. The popup is
	/// shown after the refresh, and the overlay is placed last.
	/// </summary>
	public void Display(bool explorationMode)
	{
		_isInExplorationMode = explorationMode;

		UpdateAllTilesInfo();
		base.Display();

		PlaceCurrentTileOverlay();
	}



	/// <summary>
	/// LevelData rooms must already be parsed, otherwise the call logs an error and creates
	/// nothing. The components of pos are truncated to int for the name, layout and array slot.
	/// </summary>
	public void CreateTile(Vector2 pos, E_RoomType roomType, int roomSeverity)
	{
#region Integrity checks

		if (_MapTiles == null)
		{
			if (TPSingleton<LevelData>.Get()._Rooms == null)
			{
				TPDebug.LogError(string.Format("Can't CreateTile if LevelData has not been parsed yet! Aborting.."), this);
				return;
			}
			// The grid has the same dimensions as the LevelData room array, so one position
			// indexes both.
			_MapTiles = new MapTile[TPSingleton<LevelData>.Get()._Rooms.GetLength(0), TPSingleton<LevelData>.Get()._Rooms.GetLength(1)];
		}

		int tileX = (int)pos.x;
		int tileY = (int)pos.y;

		// No tile is made for a None room unless ShowUnreachableTiles is set. That cell stays null
		// and GetMapTileAtPos returns null for it.
		if (roomType == E_RoomType.None && CustomDebug.ShowUnreachableTiles == false)
			return;

		Room room = Room.GetRoomAtPos(pos);
		// An Error or missing room is only logged and the tile is still created. A null room gets
		// a red tint at the Init call below.
		if (room == null || roomType == E_RoomType.Error)
		{
			TPDebug.LogError(string.Format("Tile_{0},{1} is of type ERROR!", tileX, tileY), this);
		}
#endregion


		if (_tilePrefab == null)
			_tilePrefab = Resources.Load("Prefabs/Minimap/Tile") as GameObject;


		GameObject goTile = NGUITools.AddChild(TilesContainer, _tilePrefab);
		MapTile tile = goTile.GetComponent<MapTile>();

		goTile.name = string.Format("Tile_{0},{1}", tileX, tileY);
		// The y offset is negated so higher row numbers sit lower on screen.
		goTile.transform.localPosition = new Vector3(tileX*(TileSize.x + TileSpacing.x), -tileY*(TileSize.y + TileSpacing.y), 0);
		tile.TileSprt.width = (int)TileSize.x;
		tile.TileSprt.height = (int)TileSize.y;

		tile.Init(pos, room != null ? CustomDebug.TilesColors[TPHelpers.EnumAsIndex(room.RoomType)] : Color.red);

		_MapTiles[tileX, tileY] = tile;
	}

	public void ResourcesCleanup()
	{
		_tilePrefab = null;
	}


	/// <summary>
	/// Bounds are checked on the float values before truncation. With a width of 3, x = 2.7 maps to
	/// column 2, while x = -0.5 returns null. The result can also be null for an in-range cell with
	/// no tile.
	/// </summary>
	public MapTile GetMapTileAtPos(Vector2 pos)
	{
#region Integrity check

		if (pos.x < 0 || pos.x >= _MapTiles.GetLength(0) ||
			pos.y < 0 || pos.y >= _MapTiles.GetLength(1))
		{
			return null;
		}

#endregion

		return _MapTiles[(int)pos.x, (int)pos.y];
	}

	/// <summary>
	/// In exploration mode the overlay follows Logic's CurrentlyExploredRoom, tinted yellow;
	/// otherwise it follows CurrentRoom, tinted white.
	/// </summary>
	public void PlaceCurrentTileOverlay()
	{
		if (CurrentTileOverlay == null)
			return;

		if (_isInExplorationMode)
		{
			PlaceCurrentTileOverlay(Logic.Get().CurrentlyExploredRoom, Color.yellow);
		}
		else
		{
			PlaceCurrentTileOverlay(Logic.Get().CurrentRoom, Color.white);
		}
	}

	/// <summary>
	/// A null room hides the overlay. Otherwise the overlay is reparented onto the room's tile and
	/// its local position and scale are reset, so it sits exactly on that tile. The NGUI widget is
	/// then told that its parent changed.
	/// </summary>
	public void PlaceCurrentTileOverlay(Room room, Color tint)
	{
		if (CurrentTileOverlay == null)
			return;

		if (room == null)
		{
			CurrentTileOverlay.enabled = false;
			return;
		}
		CurrentTileOverlay.enabled = true;
		CurrentTileOverlay.color = tint;

		CurrentTileOverlay.transform.parent = (GetMapTileAtPos(room.MapPosition)).transform;
		CurrentTileOverlay.transform.localPosition = Vector3.zero;
		CurrentTileOverlay.transform.localScale = new Vector3(1, 1, 1);

		CurrentTileOverlay.ParentHasChanged();
	}


	/// <summary>
	/// Refreshes the tile at pos and its four orthogonal neighbours, always with the exploration
	/// flag off. Positions that are off the grid or have no tile are skipped.
	/// </summary>
	public void UpdateTilesInfo(Vector2 pos)
	{
		MapTile tile;

		// The tile at pos was explored
		if ((tile = GetMapTileAtPos(pos)) != null)
			tile.DisplayCorrectInfo(false);

		// All tiles next to the tile at pos become explorable
		// right
		if ((tile = GetMapTileAtPos(pos + new Vector2(+1f, 0f))) != null)
			tile.DisplayCorrectInfo(false);
		// left
		if ((tile = GetMapTileAtPos(pos + new Vector2(-1f, 0f))) != null)
			tile.DisplayCorrectInfo(false);
		// up
		if ((tile = GetMapTileAtPos(pos + new Vector2(0f, +1f))) != null)
			tile.DisplayCorrectInfo(false);
		// down
		if ((tile = GetMapTileAtPos(pos + new Vector2(0f, -1f))) != null)
			tile.DisplayCorrectInfo(false);
	}

	public void UpdateTileInfo(Vector2 pos)
	{
		MapTile tile;

		// The tile at pos was explored
		if ((tile = GetMapTileAtPos(pos)) != null)
			tile.DisplayCorrectInfo(false);
	}

	/// <summary>
	/// Walks every grid cell. Cells with no room or an Error room are skipped, as are rooms that
	/// are neither explored nor explorable. The rest refresh with the current mode flag.
	/// </summary>
	public void UpdateAllTilesInfo()
	{
		MapTile tile;
		Room room;
		Vector2 pos;

		for (int i = 0; i < _MapTiles.GetLength(0); i++)
		{
			for (int j = 0; j < _MapTiles.GetLength(1); j++)
			{
				pos = new Vector2(i, j);
				room = Room.GetRoomAtPos(pos);
				if (room == null || room.RoomType == E_RoomType.Error)
					continue;

				// No Error rooms should be in LevelData
				//	if there are, everything is messed up
				if (room._IsExplored == true || room._IsExplorable == true)
				{
					if ((tile = GetMapTileAtPos(pos)) != null)
					{
						tile.DisplayCorrectInfo(_isInExplorationMode);
					}
				}
			}
		}
	}


	/// <summary>
	/// In exploration mode, only an explorable room becomes the explored room, and the overlay
	/// moves to it. Outside that mode, clicking the current room closes the map and clicking
	/// another explored room travels there. Any other click does nothing.
	/// </summary>
	public void OnTileClicked(MapTile tile)
	{
		if (_extendedDebug.Logs == true)
			TPDebug.Log(string.Format("Tile at pos ({0:f0},{1:f0}) clicked", tile._Pos.x, tile._Pos.y), this);


		Room room = Room.GetRoomAtPos(tile._Pos);
		if (room == null)
		{
			TPDebug.LogError(string.Format("Tile at pos ({0:f0},{1:f0}) points to a null room!", tile._Pos.x, tile._Pos.y), this);
			return;
		}

		if (_isInExplorationMode)
		{
			if (Room.IsExplorable(room) == true)
			{
				Logic.Get().CurrentlyExploredRoom = room;
				PlaceCurrentTileOverlay();
			}
		}
		else if (room == Logic.Get().CurrentRoom)
		{
			Hide();
		}
		else if (room._IsExplored == true)
		{
			room.GoToThisRoom();
		}
	}



#region Popup / Overlay methods

	public override void OnPopupDisplay()
	{
		base.OnPopupDisplay();
		// Manual scrolling is disabled while the map is open and turned back on in OnPopupHide.
		ParallaxScrollingCam.Get().EnableManualScrolling(false, false);
	}


	public override void OnPopupHide()
	{
		base.OnPopupHide();
		ParallaxScrollingCam.Get().EnableManualScrolling(true, false);
	}

#endregion


	/*******************
	 * DEBUG METHODS
	*********************/
	#region Debug methods

	/// <summary> Called every frame ONLY IF DEBUG </summary>
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	#endregion
}
