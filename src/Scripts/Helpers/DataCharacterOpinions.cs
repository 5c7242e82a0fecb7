/*
 * Stores a character's opinions of other characters as a serializable list in a ScriptableObject.
 * Each entry pairs a target character name with a value that AddToValue keeps within -100 to 100.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataCharacterOpinions : ScriptableObject
{
	public List<DataCharacterOpinion> Opinions;
}


[System.Serializable]
public class DataCharacterOpinion
{
	public const float __MIN_OPINION_VALUE = -100;
	public const float __MAX_OPINION_VALUE = 100;

	[SerializeField] protected string _name;
	[SerializeField] protected float _value;

	
	/// <summary>
	/// The copy constructor takes the name through _TargetCharacter and copies the value as is.
	/// </summary>
	public DataCharacterOpinion(DataCharacterOpinion original)
	{
		_value = original._value;
		_name = original._TargetCharacter;
	}
	
	public DataCharacterOpinion(string name, float val, float bufferedOffset)
	{
		// The value is stored unclamped, and only later changes through AddToValue are clamped.
		_value = val;
		_name = name;
	}

	public string _TargetCharacter { get { return _name; } }
	
	public float GetValue()
	{
		return _value;
	}

	protected void SetValue(float val)
	{
		_value = Mathf.Clamp(val, __MIN_OPINION_VALUE, __MAX_OPINION_VALUE);
	}
	
	/// <summary>
	/// For example, a value of 90 plus an offset of 25 is clamped to 100.
	/// </summary>
	public void AddToValue(float offset)
	{
		SetValue(_value + offset);
	}
}
