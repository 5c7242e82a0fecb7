using UnityEngine;
using System.Xml.Serialization;
using System;

public class ActionResultPopup : ScalingPopup
{
	#region Variables

		#region Constants
		/** Variable <summary> Size the sprites are fitted to inside the circle </summary> */
		private const int __spritesInCircleSize = 288;
		#endregion

		#region Public
		/** Variable <summary> Localization key for the title in night results </summary> */
		public string NightTitle;

		/** Variable <summary> Title label </summary> */
		public UILabel TitleLbl;
		/** Variable <summary> Container for all standard contents (title and description) </summary> */
		public GameObject StandardContentContainerGO;
		/** Variable <summary> Container for all light/events results contents (only the title) </summary> */
		public GameObject NightContentContainerGO;
		/** Variable <summary> Container of the UseItem result contents (title, custom item sprite and additional logs) </summary> */
		public GameObject UseItemContentContainerGO;
		/** Variable <summary> Container for the character portrait </summary> */
		public GameObject PortraitContainerGO;
		/** Variable <summary> Container for the entity sprite </summary> */
		public GameObject EntityContainerGO;
		/** Variable <summary> Container for a generic sprite </summary> */
		public GameObject GenericContainerGO;

		/** Variable <summary> Character portrait </summary> */
		public UISprite PortraitSprt;
		/** Variable <summary> Generic sprite </summary> */
		public UISprite GenericSprt;
		/** Variable <summary> Entity sprite </summary> */
		public UI2DSprite EntitySprt;

		/** Variable <summary> Description label </summary> */
		public UILabel DescLbl;
		/** Variable <summary> Description scroll view </summary> */
		public UIScrollView DescScrollView;

		/** Variable <summary> Logs label </summary> */
		public UILabel LogLbl;
		/** Variable <summary> Logs scroll view </summary> */
		public UIScrollView LogScrollView;

		/** Variable <summary> NightLogs label </summary> */
		public UILabel NightLogLbl;
		/** Variable <summary> NightLogs scroll view </summary> */
		public UIScrollView NightLogScrollView;
		#endregion
		#region Protected
		/** Variable <summary> Character portrait for use item results </summary> */
		[SerializeField]
		protected UISprite _useItemPortraitSprt;
		/** Variable <summary> Used item sprite for use item results </summary> */
		[SerializeField]
		protected UISprite _useItemItemSprt;
		/** Variable <summary> Label for use item logs </summary> */
		[SerializeField]
		protected UILabel _useItemLogLbl;
		/** Variable <summary> Label scroll view for use item logs </summary> */
		[SerializeField]
		protected UIScrollView _useItemLogScrollView;
		/** Variable <summary> Real overlay for the use items result popups, used when showing one of them after closing the UseItemPopup </summary> */
		[SerializeField]
		protected GameObject _useItemAdditionalOverlayGO;
		
		/** Variable <summary> Boolean flag indicating if the popup is in night mode </summary> */
		private bool _isNight = false;
		/** Variable <summary> Boolean flag indicating if the popup is in event mode </summary> */
		private bool _isEventResult = false;
		/** Variable <summary> Boolean flag indicating if the popup is in use item result mode </summary> */
		private bool _isUseItemResult = false;

		/** Variable <summary> Character that caused this use item result </summary> */
		private CharacterEntity _character;
		#endregion
	#endregion

	#region Debug
	#pragma warning disable 0414

	#region Variables
	[Serializable]
	public class ActionResultPopupDebug
	{
	}
	#endregion

	#region Debug passed
		public ActionResultPopupDebug CustomDebug = new ActionResultPopupDebug();
	#endregion

	#pragma warning restore 0414
	#endregion

	#region Unity
	/** Function <summary> Initiation function of MonoBehaviour instances </summary> */
	protected override void Awake()
	{
		base.Awake();
		// The extra overlay stays hidden until a use-item result has finished displaying.
		_useItemAdditionalOverlayGO.SetActive(false);
		HideAllOptionalComponents();
	}
	
	/** Function <summary> Initiation function of MonoBehaviour instances that is called before the first frame's update </summary> */
	protected override void Start()
	{
		base.Start();
	}

	/** Function <summary> Called every frame </summary> */
	protected override void Update()
	{
		base.Update();
	}

	/** Function <summary> Called every fixed framerate frame </summary> */
	protected override void FixedUpdate()
	{
		base.FixedUpdate();
	}

	/** Function <summary> Called after every component got their Update() call </summary> */
	protected override void LateUpdate()
	{
		base.LateUpdate();
	}

	/** Function <summary> Called when the instance is being enabled </summary> */
	protected override void OnEnable()
	{
		base.OnEnable();
	}

