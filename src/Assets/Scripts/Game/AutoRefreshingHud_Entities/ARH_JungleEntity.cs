using System;
using UnityEngine;

/// <summary>
/// Camp HUD for the jungle: the room being explored with its progress, or a "no room" label, and in
/// both cases the camp entity's action power.
/// </summary>
public class ARH_JungleEntity : AutoRefreshingHud_CampEntity
{
	#region Variables
		#region Protected
		[SerializeField]
		protected UILabel _noRoomLbl;
		[SerializeField]
		protected GenericTweeningGauge _gauge;
		[SerializeField]
		protected UILabel _actionPowerLbl;
		#endregion
	#endregion

	#region Debug
	#pragma warning disable 0414

	#region Variables
	[Serializable]
	public class ARH_JungleEntityDebug
	{
	}
	#endregion

	#region Debug passed
	public ARH_JungleEntityDebug CustomDebug = new ARH_JungleEntityDebug();
	#endregion

	#pragma warning restore 0414
	#endregion

	#region Unity
		#region State
		/** Function <summary> Initiation function of MonoBehaviour instances </summary> */
		protected override void Awake()
		{
			base.Awake();
		}
		
		/** Function <summary> Initiation function of MonoBehaviour instances that is called before the first frame's update </summary> */
		protected override void Start()
		{
			base.Start();
		}
		
		/** Function <summary> Called every frame </summary> */
		protected override void Update()
		{
			base.Update();
		}
		
		/** Function <summary> Called every fixed framerate frame </summary> */
		protected override void FixedUpdate()
		{
			base.FixedUpdate();
		}
		
		/** Function <summary> Called after every component got their Update() call </summary> */
		protected override void LateUpdate()
		{
			base.LateUpdate();
		}
		
		/** Function <summary> Called when the instance is being enabled </summary> */
		protected override void OnEnable()
		{
			base.OnEnable();
		}
		
		/** Function <summary> Called when the instance is being disabled </summary> */
		protected override void OnDisable()
		{
			base.OnDisable();
		}
		#endregion
	#endregion

	#region Functions
		#region Protected

		/** Function <summary> Refreshes the HUD's display </summary>
		 *  Param None <type> None </type> <desc> No param </desc> */
		protected override void RefreshContent()
		{
			base.RefreshContent();

			// Player has unlocked a room
			if (Logic.Get().CurrentlyExploredRoom != null)
			{
				// Label and gauge are switched as a pair so exactly one of them shows.
				_noRoomLbl.gameObject.SetActive(false);
				_gauge.gameObject.SetActive(true);
			
				// The caption reads like "<room type> [3,5]", with the room type localized by its
				// enum name. Both values are floored, so 12.9 explored of 30 shows as 12 of 30.
				_gauge.Init(string.Format("{0} [{1},{2}]", Localization.Get(Logic.Get().CurrentlyExploredRoom.RoomType.ToString()), Logic.Get().CurrentlyExploredRoom.MapPosition.x, Logic.Get().CurrentlyExploredRoom.MapPosition.y),
				            Mathf.FloorToInt(Logic.Get().CurrentlyExploredRoom.ExploredValue),
				            Mathf.FloorToInt(Logic.Get().CurrentlyExploredRoom._ExplorationNeededValue),
				            0);
			}
			// No room unlocked
			else
			{
				_gauge.gameObject.SetActive(false);
				_noRoomLbl.gameObject.SetActive(true);
			}

			// Action power is in hundredths, so 150 shows as "<caption>  x1.5". The format puts
			// argument {1} first.
			_actionPowerLbl.text = string.Format("{1}  x{0}", Math.Round(_targetAsCampEntity.GetActionPower() * 0.01f, 2), Localization.Get("Efficiency_caps_spaced"));
		}

		/** Function <summary> Checks for inputs </summary> */
		protected override void DebugInputs()
		{
			base.DebugInputs();
		}
		#endregion
	#endregion
}
