using UnityEngine;

// A character's state (Hunger, Fatigue, Sickness, Injury, Depression), in [0, __MAX_VALUE].
public class CharacterState
{
	public const int __NbCharacterStates = 5;
	public const float __MAX_VALUE = 100f;

	public readonly string _Id;
	protected float _value;

	public CharacterState (float value, string stateId)
	{
		_Id = stateId;
		_value = Mathf.Clamp(value, 0f, __MAX_VALUE);
	}

	public virtual float Value
	{
		get { return _value; }
		set { _value = Mathf.Clamp(value, 0f, __MAX_VALUE); }
	}
}

// A state that kills its owner when it reaches its maximum, the state being the cause of the death.
public class KillingState : CharacterState
{
	protected readonly LivingEntity _owner;

	public KillingState (float value, LivingEntity owner, string stateId) : base(value, stateId)
	{
		_owner = owner;
	}

	public override float Value
	{
		set
		{
			base.Value = value;
			if (_value == __MAX_VALUE)
				_owner.Die(_Id);
		}
	}
}
