// Stands in for NGUI (the Tasharen UI library): UILocalize. Keeps only the members the game calls.
using UnityEngine;

/// <summary>Sets its label's text from Localization: on Start, when enabled again, and on OnLocalize (language change).
/// An empty key takes the label's text as key.</summary>
public class UILocalize : MonoBehaviour
{
	public string key;

	bool mStarted;

	void OnEnable()
	{
		if (mStarted)
			OnLocalize();
	}

	void Start()
	{
		mStarted = true;
		OnLocalize();
	}

	void OnLocalize()
	{
		UILabel label = GetComponent<UILabel>();
		if (label == null)
			return;
		if (string.IsNullOrEmpty(key))
			key = label.text;
		if (!string.IsNullOrEmpty(key))
			label.text = Localization.Get(key);
	}
}
