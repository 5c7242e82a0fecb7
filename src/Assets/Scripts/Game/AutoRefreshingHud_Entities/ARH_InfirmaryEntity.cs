using System;
using UnityEngine;

/// <summary>
/// HUD for the infirmary camp entity. It binds its slot HUDs to the medic, sickness and injury
/// slots and shows missing-staff hints and the action power.
/// </summary>
public class ARH_InfirmaryEntity : AutoRefreshingHud_CampEntity
{
	#region Variables
		#region Protected
		[SerializeField]
		protected UILabel _noMedicLbl;
		[SerializeField]
		protected UILabel _noPatientLbl;
		[SerializeField]
		protected UILabel _actionPowerLbl;

		/** Variable <summary> Target as an infirmary entity </summary> */
		protected InfirmaryCampEntity _targetAsInfirmaryEntity;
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
		#region Public
		/// <summary>
		/// Setting the target also rebinds slot HUDs by fixed index: 0 medic, 1 sickness, 2 injury.
		/// A missing HUD or slot is skipped, and that HUD keeps its previous slot.
		/// </summary>
		public override Entity Target
		{
			get
			{
				return base.Target;
			}
			set
			{
				base.Target = value;

				// Holds null when the target is not an infirmary, and no slot HUD is rebound.
				_targetAsInfirmaryEntity = _target as InfirmaryCampEntity;

				if (_targetAsInfirmaryEntity != null)
				{
					if (_slotsHuds.Length >= 1 && _slotsHuds[0] != null && _targetAsInfirmaryEntity._MedicSlot != null)
					{
						_slotsHuds[0].TargetSlot = _targetAsInfirmaryEntity._MedicSlot;
					}

					if (_slotsHuds.Length >= 2 && _slotsHuds[1] != null && _targetAsInfirmaryEntity._SicknessSlot != null)
					{
						_slotsHuds[1].TargetSlot = _targetAsInfirmaryEntity._SicknessSlot;
					}

					if (_slotsHuds.Length >= 3 && _slotsHuds[2] != null && _targetAsInfirmaryEntity._InjurySlot != null)
					{
						_slotsHuds[2].TargetSlot = _targetAsInfirmaryEntity._InjurySlot;
					}
				}
			}
		}
		#endregion
		#region Protected

		/** Function <summary> Refreshes the HUD's display </summary>
		 *  Param None <type> None </type> <desc> No param </desc> */
		protected override void RefreshContent()
		{
			base.RefreshContent();

			// Assumes the target is an infirmary whose three slots are all non-null; otherwise
			// this throws.
			_noMedicLbl.gameObject.SetActive(_targetAsInfirmaryEntity._MedicSlot.AssignedCharacter == null);
			_noPatientLbl.gameObject.SetActive(_targetAsInfirmaryEntity._InjurySlot.AssignedCharacter == null && _targetAsInfirmaryEntity._SicknessSlot.AssignedCharacter == null);
			// Action power is divided by 100 and rounded to two decimals, with the localized label
			// printed first. For example, 125 shows "<label>  x1.25".
			_actionPowerLbl.text = string.Format("{1}  x{0}", System.Math.Round(_targetAsInfirmaryEntity.GetActionPower() * 0.01f, 2), Localization.Get("Efficiency_caps_spaced"));
		}
		#endregion
	#endregion
}
