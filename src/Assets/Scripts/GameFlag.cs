/// <summary>
/// Named boolean flag that raises ValueChanged only when its value actually changes.
/// </summary>
[System.Serializable]
public class GameFlag
{
	public delegate void FlagDelegate();
	public delegate void FlagDelegateValue(bool val);
	public event FlagDelegateValue ValueChanged;
	
	public string Name;
	public bool ValueOnStart;
	
	protected bool _value;
	public bool value
	{
		get
		{
			return _value;
		}
		set
		{
			if (_value == value)
			{
				return;
			}
			
			_value = value;
			TriggerOnValueChanged();
		}
	}
	
	
	public void Init()
	{
		// Seeding the opposite value first forces the setter to see a change, so listeners are
		// always notified even when the value is unchanged.
		_value = !ValueOnStart;
		value = ValueOnStart;
	}
	
	public void Load(bool val)
	{
		_value = !val;
		value = val;
	}

	private void TriggerOnValueChanged()
	{
		if (ValueChanged != null)
		{
			ValueChanged(value);
		}
	}
}
