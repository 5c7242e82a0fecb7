// Stands in for NGUI (the Tasharen UI library): UIRoot, the top of a UI hierarchy and its virtual screen size. Keeps only the members the game calls.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public enum Scaling
	{
		Flexible,
		Constrained,
		ConstrainedOnMobiles,
	}

	public Scaling scalingStyle = Scaling.Flexible;
	public int manualWidth = 1280;
	public int manualHeight = 720;
}
