using UnityEngine;
using System.Collections;

/// <summary>
/// Sign shown for a while when a monster attacks (played by EffectsLog)
/// </summary>
public class MonsterAttackSignAnim : TPBehavior
{
	[SerializeField] protected float _duration = 1.0f;

	public IEnumerator Play()
	{
		gameObject.SetActive(true);

		yield return new WaitForSeconds(_duration);

		gameObject.SetActive(false);
	}
}
