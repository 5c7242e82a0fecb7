/*
 * Keeps the game's display mode and chosen resolution, saving both in PlayerPrefs and applying
 * them through Screen.SetResolution. Awake reads the saved size and mode, finds that size in
 * Screen.resolutions, then assigns DisplayMode so its setter applies the mode. Letterboxed
 * fullscreen switches to the native resolution and only flags letterboxing; Update applies it
 * later by rescaling the viewport rects of the listed cameras so the picture keeps
 * _letterboxAspectRatio inside bars. Resolution stepping wraps around the supported list, and each
 * step goes through _ChosenResolution.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(UnityEngine.Camera))]
public class DisplayManager : TPSingleton<DisplayManager>
{
	public enum E_DisplayMode
	{
		Error				=	-1,
		Windowed			= 	0,
		FullscreenLetterboxed,
		FullscreenStretched
	}
	
	/// <summary>
	/// The default evaluates to (4/3)/(3/4) = 16/9, about 1.778. SetLetterBoxing compares this
	/// width/height target with the attached camera's aspect.
	/// </summary>
	[SerializeField] protected float _letterboxAspectRatio = (4f/3f)/(3f/4f);

	/// <summary>
	/// Only these cameras get their viewport rect changed; a null array or null slots are skipped.
	/// </summary>
	[SerializeField] UnityEngine.Camera[] _camerasToLetterbox;

	/* <letterboxing question>
	 * Calling SetLetterBoxing right after loading the game causes some issues.
	 * The loading screen is black and when going back to the main menu, its size is bigger (1,333x1,333 instead of 1,333x1), which is not the expected behavior in any way.
	 * For now, and while I'm waiting for a fix from Unity, let's setup a switch that will prevent letterboxing before I tell it to process.
	 */
	public bool DontLetterboxUntilToldTo;
	// </letterboxing question>

	protected E_DisplayMode _displayMode = E_DisplayMode.Error;
	/// <summary>
	/// Only width and height of this value are read; windowed and stretched modes use it.
	/// </summary>
	protected Resolution _chosenResolution;
	/// <summary>
	/// Captured once in Awake; letterboxed fullscreen always runs at this size.
	/// </summary>
	protected Resolution _nativeResolution;
	protected int _currentResolutionIndexField;

	protected Resolution[] _supportedResolutions;

	/// <summary>
	/// Set by the DisplayMode setter and cleared only by SetLetterBoxing, so a request stays
	/// pending until Update applies it.
	/// </summary>
	private bool		_pendingLetterBoxing;
	/// <summary>
	/// Makes Update wait one extra pass after a request, so the camera aspect is read at least a
	/// frame after Screen.SetResolution.
	/// </summary>
	private bool		_pendingLetterBoxingFrameHasPassed;
	private UnityEngine.Camera 	_letterboxingCam;


	protected override void Awake()
	{
		base.Awake();

		_letterboxingCam = GetComponent<UnityEngine.Camera>();

		_pendingLetterBoxing = false;
		_pendingLetterBoxingFrameHasPassed = false;
		_nativeResolution = Screen.currentResolution;
		// When no saved size exists, this defaults to 1280x720.
		_chosenResolution.width = PlayerPrefs.GetInt("Resolution Width", 1280);
		_chosenResolution.height = PlayerPrefs.GetInt("Resolution Height", 720);

		_supportedResolutions = Screen.resolutions;
		// FindIndex yields -1 when the saved size is not supported; the index setter then wraps to
		// the last entry and makes that the chosen resolution. A match reassigns the same size,
		// which the setter ignores.
		_currentResolutionIndex = Array.FindIndex(_supportedResolutions, (Resolution res) => { return ((res.width == _chosenResolution.width) && (res.height == _chosenResolution.height)); });

		// _displayMode starts at Error, so the setter applies any saved mode other than Error
		// instead of returning early.
		DisplayMode = (E_DisplayMode)PlayerPrefs.GetInt("DisplayMode", (int)E_DisplayMode.FullscreenLetterboxed);
		// The else branch also runs when the switch was already false, so the log line appears
		// whenever the switch is left unchanged.
		if(DisplayMode != E_DisplayMode.FullscreenLetterboxed && DontLetterboxUntilToldTo) // If the setting doesn't require letterboxing, let letterboxing live be possible
		{
			DontLetterboxUntilToldTo = false;
		}
		else
		{
			Debug.Log("Letterboxing is delayed!");
		}
	}

	protected override void Start()
	{
		base.Start();
	}
	
	protected override void Update()
	{
		base.Update();

		// A pending request waits while DontLetterboxUntilToldo is set; after that, the first pass
		// only marks the frame and the next pass applies it.
		if(_pendingLetterBoxing)
		{
			if(!DontLetterboxUntilToldTo)
			{
				if(_pendingLetterBoxingFrameHasPassed)
				{
					SetLetterBoxing();
				}
				else
				{
					_pendingLetterBoxingFrameHasPassed = true;
				}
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

	/// <summary>
	/// The setter ignores the current value. Leaving letterboxed mode resets camera rects before
	/// resizing, and Error matches no branch, so it is only stored. The mode is stored after the
	/// screen calls.
	/// </summary>
	public E_DisplayMode DisplayMode
	{
		get
		{
			return _displayMode;
		}
		set
		{
			if(_displayMode == value)
			{
				return;
			}
			
			if(value == E_DisplayMode.Windowed)
			{
				if(_displayMode == E_DisplayMode.FullscreenLetterboxed)
				{
					SetLetterBoxing(false);
				}
				
				Screen.SetResolution(_chosenResolution.width, _chosenResolution.height, false);
			}
			else if(value == E_DisplayMode.FullscreenLetterboxed)
			{
				Screen.SetResolution(_nativeResolution.width, _nativeResolution.height, true);
				_pendingLetterBoxingFrameHasPassed = false;
				_pendingLetterBoxing = true;
			}
			else if(value == E_DisplayMode.FullscreenStretched)
			{
				if(_displayMode == E_DisplayMode.FullscreenLetterboxed)
				{
					SetLetterBoxing(false);
				}
				
				Screen.SetResolution(_chosenResolution.width, _chosenResolution.height, true);
			}

			if(_extendedDebug.Logs)
			{
				PrintResolutionAndAspect();
			}
			
			_displayMode = value;
			// Saved so Awake restores the same mode at the next launch.
			PlayerPrefs.SetInt("DisplayMode", (int)_displayMode);

			if(_extendedDebug.Logs)
			{
				TPDebug.Log("Setting display to " + _displayMode.ToString(), this);
			}
		}
	}

	/// <summary>
	/// Cycles forward: at the enum's highest value it wraps to Windowed, otherwise it steps one
	/// index further.
	/// </summary>
	public void NextDisplayMode()
	{
		if(TPHelpers.EnumAsIndex(DisplayMode) == TPHelpers.EnumAsIndex(TPHelpers.HighestValueInEnum<E_DisplayMode>()))
		{
			DisplayMode = E_DisplayMode.Windowed;
		}
		else
		{
			DisplayMode = (E_DisplayMode)(TPHelpers.EnumAsIndex(DisplayMode) + 1);
		}
	}

	/// <summary>
	/// Cycles backward: from index 0 it wraps to the highest value.
	/// </summary>
	public void PreviousDisplayMode()
	{
		if(TPHelpers.EnumAsIndex(DisplayMode) == 0)
		{
			DisplayMode = TPHelpers.HighestValueInEnum<E_DisplayMode>();
		}
		else
		{
			DisplayMode = (E_DisplayMode)(TPHelpers.EnumAsIndex(DisplayMode) - 1);
		}
	}

	[Serializable] public class TestLetterBoxingDebug
	{
		public E_DisplayMode DisplayMode;
	}
	public TestLetterBoxingDebug CustomDebug;
	/// <summary>
	/// rescale = target / camera aspect. With target 1.778 and a 16:10 camera (1.6), rescale is
	/// 1.111, so the height fraction 0.9 is used (bars top and bottom). With a 21:9 camera (about
	/// 2.333), rescale is 0.762, so the width fraction 0.762 is used (bars left and right).
	/// Disabling resets full rects. Both paths clear the pending flag.
	/// </summary>
	public void SetLetterBoxing(bool enable = true)
	{
		if(_extendedDebug.Logs)
		{
			TPDebug.Log("Setting up the letterboxing to " + enable, this);
		}

		// Just logs
		PrintResolutionAndAspect();

		if(enable)
		{
			float aspectRatioRescale = _letterboxAspectRatio / _letterboxingCam.aspect;
			if(aspectRatioRescale < 1)
			{
				SetCamerasRects(aspectRatioRescale, true);
			}
			else
			{
				SetCamerasRects(1/aspectRatioRescale, false);
			}

			_pendingLetterBoxing = false;
		}
		else
		{
			ResetCamerasRects();
			_pendingLetterBoxing = false;
		}
	}

	/// <summary>
	/// variance is the kept fraction of the viewport. It is centred: with true it sets width, e.g.
	/// 0.762 gives x = 0.119; with false it sets height, e.g. 0.9 gives y = 0.05.
	/// </summary>
	private void SetCamerasRects(float variance, bool varianceWasSmaller)
	{
		if(_camerasToLetterbox == null)
			return;


		for(int i = 0; i < _camerasToLetterbox.Length; i++)
		{
			if(_camerasToLetterbox[i] == null)
				continue;

			if(varianceWasSmaller)
			{
				_camerasToLetterbox[i].rect = new Rect((1 - variance)/2, 0, variance, 1);
			}
			else
			{
				_camerasToLetterbox[i].rect = new Rect(0, (1 - variance)/2, 1, variance);
			}
		}
	}

	/// <summary>
	/// Restores every listed camera to the whole screen.
	/// </summary>
	private void ResetCamerasRects()
	{
		if(_camerasToLetterbox == null)
			return;

		for(int i = 0; i < _camerasToLetterbox.Length; i++)
		{
			if(_camerasToLetterbox[i] == null)
				continue;

			_camerasToLetterbox[i].rect =  new Rect(0, 0, 1, 1);
		}
	}

	/// <summary>
	/// Only width and height are compared. A new size is always saved, but in letterboxed mode it
	/// is not applied, since the screen stays at native size. Otherwise the fullscreen flag is true
	/// only for stretched mode.
	/// </summary>
	public Resolution _ChosenResolution
	{
		get
		{
			return _chosenResolution;
		}
		protected set
		{
			if(_chosenResolution.width == value.width && _chosenResolution.height == value.height)
			{
				return;
			}
			_chosenResolution = value;
			PlayerPrefs.SetInt("Resolution Width", _chosenResolution.width);
			PlayerPrefs.SetInt("Resolution Height", _chosenResolution.height);

			if(DisplayMode == E_DisplayMode.FullscreenLetterboxed)
			{
				return;
			}

			Screen.SetResolution(_chosenResolution.width, _chosenResolution.height, DisplayMode == E_DisplayMode.FullscreenStretched);

			if(_extendedDebug.Logs)
			{
				TPDebug.Log("__Setting new resolution__", this);
				PrintResolutionAndAspect();
			}
		}
	}

	/// <summary>
	/// Out-of-range values wrap: with 5 entries, 5 becomes 0 and -1 becomes 4. Every assignment
	/// pushes the selected entry into _ChosenResolution.
	/// </summary>
	protected int _currentResolutionIndex
	{
		get
		{
			return _currentResolutionIndexField;
		}
		set
		{
			_currentResolutionIndexField = value;
			
			if(_currentResolutionIndexField >= _supportedResolutions.Length)
			{
				_currentResolutionIndexField = 0;
			}
			else if(_currentResolutionIndexField < 0)
			{
				_currentResolutionIndexField = _supportedResolutions.Length - 1;
			}
			
			_ChosenResolution = _supportedResolutions[_currentResolutionIndexField];
		}
	}
	
	public void PreviousResolution()
	{
		_currentResolutionIndex--;
	}
	
	public void NextResolution()
	{
		_currentResolutionIndex++;
	}

	private void PrintResolutionAndAspect()
	{
		TPDebug.Log(string.Format("Current resolution is {0}x{1}, cam aspect is {2}", Screen.currentResolution.width, Screen.currentResolution.height, _letterboxingCam != null ? _letterboxingCam.aspect.ToString() : "(_letterboxingCam is null)"), this);
	}

	private void PrintAllResolutions()
	{
		TPDebug.Log("__Supported resolutions__", this);
		foreach(Resolution res in _supportedResolutions)
		{
			TPDebug.Log(string.Format("{0}x{1}", res.width, res.height), this);
		}
		TPDebug.Log("____", this);
	}

	/// <summary>
	/// Overwrites these keys with windowed 1280x720 values. They are separate from the keys Awake
	/// reads. Base is not called.
	/// </summary>
	protected override void OnApplicationQuit()
	{
		// Reset the screen size when closing the game
		PlayerPrefs.SetInt("Screenmanager Is Fullscreen mode", 0);
		PlayerPrefs.SetInt("Screenmanager Resolution Width", 1280);
		PlayerPrefs.SetInt("Screenmanager Resolution Height", 720);
	}

	protected override void DebugInputs()
	{
		base.DebugInputs();

		// PageUp dumps the supported resolution list to the log.
		if(Input.GetKeyDown(KeyCode.PageUp))
		{
			PrintAllResolutions();
		}
	}
}