	/** Function <summary> Called when the instance is being disabled </summary> */
	protected override void OnDisable()
	{
		base.OnDisable();
	}
	#endregion

	#region Functions
		#region Public
		
		/** Function <summary> Common preparation of the popup for standard result display </summary>
		 * Param title <type> string </type> <desc> Popup title </desc>
		 * Param desc <type> string </type> <desc> Popup description content </desc> */
		private void Prepare(string title, string desc)
		{
			// Every Prepare method hides all optional parts and sets at most one mode flag. With
			// all flags false, the popup shows the standard layout.
			HideAllOptionalComponents();

			TitleLbl.text = title;
			DescLbl.text = desc;
			StandardContentContainerGO.SetActive(true);

			_isNight = false;
			_isEventResult = false;
			_isUseItemResult = false;
		}
		/** Function <summary> Prepares the popup for standard entity result display </summary>
		 * Param entity <type> Entity </type> <desc> The entity that was used to open the popup </desc>
		 * Param title <type> string </type> <desc> Popup title </desc>
		 * Param desc <type> string </type> <desc> Popup description content </desc> */
		public void PrepareForEntity(Entity entity, string title, string desc)
		{
			Prepare(title, desc);

			EntitySprt.sprite2D = entity.OptionalActionResultPopupSprite;
			// With a free aspect ratio, MakePixelPerfect gives the native size, so aspectRatio
			// reflects the sprite. The longer side is then fitted: a 576x288 sprite becomes
			// 288x144.
			EntitySprt.keepAspectRatio = UIWidget.AspectRatioSource.Free;
			EntitySprt.MakePixelPerfect();

			// Resize sprite to fit circle
			if (EntitySprt.aspectRatio >= 1.0f)
			{
				EntitySprt.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
				EntitySprt.width = __spritesInCircleSize;
			}
			else
			{
				EntitySprt.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
				EntitySprt.height = __spritesInCircleSize;
			}

			EntityContainerGO.SetActive(true);
		}

		/** Function <summary> Prepares the popup for standard character result display </summary>
		 * Param character <type> CharacterEntity </type> <desc> The character that was used to open the popup </desc>
		 * Param title <type> string </type> <desc> Popup title </desc>
		 * Param desc <type> string </type> <desc> Popup description content </desc> */
		public void PrepareForCharacter(CharacterEntity character, string title, string desc)
		{
			Prepare(title, desc);

			PortraitSprt.spriteName = character._Portrait;
			PortraitContainerGO.SetActive(true);
		}

		/** Function <summary> Prepares the popup for standard other result display </summary>
		 * Param spritename <type> string </type> <desc> Name of the sprite resource </desc>
		 * Param title <type> string </type> <desc> Popup title </desc>
		 * Param desc <type> string </type> <desc> Popup description content </desc> */
		public void PrepareForOther(string spritename, string title, string desc)
		{
			Prepare(title, desc);

			GenericSprt.spriteName = spritename;
			GenericSprt.keepAspectRatio = UIWidget.AspectRatioSource.Free;
			// The same fitting as in PrepareForEntity: a 200x400 sprite becomes 144x288.
			GenericSprt.MakePixelPerfect();

			// Resize sprite to fit circle
			if (GenericSprt.aspectRatio >= 1.0f)
			{
				GenericSprt.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
				GenericSprt.width = __spritesInCircleSize;
			}
			else
			{
				GenericSprt.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
				GenericSprt.height = __spritesInCircleSize;
			}

			GenericContainerGO.SetActive(true);
		}

		/** Function <summary> Switches the popup to night/event mode </summary> */
		public void PrepareForNight()
		{
			HideAllOptionalComponents();

			_isNight = true;
			_isEventResult = false;
			_isUseItemResult = false;

			NightContentContainerGO.SetActive(true);
		}

		/** Function <summary> Switches the popup to event result mode </summary>
		 * Param title <type> string </type> <desc> The title of the popup </desc> */
		public void PrepareForEventResult(string title)
		{
			HideAllOptionalComponents();

			_isEventResult = true;
			_isNight = false;
			_isUseItemResult = false;

			TitleLbl.text = title;
			NightContentContainerGO.SetActive(true);
		}

		/** Function <summary> Prepares the Popup to show the result of an item being used </summary>
		 * Param itemId <type> string </type> <desc> Id of the used item </desc>
		 * Param actor <type> CharacterEntity </type> <desc> The character that used the item </desc> */
		public void PrepareForItemUsed(string itemId, CharacterEntity actor)
		{
			HideAllOptionalComponents();

			_isEventResult = false;
			_isNight = false;
			_isUseItemResult = true;

			DataItem itemToUse = DataLookup.GetItem(itemId);
			
			TitleLbl.text = Localization.Format("UseItemResultPopupTitle", actor._Name, itemToUse._Name);

			_useItemPortraitSprt.spriteName = actor._Portrait;
			_useItemItemSprt.spriteName = itemToUse._SpriteName;

			UseItemContentContainerGO.SetActive(true);
			
			// The actor is kept so OnPopupHide can restore the UseItemPopup content.
			_character = actor;
		}

