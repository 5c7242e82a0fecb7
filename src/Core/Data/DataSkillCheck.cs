/*
 * Skill test of an actor's skill against a fixed difficulty.
 */
using System;
using UnityEngine;

public class DataSkillCheck
{
	public readonly string _SkillId;
	
	public readonly float _Difficulty;

	public DataSkillCheck (string skillId, float difficulty)
	{
		_SkillId = skillId;
		_Difficulty = difficulty;
	}
	
	/// <summary>
	/// Random.value scaled to 0..100 is compared with the odds, so odds of 35 succeed about 35% of
	/// the time.
	/// </summary>
	public bool SkillCheck (CharacterEntity actor) { return UnityEngine.Random.value * 100f <= GetSuccessOdds (actor); }

	/// <summary>
	/// The odds are 50 plus the actor's final skill minus the difficulty, rounded and clamped to
	/// 0..100: skill 30 against difficulty 45 gives 35.
	/// </summary>
	public float GetSuccessOdds (CharacterEntity actor) { return Mathf.Clamp (Mathf.Round (50f + actor.GetSkillFinalValue (_SkillId) - _Difficulty), 0f, 100f); }
}
