// Stands in for NGUI (the Tasharen UI library): UISavedOption, on the toggles of the main menu's options panel. Keeps only what they need.
using UnityEngine;

/// <summary>Keeps its toggle's state in the PlayerPrefs under keyName: read back when enabled, saved on each change.</summary>
public class UISavedOption : MonoBehaviour
{
	public string keyName;

	UIToggle mCheck;

	void Awake()
	{
		mCheck = GetComponent<UIToggle>();
	}

	void OnEnable()
	{
		mCheck.value = PlayerPrefs.GetInt(keyName, mCheck.startsActive ? 1 : 0) != 0;
		EventDelegate.Add(mCheck.onChange, SaveState);
	}

	public void SaveState()
	{
		PlayerPrefs.SetInt(keyName, mCheck.value ? 1 : 0);
	}
}
