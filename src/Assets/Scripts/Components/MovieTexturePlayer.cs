using UnityEngine;

/// <summary>
/// Plays the movie texture of a UITexture once it is ready to play, retrying every frame until
/// then.
/// </summary>
public class MovieTexturePlayer : TPBehavior
{
	[System.Serializable]
	public class MovieTexturePlayerDebug
	{
	}



	[SerializeField]
	protected UITexture _movieTextureHolder = null;

	protected MovieTexture _movieTexture;
	private bool _wantToPlayMovie = false;

	public MovieTexturePlayerDebug CustomDebug;



	/*******************
	 * TP METHODS
	*********************/
#region Core methods

	/// <summary> Called before Start(), never called again </summary>
	protected override void Awake()
	{
		base.Awake();

		// Hidden and stopped here so nothing shows before playback actually starts.
		_movieTextureHolder.enabled = false;	// will be enabled and played later
		// The holder's main texture must be a MovieTexture, or this cast throws.
		_movieTexture = (MovieTexture)_movieTextureHolder.material.mainTexture;
		_movieTexture.Stop();
	}

	/// <summary> Called upon scene start, just once </summary>
	protected override void Start()
	{
		base.Start();

		PlayMovie();
	}

	/// <summary> Called every frame </summary>
	protected override void Update()
	{
		base.Update();

		if (_wantToPlayMovie)
		{
			PlayMovie();
		}
	}

	/// <summary> Called every fixed update </summary>
	protected override void FixedUpdate()
	{
		base.FixedUpdate();
	}

	/// <summary> Called every frame, after Update </summary>
	protected override void LateUpdate()
	{
		base.LateUpdate();
	}

	/// <summary> Called every time the component becomes Enabled </summary>
	protected override void OnEnable()
	{
		base.OnEnable();
	}

	/// <summary> Called every time the component becomes Disabled </summary>
	protected override void OnDisable()
	{
		base.OnDisable();
	}

#endregion


	public void PlayMovie()
	{
		if (_movieTexture.isReadyToPlay == true)
		{
			_movieTextureHolder.enabled = true;
			_movieTexture.Play();

			if (_movieTextureHolder.audio != null)
				_movieTextureHolder.audio.Play();

			_wantToPlayMovie = false;
		}
		else
		{
			// Not ready yet, so Update calls PlayMovie again each frame until it succeeds.
			_wantToPlayMovie = true;
		}
	}

	public void StopMovie()
	{
		_movieTexture.Stop();
		if (_movieTextureHolder.audio != null)
			_movieTextureHolder.audio.Stop();

		_movieTextureHolder.enabled = false;
	}



	/*******************
	 * DEBUG METHODS
	*********************/
	#region Debug methods

	/// <summary> Called every frame ONLY IF DEBUG </summary>
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	#endregion
}