		/** Function <summary> Disables all optional contents </summary>
		 * Param None <type> None </type> <desc> No param </desc> */
		public void HideAllOptionalComponents()
		{
			PortraitContainerGO.SetActive(false);
			EntityContainerGO.SetActive(false);
			GenericContainerGO.SetActive(false);
			StandardContentContainerGO.SetActive(false);
			NightContentContainerGO.SetActive(false);
			UseItemContentContainerGO.SetActive(false);
		}
		#endregion

		#region Protected
		/** Function <summary> Called when the popup is being shown, shows the description and disables the parallax scrolling </summary>
		 * Param None <type> None </type> <desc> No param </desc> */
		public override void OnPopupDisplay()
		{
			// Disable overlay if this is the use item popup, since it has already been disabled
			UseOverlay = !_isUseItemResult;
			base.OnPopupDisplay();

			// Manual scrolling is off while this popup is shown. OnPopupHide turns it back on,
			// except in the use-item path.
			ParallaxScrollingCam.Get().EnableManualScrolling(false);

			if (_isNight)
			{
				TitleLbl.text = Localization.Get(NightTitle);
				// The log is read at display time, so effects must already have run, as
				// DialogPopup does before calling Display.
				NightLogLbl.text = EffectsLog.Get().GetCurrent();
				NightLogScrollView.ResetPosition();
			}
			else if (_isEventResult)
			{
				NightLogLbl.text = EffectsLog.Get().GetCurrent();
				NightLogScrollView.ResetPosition();
			}
			else if (_isUseItemResult)
			{
				_useItemLogLbl.text = EffectsLog.Get().GetCurrent();
				_useItemLogScrollView.ResetPosition();
			}
			else
			{
				LogLbl.text = EffectsLog.Get().GetCurrent();
				LogScrollView.ResetPosition();
				DescScrollView.ResetPosition();
			}
		}

		/** Function <summary> Called when the popup is being hidden, reactivates the parallax scrolling </summary>
		 * Param None <type> None </type> <desc> No param </desc> */
		public override void OnPopupHide()
		{
			base.OnPopupHide();

			// If not, the camera will be enabled when the UseItemPopup will scale/alpha-out
			if ( ! _isUseItemResult || ! Logic.Get().UseItemPopup.Visible)
			{
				ParallaxScrollingCam.Get().EnableManualScrolling(true);
			}
			// Reenable the camera when the UseItemPopup will scale out
			else
			{
				_useItemAdditionalOverlayGO.SetActive(false);

				// Reset UseItemPopup's content if _character is set (should be always).
				if (_character != null)
				{
					Logic.Get().UseItemPopup.RegenerateContent(true);
					
					// Because they were destroyed by default
					Logic.Get().UseItemPopup.SetContent(_character.GetActions()[1]);
				}
			}
		}
	
		/** Function <summary> Called when the popup reached alpha 1 </summary>
		 * Param None <type> None </type> <desc> No param </desc> */
		public override void OnPopupDisplayed()
		{
			base.OnPopupDisplayed();
			
			// Display the popup-like background AFTER the UseItemPopup has been set to alpha 0,
			// so the AlphaInTweens can play before
			if (_isUseItemResult)
			{
				_useItemAdditionalOverlayGO.SetActive(true);
			}
		}

		/** Function <summary> Called when the popup reached alpha 0 (hidden) </summary>
		 * Param None <type> None </type> <desc> No param </desc> */
		public override void OnPopupHidden()
		{
			base.OnPopupHidden();

			// Before Logic is initialised, the post-result game flow below is skipped.
			if ( ! Logic.Get()._IsInited)
			{
				return;
			}
			
			// Dead characters are checked before GameIsOver is read, so any change that check
			// makes is taken into account.
			CharacterEntity.CheckForRecentlyDeceasedCharacters();
			
			if (Logic.Get().GameIsOver)
			{
				Logic.Get().GameOver();
			}
			else
			{
				QuestManager.Get().ExecuteQuestChangeTransition(true);
				
				// A drunk effect queued by BeDrunk starts only after the result popup has closed.
				if (ParallaxScrollingCam.Get()._WaitingToBeDrunk)
				{
					ParallaxScrollingCam.Get().StartBeingDrunk();
				}
			}
		}
		
		/** Function <summary> Checks for inputs </summary> */
		protected override void DebugInputs()
		{
			base.DebugInputs();
		}
		#endregion
	#endregion
}
