/*
 * Loads, asynchronously, the scene named in PlayerPrefs under SceneToLoad, falling back to
 * MainMenu when the key is unset. Awake reads the name and Start launches the loading coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingScreenLogic : TPSingleton<LoadingScreenLogic>
{
	//-- SerializeFields
	[SerializeField] private UILabel _loadingLbl;

	//-- Private attribs
	private string _sceneToLoad = "Game";
	private AsyncOperation sceneLoading;


    //-- Debug
	[System.Serializable]
	public class LoadingScreenLogicDebug { }
	public LoadingScreenLogicDebug CustomDebug;



	//--------------------------------------------------
	// Unity Callbacks
	//--------------------------------------------------
	protected override void Awake()
	{
		base.Awake();

        // This always overwrites the Game default set on the field, so that default is never used.
        _sceneToLoad = PlayerPrefs.GetString("SceneToLoad", "MainMenu");
	}

	protected override void Start()
	{
		base.Start();

		StartCoroutine(LoadNextScene());
	}

	protected override void Update()
	{
		base.Update();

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

	private IEnumerator LoadNextScene()
	{
        // Yielding the AsyncOperation suspends the coroutine until the scene load completes.
        sceneLoading = Application.LoadLevelAsync(_sceneToLoad);
        yield return sceneLoading;
	}

    //--------------------------------------------------
	// Debug Functions
	//--------------------------------------------------
	protected override void DebugInputs()
	{
		base.DebugInputs();
		
	}
}
