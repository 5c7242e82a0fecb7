/*
 * Draws one cell of the minimap. Map instantiates the tile and calls Init with the grid position
 * and a tint. Init picks a random wall sprite, hides the label and icon, and draws the current
 * state. DisplayCorrectInfo looks up the room at `_Pos` on every call and chooses the error,
 * explored, explorable or unexplorable look. It also switches the sprite's collider so that a
 * click only registers on tiles valid for the map's current mode. Clicks are passed on to the Map
 * held by Logic.
 */
using UnityEngine;

public class MapTile : TPBehavior
{
	[System.Serializable]
	public class MapTileDebug
	{
	}


	private const string __SPRITENAME_EXPLORED = "slot_0001";
	private const string __SPRITENAME_UNEXPLORED = "slot_0005";
	private const string __SPRITENAME_ERROR = "MapTileError";

	/// <summary>
	/// Pairs a wall sprite name with the local offset applied to UnexplorableSprt when that sprite
	/// is chosen.
	/// </summary>
	private struct S_UnexplorableSprite
	{
		public readonly string Spritename;
		public readonly Vector2 Offset;

		public S_UnexplorableSprite(string spritename, Vector2 offset)
		{ Spritename = spritename; Offset = offset; }
	}
	/// <summary>
	/// Each tile picks one entry at random in Init.
	/// </summary>
	private static readonly S_UnexplorableSprite[] __UNEXPLORABLE_SPRITES = new S_UnexplorableSprite[]
	{
		new S_UnexplorableSprite("slot_0003", new Vector2(1, 2)),
		new S_UnexplorableSprite("slot_0006", new Vector2(1, 2)),
		new S_UnexplorableSprite("slot_0007", new Vector2(1, 2)),
	};

	private const string __SPRITENAME_OPTIONAL_INFO_CAMP = "MAPicon_camp";
	private const string __SPRITENAME_OPTIONAL_INFO_ENTITY = "MAPicon_entity";


	public UISprite TileSprt = null;
	public UILabel ExplorationStatusLbl = null;
	public UISprite UnexplorableSprt = null;
	public UISprite OptionalInfoSprt = null;

	/// <summary>
	/// Set by Init. It is applied to TileSprt whenever the tile is shown as reachable and replaced
	/// by white when the tile is unexplorable.
	/// </summary>
	private Color _colorTint = Color.white;

	public MapTileDebug CustomDebug;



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

#endregion

	/// <summary>
	/// The grid position given to Init, used to look up the room on each refresh.
	/// </summary>
	public Vector2 _Pos { get; private set; }

	public void Init(Vector2 pos, Color tint)
	{
		_Pos = pos;
		_colorTint = tint;

		if (__UNEXPLORABLE_SPRITES.Length > 0)
		{
			// The upper bound of the int overload of Random.Range is exclusive, so three entries
			// give an index of 0, 1 or 2.
			int randWallSprtIdx = Random.Range(0, __UNEXPLORABLE_SPRITES.Length);
			UnexplorableSprt.spriteName = __UNEXPLORABLE_SPRITES[randWallSprtIdx].Spritename;
			// The sprite is set to its native size before the entry's offset is applied.
			UnexplorableSprt.MakePixelPerfect();
			UnexplorableSprt.transform.localPosition = __UNEXPLORABLE_SPRITES[randWallSprtIdx].Offset;
		}

		ExplorationStatusLbl.gameObject.SetActive(false);
		OptionalInfoSprt.gameObject.SetActive(false);
		// The first draw assumes standard mode, so an explored tile starts clickable and an
		// explorable one does not.
		DisplayCorrectInfo(false);
	}


#region Display methods

	/// <summary>
	/// Branch order matters: a room flagged both explored and explorable shows as explored. An
	/// explored tile takes clicks only outside exploration mode, and an explorable tile only inside
	/// it.
	/// </summary>
	public void DisplayCorrectInfo(bool mapInExplorationMode)
	{
		Room room = Room.GetRoomAtPos(_Pos);
		if (room == null || room.RoomType == E_RoomType.Error)
		{
			// Only the sprite name changes here; tint, collider, label and icon keep whatever
			// state they had.
			TileSprt.spriteName = __SPRITENAME_ERROR;
		}
		else if (room._IsExplored)
		{
			TileSprt.spriteName = __SPRITENAME_EXPLORED;
			DisplayAsUnexplorable(false);
			DisplayOptionalInfo(room);
			ExplorationStatusLbl.gameObject.SetActive(false);
			TileSprt.collider.enabled = !mapInExplorationMode;
		}
		else if (room._IsExplorable)
		{
			TileSprt.spriteName = __SPRITENAME_UNEXPLORED;
			DisplayAsUnexplorable(false);

			// The label appears only once some progress exists; at zero it keeps its previous
			// state, which is hidden after Init. The percentage is floored, so 42.9 shows "42%".
			if (room.ExploredValue > 0f)
			{
				ExplorationStatusLbl.gameObject.SetActive(true);
				ExplorationStatusLbl.text = string.Format("{0}%", Mathf.FloorToInt(Room.GetRoomAtPos(_Pos)._ExploredValuePercentage));
			}

			TileSprt.collider.enabled = mapInExplorationMode;
		}
		else
		{
			DisplayAsUnexplorable(true);
		}
	}

	/// <summary>
	/// The unexplorable look hides the main sprite and its collider and shows the wall sprite. The
	/// reachable look restores the tint and the main sprite but leaves the collider to the caller.
	/// </summary>
	public void DisplayAsUnexplorable(bool unexplorable)
	{
		if (unexplorable)
		{
			TileSprt.color = Color.white;
			TileSprt.enabled = false;
			TileSprt.collider.enabled = false;

			UnexplorableSprt.gameObject.SetActive(true);
		}
		else
		{
			TileSprt.color = _colorTint;
			TileSprt.enabled = true;

			UnexplorableSprt.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The camp icon takes priority and does not set a colour, so it keeps the last one set.
	/// Otherwise the entity icon shows for rooms that have entities or were never visited, red for
	/// unvisited rooms and white otherwise.
	/// </summary>
	public void DisplayOptionalInfo(Room room)
	{
		if (room == null)
			return;

		if (room.RoomType == E_RoomType.Camp)
		{
			OptionalInfoSprt.spriteName = __SPRITENAME_OPTIONAL_INFO_CAMP;
			OptionalInfoSprt.MakePixelPerfect();

			OptionalInfoSprt.gameObject.SetActive(true);
		}
		else if (room._HasEntities == true || room._HasBeenVisitedOnce == false)
		{
			OptionalInfoSprt.spriteName = __SPRITENAME_OPTIONAL_INFO_ENTITY;
			OptionalInfoSprt.color = room._HasBeenVisitedOnce ? Color.white : Color.red;
			OptionalInfoSprt.MakePixelPerfect();

			OptionalInfoSprt.gameObject.SetActive(true);
		}
		else
		{
			OptionalInfoSprt.gameObject.SetActive(false);
		}
	}

#endregion


	public void OnClick()
	{
		// The map decides what the click does, based on its mode.
		Logic.Get().Map.OnTileClicked(this);
	}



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
