/*
 * Runs the credits scene: Awake reads two PlayerPrefs flags, Start hides the skip label and listed
 * objects according to them and fades in from black. When the scene was entered from the main
 * menu, Escape calls Finish, which fades out once. After the fade, the next level id is stored in
 * PlayerPrefs and the loading screen scene is loaded. _isFinished keeps Finish from starting a
 * second fade or load.
 */
using UnityEngine;

public class CreditsLogic : TPSingleton<CreditsLogic>
{
	#region Exposed
	[SerializeField]
	protected string _nextLevelId = "MainMenu";
	[SerializeField]
	protected UILabel _escapeToSkipLbl;

	[SerializeField]
	protected GameObject[] _toDisableIfNotFinished;
	#endregion


	#region Fetched
	#endregion


	#region Internal
	bool _comesFromMainMenu = true;
	bool _creditsUpgraded;
	bool _isFinished;
	#endregion


	#region Debug
	#endregion


	#region Properties
	#endregion


	#region Methods
	protected override void Awake()
    {
		base.Awake();

		// A missing key defaults to coming from the menu, while a missing upgrade key defaults to
		// not upgraded.
		_comesFromMainMenu = PlayerPrefs.GetInt("ComingFromMenu", 1) == 1;
		_creditsUpgraded = PlayerPrefs.GetInt("CreditsUpg", 0) == 1;
	}
	
	
	protected override void Start()
	{
		base.Start();
		
		if (!_comesFromMainMenu)
		{
			_escapeToSkipLbl.gameObject.SetActive(false);
		}

		// Null entries in the array are skipped.
		if (!_creditsUpgraded && _toDisableIfNotFinished != null)
		{
			for (int i = 0; i < _toDisableIfNotFinished.Length; i++)
			{
				if (_toDisableIfNotFinished[i] != null) _toDisableIfNotFinished[i].SetActive(false);
			}
		}

		CameraFade.StartAlphaFade(Color.black, true, 1.0f, 0.0f, OnScreenFadeInFinish, false );

		_isFinished = false;
	}
	
	
	protected override void Update()
	{
		base.Update();
		
		// Skipping is only possible when arriving from the main menu; otherwise the credits run
		// until Finish is called from elsewhere.
		if (_comesFromMainMenu && (!_isFinished && Input.GetKeyDown(KeyCode.Escape)))
		{
			Finish();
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


	public void Finish()
	{
		if ( _isFinished ) return;

		CameraFade.StartAlphaFade(Color.black, false, 1.0f, 0.0f, OnScreenFadeOutFinish, true);
		_isFinished = true;
	}


	public void OnScreenFadeInFinish()
	{

	}


	/// <summary>
	/// The loading screen is loaded here rather than the target itself; the target scene is handed
	/// over through the SceneToLoad key.
	/// </summary>
	public void OnScreenFadeOutFinish()
	{
		PlayerPrefs.SetString("SceneToLoad", _nextLevelId );
		Application.LoadLevel("LoadingScreen");
	}
	#endregion
}
