using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class SavedData_Character
{
	public float[]		StatesValues;
	public float		CharXp;
	public int			CharLvl;
	public int			SkillPointsToDistribute;
	public Dictionary<string, Vector2>	Opinions;  	// string = name of the character,
													// float = opinion value,
													// float = UnityEngine.Random buffered offset
	public Dictionary<string, Vector2>	Skills;		// string = name of the skill,
													// float = skill value,
													// float = skill total Xp
	public List<string>				UnlockedTraits;	// list of trait type names
	public float				TraitsXp;
	public string					SlotId;	// string = slot id (the slot where the char is, either camp, car or seat)


	public SavedData_Character()
	{
		// One slot per character state, sized from CharacterState.__NbCharacterStates at
		// construction.
		StatesValues = new float[CharacterState.__NbCharacterStates];
		CharXp = 0;
		// New characters start at level 1, not 0.
		CharLvl = 1;
		SkillPointsToDistribute = 0;
		Opinions = new Dictionary<string, Vector2>();
		Skills = new Dictionary<string, Vector2>();
		UnlockedTraits = new List<string>();
		TraitsXp = 0;
		SlotId = null;
	}

	/// <summary>
	/// Inserts or overwrites. x holds the opinion value and y the buffered random offset.
	/// </summary>
	public void UpdateOpinion(string name, float val, float bufferedOffset)
	{
		if (Opinions.ContainsKey(name)) Opinions[name] = new Vector2(val,bufferedOffset);
		else Opinions.Add(name,new Vector2(val,bufferedOffset));
	}

	/// <summary>
	/// Inserts or overwrites. x holds the skill value and y the total skill xp.
	/// </summary>
	public void UpdateSkill(string name, float val, float xp)
	{
		if (Skills.ContainsKey(name)) Skills[name] = new Vector2(val,xp);
		else Skills.Add(name, new Vector2(val,xp));
	}
}
