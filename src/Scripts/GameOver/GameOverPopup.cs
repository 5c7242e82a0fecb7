/*
 * Game-over popup that picks one of three messages from the game state, plays a set of alpha fades
 * and shows either a survival score or a buy button. Awake rewinds each fade so that all of them
 * start from their initial alpha. OnPopupDisplay stops the music and locks camera scrolling.
 * OnPopupDisplayed hides the HUD, turns on the blood effect, plays the fades and fills the labels.
 * OnPopupHide gives scrolling back.
 */
using UnityEngine;

public class GameOverPopup : ScalingPopup
{
    #region FIELDS
    [SerializeField]
    protected GameObject _bloodFxGO;
    [SerializeField]
    protected GameObject _buyBtnGO;
    [SerializeField]
    protected GameObject _scoreContainerGO;

    [SerializeField]
    protected TweenAlpha _overlayTweener;
    [SerializeField]
    protected TweenAlpha _gameOverTweener;
    [SerializeField]
    protected TweenAlpha _bonesTweener;
    [SerializeField]
    protected TweenAlpha _firstPartContainerTweener;
    [SerializeField]
    protected TweenAlpha _secondPartContainerTweener;
    [SerializeField]
    protected UILabel _titleLbl;
    [SerializeField]
    protected UILabel _descLbl;
    [SerializeField]
    protected UILabel _scoreLbl;
    #endregion

    #region UNITY_CALLS
    protected override void Awake()
    {
        base.Awake();

        // Rewinding here means the later PlayForward calls animate from the start values, not from
        // wherever a tween last stopped.
        _overlayTweener.ResetToBeginning();
        _gameOverTweener.ResetToBeginning();
        _bonesTweener.ResetToBeginning();
        _firstPartContainerTweener.ResetToBeginning();
        _secondPartContainerTweener.ResetToBeginning();
    }
    protected override void Start()
    {
        base.Start();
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
    #endregion

    #region METHODS
    public override void OnPopupDisplayed()
    {
        base.OnPopupDisplayed();

        TPSingleton<Logic>.Get().EnableAllHUD(false);

        _bloodFxGO.SetActive(true);

        _overlayTweener.PlayForward();
        _gameOverTweener.PlayForward();
        _bonesTweener.PlayForward();
        _firstPartContainerTweener.PlayForward();
        _secondPartContainerTweener.PlayForward();

        // Unity objects convert to bool, so this tests whether the demo manager exists. Demo takes
        // priority; otherwise zero living characters picks "AllDead" and any survivor picks
        // "Water", which gives keys such as "GameOverAllDead_Title".
        string type = TPSingleton<DemoManager>.Get(true) ? "Demo" : CharacterEntity.__NbCharactersAlive == 0 ? "AllDead" : "Water";
        _titleLbl.text = Localization.Get(string.Format("GameOver{0}_Title", type));
        _descLbl.text = Localization.Get(string.Format("GameOver{0}_Desc", type));

        if (TPSingleton<DemoManager>.Get(true))
        {
            _buyBtnGO.SetActive(true);
            _scoreContainerGO.SetActive(false);
        }
        else
        {
            _buyBtnGO.SetActive(false);
            _scoreContainerGO.SetActive(true);
            // The current day does not count as survived: on day 5 the label is formatted with 4.
            _scoreLbl.text = Localization.Format("YouSurvived_caps", TPSingleton<DayManager>.Get()._DayNumber - 1);
        }
    }
    public override void OnPopupDisplay()
    {
        base.OnPopupDisplay();

        //Stop world music
        TPSingleton<SoundManager>.Get().StopMusic();

        TPSingleton<ParallaxScrollingCam>.Get().EnableManualScrolling(false, false);
    }
    public override void OnPopupHide()
    {
        base.OnPopupHide();

        // Restores the manual scrolling that OnPopupDisplay turned off.
        TPSingleton<ParallaxScrollingCam>.Get().EnableManualScrolling(true, false);
    }
    #endregion

    #region CALLBACKS
    public void OnBuyBtnClicked()
    {
        // Opens one of two fixed store pages, choosing between them by whether the checker
        // singleton exists.
        Application.OpenURL(TPSingleton<SteamChecker>.Get(true) ? "http://store.steampowered.com/app/384310/" : "http://www.dlgamer.us/deadinbermuda.html");
    }
    #endregion
}
