using UnityEngine;

/// <summary>
/// A label drawn twice, a back copy offset behind the front one, for a relief effect: both show the same text.
/// </summary>
public class StereoscopicLabel : TPBehavior
{
	#region <Variables>
	[SerializeField] protected UILabel _frontLbl;
	[SerializeField] protected UILabel _backLbl;
	#endregion

	#region <Properties>
	public string text
	{
		// Reads the front label only. The setter keeps both labels showing the same text.
		get { return _frontLbl.text; }
		set
		{
			_frontLbl.text = value;
			_backLbl.text = value;
		}
	}
	#endregion
}
