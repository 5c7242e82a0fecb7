// Stands in for NGUI (the Tasharen UI library): UIScrollView. Keeps only the members the game calls.
// The content moves with the scroll view's own transform; ResetPosition brings it back to where it started (the top).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	Vector3 mStartPosition;

	void Awake()
	{
		mStartPosition = transform.localPosition;
	}

	public void ResetPosition()
	{
		transform.localPosition = mStartPosition;
	}
}
