// Stands in for NGUI (the Tasharen UI library): UILabel, a text widget (NGUI BBCode such as [b] or [ff0000] stays in the text). Keeps only the members the game calls.
public class UILabel : UIWidget
{
	[UnityEngine.SerializeField] protected string mText = "";

	public int fontSize = 16;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	/// <summary>Shows the localized text of the key, and keeps the key on the label's UILocalize (if any) for language changes.</summary>
	public void SetLocalizeKey(string key)
	{
		UILocalize localize = GetComponent<UILocalize>();
		if (localize != null)
			localize.key = key;
		text = Localization.Get(key);
	}
}
