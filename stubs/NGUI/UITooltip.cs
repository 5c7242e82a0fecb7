// Stands in for NGUI (the Tasharen UI library): UITooltip, the one tooltip of the UI. Keeps only the members the game calls.
using UnityEngine;

/// <summary>ShowText puts the text in the tooltip's label and shows the label and background; null or empty hides them.</summary>
public class UITooltip : MonoBehaviour
{
	static UITooltip mInstance;

	public UILabel text;
	public UISprite background;

	void Awake()
	{
		mInstance = this;
	}

	void OnDestroy()
	{
		if (mInstance == this)
			mInstance = null;
	}

	public static void ShowText(string tooltipText)
	{
		if (mInstance == null)
			return;
		bool visible = !string.IsNullOrEmpty(tooltipText);
		if (mInstance.text != null)
		{
			mInstance.text.text = tooltipText;
			mInstance.text.gameObject.SetActive(visible);
		}
		if (mInstance.background != null)
			mInstance.background.gameObject.SetActive(visible);
	}
}
