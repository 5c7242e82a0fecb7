using UnityEngine;

/// <summary>
/// Slot HUD with one skill display and two state gauges. It follows either the character being
/// dragged or the character assigned to the target slot.
/// </summary>
public class ARH_OneSkillTwoStatesSlot : AutoRefreshingHud_CampEntitySlot
{
	#region Variables
		#region Protected
		[SerializeField]
		protected CharacterSkillDisplay _skillDisplay;
		[SerializeField]
		protected CharacterStateGauge _stateDisplay;
		[SerializeField]
		protected CharacterStateGauge _otherStateDisplay;
		#endregion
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

			// Dragged character info
			if (_isDraggedCharInfo)
			{
				// Can happen if the player scroll down the CLH really fast
				if ( CampEntitiesSlotsManager.Get()._SlotPickingCharacter == null)
				{
					// Returning leaves the displays showing whatever character they last received.
					return;
				}

				// The picked character is read from the manager on every refresh, so the displays
				// follow the current drag.
				_skillDisplay.SetValue( CampEntitiesSlotsManager.Get()._SlotPickingCharacter );
				_stateDisplay.Init( CampEntitiesSlotsManager.Get()._SlotPickingCharacter );
				_otherStateDisplay.Init ( CampEntitiesSlotsManager.Get()._SlotPickingCharacter );
			}
			// Slot display
			else
			{
				// Can happen if the player scroll down the CLH really fast
				if (TargetSlot == null  ||  TargetSlot.AssignedCharacter == null)
				{
					// An empty or missing slot returns without clearing the displays, so they keep
					// the last character's values.
					return;
				}

				_skillDisplay.SetValue( TargetSlot.AssignedCharacter );
				_stateDisplay.Init( TargetSlot.AssignedCharacter );
				_otherStateDisplay.Init ( TargetSlot.AssignedCharacter );
			}
		}
		#endregion
	#endregion
}
