using UnityEngine;

/// <summary>
/// Entity that can die (characters): a KillingState reaching its maximum calls Die() with its state id as the cause
/// </summary>
public class LivingEntity : Entity
{
	#region Public properties

	public bool _IsDead { get; protected set; }
	public bool _IsDeathFinalized { get; protected set; }
	/// <summary>
	/// Id of the state that killed the entity ("Hunger", "Fatigue", "Sickness", "Injury", "Depression")
	/// </summary>
	public string _DeathCause { get; protected set; }

	#endregion

	#region Death

	/// <summary>
	/// Kill the entity (called by the KillingState reaching its maximum)
	/// </summary>
	/// <param name="deathCause">Id of the state that caused the death</param>
	public void Die(string deathCause)
	{
		if (_IsDead)
		{
			return;
		}

		if (_extendedDebug.Logs)
		{
			TPDebug.Log(string.Format("Died of \"{0}\"", deathCause), this);
		}

		_IsDead = true;
		_DeathCause = deathCause;

		OnDeath();
	}

	protected virtual void OnDeath()
	{
	}

	#endregion
}
