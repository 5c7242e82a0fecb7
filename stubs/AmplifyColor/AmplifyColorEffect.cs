// Stand-in for Amplify Color's AmplifyColorEffect (camera colour grading by LUT textures), with only the members
// the game calls (DayManager.cs). Nothing is rendered here: the effect keeps its LUTs, mask and blend amount.
using UnityEngine;

public class AmplifyColorEffect : MonoBehaviour
{
	// colour grading LUT
	public Texture LutTexture;
	// LUT blended towards by BlendAmount
	public Texture LutBlendTexture;
	// where the grading applies (null: everywhere)
	public Texture MaskTexture;
	public float BlendAmount;
}
