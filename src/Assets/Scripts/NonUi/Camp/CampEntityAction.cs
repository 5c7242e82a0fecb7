/*
 * Component for an action on a camp entity, owned by the CampEntity found on the parent object in
 * Awake. Start normalizes the opinion offset range and builds the opinion effect, so Execute has
 * to run after Start. Execute is a coroutine: it clears the logs, plays the sound and applies the
 * effects list. It then shows the log, applies the opinion effect for groups, and shows the log
 * again. When the uses run out it waits on Kill, which shows a removal popup and then flags the
 * owner to drop the action.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CampEntityAction : TPBehavior
{
	/// <summary>
	/// A value of -1 means unlimited uses, and a value of 0 is never counted down.
	/// </summary>
	public int NbUses = -1;

	public string Name;
	public string TitleOnActionRemoved;
	public string DescriptionOnActionRemoved;
	/// <summary>
	/// These three strings are localization keys that Kill reads for the log entry and the popup
	/// title and text.
	/// </summary>
	public string EffectOnActionRemoved;

	public string EffectsListId;
	[SerializeField] protected UIPlaySound _actionSfx;


	protected bool _dontAddOpinionOnExecution = false;
	protected DataUIE_AddToOpinionWithPossibleFail _opinionOffsetEffect;
	[SerializeField] protected Vector2 OpinionOffsetRange = Vector2.zero;

	public CampEntity _OwnerEntity { get; protected set; }



	//================================================
	// Methods
	//================================================
	// MonoBehaviour
	protected override void Awake()
	{
		TPFlagsHelper.SetToZero(ref _cacheMask);
		
		base.Awake();

		if(base.transform.parent != null)
		{
			_OwnerEntity = base.transform.parent.GetComponent<CampEntity>();
		}
	}


	protected override void Start()
	{
		base.Start();

		// The endpoints are swapped if they are given reversed, for example (5, -5) becomes (-5,
		// 5).
		if(OpinionOffsetRange.x > OpinionOffsetRange.y)
		{
			OpinionOffsetRange = new Vector2(OpinionOffsetRange.y, OpinionOffsetRange.x);
		}
		_opinionOffsetEffect = new DataUIE_AddToOpinionWithPossibleFail(OpinionOffsetRange);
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



	/// <summary>
	/// The method must be started as a coroutine, since each log display is awaited before the next
	/// step runs.
	/// </summary>
	public virtual IEnumerator Execute(List<CharacterEntity> actors)
	{
		TPSingleton<EffectsLog>.Get().Flush();
		TPSingleton<EffectsLog>.Get().FlushDynamicLog();

		TPSingleton<EffectsLog>.Get().DisplayDynamicLogCanBeSetToSkipModeFeedback(true);
			
		if(_actionSfx != null) _actionSfx.Play();

		// The boolean result is not checked, so the log display and use counting still run when
		// the list id is unknown.
		CActionEffect.ApplyEffectsList(actors, EffectsListId);
		yield return StartCoroutine(TPSingleton<EffectsLog>.Get().DisplayCurrentDynamicLog(false, true));
		
		// Opinion changes need two or more actors; a solo actor skips this step.
		if(actors.Count > 1) _opinionOffsetEffect.Execute(actors);
		yield return StartCoroutine(TPSingleton<EffectsLog>.Get().DisplayCurrentDynamicLog(true, true));


		if(NbUses > 0) // if number of uses is -1, is in infinite use
		{
			NbUses--;
			if(NbUses == 0)
			{
				yield return StartCoroutine(Kill());
			}
		}
	}


	public Vector2 GetEstimatedResults(List<CharacterEntity> targets, int listElemIndex = 0)
	{
		DataUsableItemEffectList list = DataLookup.GetEffectsList(EffectsListId);

		if(list == null)
		{
			// TPHelpers.__VECTOR2_ERROR marks an unknown effects list id.
			return TPHelpers.__VECTOR2_ERROR;
		}

		return list.GetEstimatedResults(targets, listElemIndex);
	}

	public float GetActionPower(List<CharacterEntity> targets)
	{
		DataUsableItemEffectList list = DataLookup.GetEffectsList(EffectsListId);

		if(list == null)
		{
			// An unknown list reports int.MaxValue, converted to float.
			return int.MaxValue;
		}

		return list.GetActionPower(targets);
	}


	public virtual IEnumerator Kill()
	{
		TPSingleton<EffectsLog>.Get().Flush();
		TPSingleton<EffectsLog>.Get().AddEntry(Localization.Get(EffectOnActionRemoved));

		TPSingleton<Logic>.Get().ActionResultPopup.PrepareForEntity(_OwnerEntity, Localization.Get(TitleOnActionRemoved), Localization.Get(DescriptionOnActionRemoved));
		TPSingleton<Logic>.Get().ActionResultPopup.Display();

		// Wait for the player to hit "Back" on the Popup
		while(TPSingleton<Logic>.Get().ActionResultPopup.Visible)
		{
			// The check is repeated once per frame until the popup is hidden.
			yield return null;
		}

		// Removal is requested through a flag on the owner rather than done here.
		_OwnerEntity.NeedToRemoveCampAction = true;
	}
}
