/*
 * Runs a one-shot Animator sequence that a caller can wait on as a coroutine. Play sets the "Test"
 * Animator bool at once if Start has already run. Otherwise it raises a retry flag, and Update
 * keeps setting the bool until it reads back true. The coroutine yields each frame until Finish is
 * called or 3.5 seconds pass. PlayFightSfx and PlayFightHitSfx hand off to the SoundManager
 * singleton.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Animator))]
public class MonsterAnim : TPBehavior {

	// Private fields
	private bool _finished;


	// Links
	private Animator _animator;


	// Backup
	private bool _isInited;
	/// <summary>
	/// Set by Play when it is called before Start. Update clears it once the Animator reports the
	/// bool as true.
	/// </summary>
	private bool _wantToStartAnim;
	private float _securityStartTime;
	/// <summary>
	/// Longest time, in seconds, that Play waits for Finish, so a caller never hangs if Finish is
	/// never called.
	/// </summary>
	private const float				__SECURITY_MAX_DURATION			= 3.5f;
	

	#region TPBehavior
	protected override void Awake()
	{
		base.Awake();

		_isInited = false;
		_animator = GetComponent<Animator>();
	}

	protected override void Start()
	{
		base.Start();

		_isInited = true;
	}

	protected override void Update() {
		base.Update();

		// Backup play anim
		if(_wantToStartAnim && _isInited && !_animator.GetBool("Test")) {
			if(_extendedDebug.Logs) {
				TPDebug.Log("Monster anim trying again to start.", this);
			}
			_animator.SetBool("Test", true);
			if(_animator.GetBool("Test")) {
				if(_extendedDebug.Logs) {
					TPDebug.Log("Monster anim finally started (backup play anim) ", this);
				}
				_wantToStartAnim = false;
			}
		}
	}

	protected override void FixedUpdate() {
		base.FixedUpdate();
	}

	protected override void LateUpdate() {
		base.LateUpdate();
	}

	protected override void OnEnable() {
		base.OnEnable();
	}

	protected override void OnDisable() {
		base.OnDisable();
	}
	#endregion


	#region Accessors
	#endregion


	#region Public
	public IEnumerator Play() {

		_finished = false;
		_securityStartTime = Time.time;
		
		if(_isInited) {
			_animator.SetBool("Test", true);
		} else {
			_wantToStartAnim = true;
		}

		if(_extendedDebug.Logs) {
			TPDebug.Log("Is Monster inited when first trying to play anim => " + _isInited, this);
		}

		// The loop ends on Finish or on timeout. For example, a call at t=10 returns by t=13.5
		// even if Finish never comes.
		while(!_finished && Time.time < _securityStartTime + __SECURITY_MAX_DURATION) {
			yield return null;
		}

		// The warning fires only when the timeout ended the wait.
		if(_extendedDebug.Logs && !_finished) {
			TPDebug.LogWarning("Monster anim didn't work, I'm glad I have a security cancel here...", this);
		}
	}


	public void PlayFightSfx() {
		TPSingleton<SoundManager>.Get().PlayFightSound();
	}


	public void PlayFightHitSfx() {
		TPSingleton<SoundManager>.Get().PlayFightHitSound();
	}

	public void Finish() {
		_finished = true;
	}
	#endregion
}
