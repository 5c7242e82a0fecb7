/*
 * Monster definition holding its prefab name and damage range.
 */
using UnityEngine;

public class DataMonster
{
	public readonly string _PrefabName;
	public readonly Vector2 _DamageRange;
	public DataMonster(string prefabName, Vector2 damageRange)
	{
		_PrefabName = prefabName;
		_DamageRange = damageRange;
	}

	public float GetDamage()
	{
		// The int Random.Range excludes its max, so +1 makes the upper bound reachable: the range
		// (2.7, 5.9) truncates to 2 and 5 and yields 2 to 5.
		return Random.Range((int)_DamageRange.x, ((int)_DamageRange.y + 1));
	}
}
