using UnityEngine;
using System.Collections;

/// <summary>
/// The "game saved" feedback: shows its widget for a while (Logic.PlaySaveGameAnim runs Play on this, so this object stays active).
/// </summary>
public class SaveGameAnim : TPBehavior
{
	#region <Variables>
	[SerializeField] protected GameObject _feedbackGO;
	[SerializeField] protected float _duration = 2.0f;
	#endregion

	#region <Events>
	protected override void Awake()
	{
		base.Awake();

		_feedbackGO.SetActive(false);
	}
	#endregion

	#region <Methods>
	public IEnumerator Play()
	{
		_feedbackGO.SetActive(true);

		yield return new WaitForSeconds(_duration);

		_feedbackGO.SetActive(false);
	}
	#endregion
}
