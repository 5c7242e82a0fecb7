/*
 * Sets two labels' localization key to the QuestManager's current quest text and plays optional
 * swipe and check sounds. Each setter reads the quest at call time, so it shows whichever quest is
 * current then.
 */
using UnityEngine;

public class SetQuestText : TPBehavior {

	// Inspector fields
	[SerializeField]
	protected UILabel _questText;
	[SerializeField]
	protected UILabel _signQuestText;
	[SerializeField]
	protected UILocalize _questLoc;
	[SerializeField]
	protected UILocalize _signQuestLoc;
	[SerializeField]
	protected UIPlaySound _swipeSfx;
	[SerializeField]
	protected UIPlaySound _checkSfx;



	#region TPBehavior

	#region Unity API
	protected override void Awake() {
		base.Awake();
	}

	protected override void Start() {
		base.Start();
	}

	protected override void Update() {
		base.Update();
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
	#endregion

	#region Accessors
	#endregion

	#region Public
	public void SetText() {
		// Reads _CurrentQuestText on every call, so the QuestManager singleton must be available.
		_questText.SetLocalizeKey(TPSingleton<QuestManager>.Get()._CurrentQuestText);
	}


	public void SetSignText() {
		_signQuestText.SetLocalizeKey(TPSingleton<QuestManager>.Get()._CurrentQuestText);
	}


	public void PlaySwipeSfx() {
		// The sound references are optional; a missing one turns the call into a no-op.
		if(_swipeSfx == null) return;
		_swipeSfx.Play();
	}


	public void PlayCheckSfx() {
		if(_checkSfx != null) {
			_checkSfx.Play();
		}
	}
	#endregion

	#region Protected & Private
	#endregion

	#region Debug
	[System.Serializable]
	public class SetQuestTextDebug {}
	public SetQuestTextDebug			CustomDebug;

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion
}
