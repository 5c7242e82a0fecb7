using UnityEngine;

/// <summary>
/// The camp's water supplies: each survivor drinks one every night (DayManager). Drinking below zero ends the game (water defeat):
/// the value stays at -1 and the game over shows when the day starts.
/// </summary>
public class WaterSupplies : TPSingleton<WaterSupplies>
{
	#region <Variables>
	/// <summary>Supplies at the start of a new game.</summary>
	[SerializeField] protected int _value = 10;
	#endregion

	#region <Properties>
	/// <summary>Every change is written in the effects log.</summary>
	public int Value
	{
		get { return _value; }
		set
		{
			// The offset uses the unclamped value, so 2 - 4 logs -4 while the value stays at -1.
			int offset = value - _value;
			_value = Mathf.Max(value, -1);

			if (_extendedDebug.Logs) { TPDebug.Log(string.Format("Water supplies {0}{1} => {2}", offset < 0 ? string.Empty : "+", offset, _value), this); }
			// The shown supplies never go below 0.
			TPSingleton<EffectsLog>.Get().AddEntry(Localization.Format(Constants.__LOC_LOG_WATER_SUPPLIES_OFFSET, offset < 0 ? string.Empty : "+", offset, Mathf.Max(_value, 0)));

			if (_value < 0)
			{
				TPSingleton<EffectsLog>.Get().AddEntry(string.Format("[b]{0}{2}{1}[/b]", Constants.__STRING_BBCODE_RED, Constants.__STRING_BBCODE_PINKISH_RED, Localization.Get(Constants.__LOC_LOG_NO_MORE_WATER)));
				TPSingleton<Logic>.Get().GameIsOver = true;
			}
		}
	}
	#endregion

	#region <Methods>
	public void Load(int value)
	{
		// Sets the value without a log entry or a defeat check.
		_value = value;
	}
	#endregion
}
