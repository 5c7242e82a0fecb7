// Stands in for NGUI (the Tasharen UI library): TypewriterEffect. Keeps only the members the game calls.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reveals the text of the UILabel on its object, charsPerSecond, over the frames; a [..] markup tag comes in one
/// step. At the end (or on Finish) the whole text shows and onFinished runs.
/// ResetToBeginning starts over with the label's current text.
/// </summary>
[RequireComponent(typeof(UILabel))]
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	UILabel mLabel;
	string mFullText = "";
	int mOffset;
	float mNextChar;
	bool mReset = true;
	bool mActive;

	public bool isActive
	{
		get { return mActive; }
	}

	public void ResetToBeginning()
	{
		mReset = true;
		mActive = true;
		Update();
	}

	/// <summary>Shows the whole text at once and runs onFinished.</summary>
	public void Finish()
	{
		if (!mActive)
			return;
		mActive = false;
		if (!mReset)
		{
			mOffset = mFullText.Length;
			mLabel.text = mFullText;
		}
		EventDelegate.Execute(onFinished);
	}

	void Update()
	{
		if (!mActive)
			return;

		if (mReset)
		{
			mReset = false;
			mLabel = GetComponent<UILabel>();
			mFullText = mLabel.text;
			mOffset = 0;
			mNextChar = Time.time;
		}

		float delay = 1f / Mathf.Max(1, charsPerSecond);
		while (mOffset < mFullText.Length && mNextChar <= Time.time)
		{
			int tagEnd = mFullText[mOffset] == '[' ? mFullText.IndexOf(']', mOffset) : -1;
			mOffset = tagEnd > 0 ? tagEnd + 1 : mOffset + 1;
			mNextChar += delay;
		}

		mLabel.text = mFullText.Substring(0, mOffset);

		if (mOffset >= mFullText.Length)
		{
			mActive = false;
			EventDelegate.Execute(onFinished);
		}
	}
}
