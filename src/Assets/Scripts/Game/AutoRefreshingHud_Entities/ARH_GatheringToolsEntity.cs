using UnityEngine;

/// <summary>
/// HUD for a gathering camp entity. It shows the one display that matches the gather focus flag
/// currently set, plus an estimated yield label for the four single-resource focuses.
/// </summary>
public class ARH_GatheringToolsEntity : AutoRefreshingHud_CampEntity
{
	#region Variables
		#region Protected
		[SerializeField]
		protected GameObject _noFocusDisplay;
		[SerializeField]
		protected GameObject _woodDisplay;
		[SerializeField]
		protected GameObject _stoneDisplay;
		[SerializeField]
		protected GameObject _ropeDisplay;
		[SerializeField]
		protected GameObject _medicineDisplay;
		[SerializeField]
		protected GameObject _everythingDisplay;
		
		[SerializeField]
		protected UILabel _woodEstimatedResultLbl;
		[SerializeField]
		protected UILabel _stoneEstimatedResultLbl;
		[SerializeField]
		protected UILabel _ropeEstimatedResultLbl;
		[SerializeField]
		protected UILabel _medicineEstimatedResultLbl;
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
			// Every display is hidden first and then at most one is shown. Flags are tested in the
			// order below and the first set one wins. If no flag is set, nothing stays visible.
			base.RefreshContent();

			// Deactivate every kind of display
			HideAllDisplays();

			// Nothing
			if (GameFlags.Get().GetFlag("CAMP_Gather_Nothing").value)
			{
				_noFocusDisplay.SetActive(true);
			}
			// Wood
			else if (GameFlags.Get().GetFlag("CAMP_Gather_Wood").value)
			{
				_woodDisplay.SetActive(true);

				// The estimate depends on the characters currently assigned to the target entity,
				// so the label changes as characters are assigned or removed.
				Vector2 estimatedWood =
					DataUsableItemEffectList.GetEstimatedResults("CAMP_Gather_Wood", _targetAsCampEntity._AssignedCharacters, 0);

				// x is shown as the low end and y as the high end, both floored. For example,
				// (2.7, 5.2) reads "+ 2-5".
				_woodEstimatedResultLbl.text = string.Format("+ {0}-{1}", Mathf.FloorToInt(estimatedWood.x), Mathf.FloorToInt(estimatedWood.y));
			}
			// Stone
			else if (GameFlags.Get().GetFlag("CAMP_Gather_Stone").value)
			{
				Vector2 estimatedStone =
					DataUsableItemEffectList.GetEstimatedResults("CAMP_Gather_Stone", _targetAsCampEntity._AssignedCharacters, 0);

				// The label is written before its display is activated. Wood does the reverse; the
				// result on screen is the same.
				_stoneEstimatedResultLbl.text = string.Format("+ {0}-{1}", Mathf.FloorToInt(estimatedStone.x), Mathf.FloorToInt(estimatedStone.y));
				_stoneDisplay.SetActive(true);
			}
			// Rope
			else if (GameFlags.Get().GetFlag("CAMP_Gather_Rope").value)
			{
				Vector2 estimatedRope =
					DataUsableItemEffectList.GetEstimatedResults("CAMP_Gather_Rope", _targetAsCampEntity._AssignedCharacters, 0);

				_ropeEstimatedResultLbl.text = string.Format("+ {0}-{1}", Mathf.FloorToInt(estimatedRope.x), Mathf.FloorToInt(estimatedRope.y));
				_ropeDisplay.SetActive(true);
			}
			// Medicine
			else if (GameFlags.Get().GetFlag("CAMP_Gather_MedicinalPlants").value)
			{
				Vector2 estimatedMedicinalPlants =
					DataUsableItemEffectList.GetEstimatedResults("CAMP_Gather_MedicinalPlants", _targetAsCampEntity._AssignedCharacters, 0);

				_medicineEstimatedResultLbl.text = string.Format("+ {0}-{1}", Mathf.FloorToInt(estimatedMedicinalPlants.x), Mathf.FloorToInt(estimatedMedicinalPlants.y));
				_medicineDisplay.SetActive(true);
			}
			// Everything
			else if (GameFlags.Get().GetFlag("CAMP_Gather_All").value)
			{
				_everythingDisplay.SetActive(true);
			}
		}

		/** Function <summary> Hides all specific gathering display </summary> */
		protected void HideAllDisplays()
		{
			// All six display references must be assigned in the inspector, or this throws before
			// the right display is shown.
			_noFocusDisplay.SetActive(false);
			_woodDisplay.SetActive(false);
			_stoneDisplay.SetActive(false);
			_ropeDisplay.SetActive(false);
			_medicineDisplay.SetActive(false);
			_everythingDisplay.SetActive(false);
		}
		#endregion
	#endregion
}
