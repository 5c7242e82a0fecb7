/*
 * Plays an intro movie from the texture on a renderer's material, then moves to the next scene
 * through the loading screen. Start stops the movie, starts a camera fade and asks to play. If the
 * movie is not ready yet, Update retries every frame. Once the movie has started, its end or an
 * Escape press starts a second fade. The fade's callback stores the target scene in PlayerPrefs
 * under SceneToLoad and loads LoadingScreen.
 */
using UnityEngine;

public class IntroLogic : TPSingleton<IntroLogic>
{
	//-- SerializeFields
	[SerializeField] protected Renderer _movieTextureHolder;
	[SerializeField] protected string _nextLevelId = "Game";
	
	//-- Protected attribs
	protected MovieTexture _movieTexture;

	private bool _wantToPlayMovie = false;
	private bool _movieStarted = false;
	
	//-- Debug
	[System.Serializable]
	public class IntroLogicDebug { }
	public IntroLogicDebug CustomDebug;
	
		
	//--------------------------------------------------
	// Unity Callbacks
	//--------------------------------------------------
	protected override void Awake()
	{
		base.Awake();
		
		_movieStarted = false;
	}
	
	protected override void Start()
	{
		base.Start();

		_movieTexture = (MovieTexture)_movieTextureHolder.material.mainTexture;
		_movieTexture.Stop();
		
		CameraFade.StartAlphaFade(Color.black, true, 1f, 0f, OnScreenFadeInFinish, false);
		PlayMovie();
	}
	
	protected override void Update()
	{
		base.Update();

		if (_wantToPlayMovie)
		{
			PlayMovie();
		}

		if (_movieStarted)
		{
			if (!_movieTexture.isPlaying || Input.GetKeyDown(KeyCode.Escape))
			{
				CameraFade.StartAlphaFade(Color.black, false, 1f, 0f, OnScreenFadeOutFinish, true);
				// Cleared so the fade-out starts only once, even though Update keeps running.
				_movieStarted = false;
			}
		}
	}
	
	protected override void FixedUpdate()
	{
		base.FixedUpdate();
	}
	
	protected override void LateUpdate()
	{
		base.LateUpdate();
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
	}


	//--------------------------------------------------
	// Public methods
	//--------------------------------------------------
	public void PlayMovie()
	{
		if (_movieTexture.isReadyToPlay)
		{
			_movieTexture.Play();
			_movieTextureHolder.audio.Play();
			// Cleared so that Update stops retrying once playback has begun.
			_wantToPlayMovie = false;
			_movieStarted = true;
		}
		else
		{
			_wantToPlayMovie = true;
		}
	}
	//--------------------------------------------------
	// Event handlers
	//--------------------------------------------------
	public void OnScreenFadeInFinish()
	{
	}
	
	public void OnScreenFadeOutFinish()
	{
		// LoadingScreenLogic reads this key back in its Awake to know which scene to load.
		PlayerPrefs.SetString("SceneToLoad", _nextLevelId);
		Application.LoadLevel("LoadingScreen");
	}

   //--------------------------------------------------
	// Debug Functions
	//--------------------------------------------------
	protected override void DebugInputs()
	{
		base.DebugInputs();
		
	}
} // IntroLogic
