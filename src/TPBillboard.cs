/*
 * Turns the object toward a camera every frame; the camera defaults to the main one, and one
 * static call can swap it on every billboard.
 */
using UnityEngine;

public class TPBillboard : MonoBehaviour
{
	public Camera CameraToLookAt;
	
	void Start()
	{
	    if (this.CameraToLookAt == null)
			this.CameraToLookAt = Camera.main;
	}
	
	void Update()
	{
	    this.transform.LookAt(this.CameraToLookAt.transform);
	}

	public static void SetCamForAllTPBillboards(Camera newCam)
	{
		TPBillboard[] billboards = FindObjectsOfType(typeof(TPBillboard)) as TPBillboard[];
		for(int i = 0; i < billboards.Length; i ++)
			billboards[i].CameraToLookAt = newCam;
	}
}
