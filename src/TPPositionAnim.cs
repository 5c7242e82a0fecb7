/*
 * Moves the object back and forth between its starting position and that position plus posBOffset.
 * The timing base class calls OnStart when each leg begins and OnUpdate every frame with progress
 * from 0 to 1.
 */
using UnityEngine;

public class TPPositionAnim : TPTimedRangedAnim
{
	private Vector3 posA;
	private Vector3 posB;

	// extra settings
	public Vector3 posBOffset;
	
	protected override void Awake()
	{
		base.Awake();
	}

	protected override void OnUpdate()
	{
		// The same progress value drives the A-to-B leg or the reverse leg, depending on
		// direction.
		if(_isGoingToB)
		{
			if(this.IsSmooth)
			{
				// SmoothStep eases each axis in and out: between x 0 and 10, progress 0.25 gives
				// about 1.56 instead of 2.5.
				float x = Mathf.SmoothStep(posA.x, posB.x, this._elapsedTime01);
				float y = Mathf.SmoothStep(posA.y, posB.y, this._elapsedTime01);
				float z = Mathf.SmoothStep(posA.z, posB.z, this._elapsedTime01);
				this._transform.position = new Vector3(x, y, z);
			}
			else
			{
				this._transform.position = Vector3.Lerp(posA, posB, this._elapsedTime01);
			}
		}
		else
		{
			if(this.IsSmooth)
			{
				float x = Mathf.SmoothStep(posB.x, posA.x, this._elapsedTime01);
				float y = Mathf.SmoothStep(posB.y, posA.y, this._elapsedTime01);
				float z = Mathf.SmoothStep(posB.z, posA.z, this._elapsedTime01);
				this._transform.position = new Vector3(x, y, z);
			}
			else
			{
				this._transform.position = Vector3.Lerp(posB, posA, this._elapsedTime01);
			}
		}
	}

	protected override void OnStart(bool init)
	{
		// The endpoints are captured only on the first start, so later legs reuse them rather than
		// the current position.
		if(init)
		{
			posA = this._transform.position;
			posB = posA + posBOffset;
		}
	}
}
