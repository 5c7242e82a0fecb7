/*
 * Base for animations that go back and forth between two states. Each frame it turns the time
 * since the current leg began into progress from 0 to 1 and lets the subclass apply it. When
 * progress reaches 1, it starts the next leg in the other direction.
 */
using UnityEngine;

public abstract class TPTimedRangedAnim : TPBehavior
{
	protected bool _isGoingToB { get; private set; }

	protected float _startTime { get; private set; }

	protected float _elapsedTime01 { get; private set; }

	public bool IsInitiallyPlaying = true;
	public bool IsSmooth;
	public float Duration = 1f;
	public float TimeOffset;
	
	protected override void Awake()
	{
		base.Awake();
		
		// Itinialize members
		if(this.TimeOffset == -1f)
			this.TimeOffset = Random.value;
		// A TimeOffset of -1 is replaced by a random value above. The offset is clamped to 0..1
		// and added to progress, so with Duration 2 and offset 0.5 the first leg ends after one
		// second.
		this.TimeOffset = Mathf.Clamp01(this.TimeOffset);

		if(this.IsInitiallyPlaying)
			this.StartAnim(true);
	}
	
	protected override void Update()
	{
		base.Update();
		
		// Update elapsed time
		this._elapsedTime01 = Mathf.Clamp01((Time.time - this._startTime) / this.Duration + this.TimeOffset);
		
		// Update pos
		this.OnUpdate();

		// Start new anim if over
		if(this._elapsedTime01 == 1f)
			this.StartAnim();
	}

	public void StartAnim(bool init = false)
	{
		this._startTime = Time.time;

		if(init)
			this._isGoingToB = true;
		else
		{
			this._isGoingToB = !this._isGoingToB;

			// Clearing the offset confines it to the first leg, so later legs run the full
			// Duration.
			if(this.TimeOffset != 0)
				this.TimeOffset = 0f;
		}

		this.OnStart(init);
	}

	protected abstract void OnUpdate();

	protected abstract void OnStart(bool init);
}
