/*
 * Settings popup: sound and vibration clicks go to SoundManager.TrySetOption and tint their icons,
 * link buttons open web pages or the contact mailer, and data-setting clicks are forwarded as
 * OnClickDataSetting. The opener follows quitting, closing and destruction through OnQuitGame,
 * OnCancel and OnDispose, which Start, Hide and OnDestroy raise.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UniRx;
using System;


public class ConfigPopup : BasePopup
{
    [SerializeField]
    private Button _soundBtn;
    [SerializeField]
    private Image _soundBtnImg;
    [SerializeField]
    private Button _vibeBtn;
    [SerializeField]
    private Image _vibeBtnImg;
    [SerializeField]
    private Button _termsOfUseBtn;
    [SerializeField]
    private Button _privacyPolicyBtn;
    [SerializeField]
    private Button _contactUsBtn;
    [SerializeField]
    private Button _dataSettingBtn;
    protected Subject<Unit> _onClickDataSetting = new Subject<Unit>();
    public IObservable<Unit> OnClickDataSetting => _onClickDataSetting;
    public float InputInterval { get; protected set; }
    [SerializeField] private Color _grayColor;

    protected override void Awake()
    {
        base.Awake();
        // Must be set before Bind, which reads it once for each ThrottleFirst; binding first would
        // throttle with the default 0 seconds.
        InputInterval = 0.1f; // 연속 터치 방지
        Bind();
    }

    private void Bind()
    {
        _soundBtn.OnClickAsObservable().ThrottleFirst(TimeSpan.FromSeconds(InputInterval)).Subscribe(_ =>
        {
            // Gray when TrySetOption reports isOn true, white when false; the tint changes only on
            // a click.
            _soundBtnImg.color = SoundManager.Instance.TrySetOption(Sound.Sound).isOn ? _grayColor : Color.white;
        }).AddTo(this);

        _vibeBtn.OnClickAsObservable().ThrottleFirst(TimeSpan.FromSeconds(InputInterval)).Subscribe(_ =>
        {
            _vibeBtnImg.color = SoundManager.Instance.TrySetOption(Vibe.Vibe).isOn ? _grayColor : Color.white;            
        }).AddTo(this);

        _termsOfUseBtn.OnClickAsObservable().ThrottleFirst(TimeSpan.FromSeconds(InputInterval)).Subscribe(_ =>
        {
            OnClickTermsofUse();
        }).AddTo(this);

        _privacyPolicyBtn.OnClickAsObservable().ThrottleFirst(TimeSpan.FromSeconds(InputInterval)).Subscribe(_ =>
        {
            OnClickPrivacyPolicy();
        }).AddTo(this);

        _contactUsBtn.OnClickAsObservable().ThrottleFirst(TimeSpan.FromSeconds(InputInterval)).Subscribe(_ =>
        {
            OnClickContactUs();
        }).AddTo(this);

        _dataSettingBtn.OnClickAsObservable().ThrottleFirst(TimeSpan.FromSeconds(InputInterval)).Subscribe(_ =>
        {
            // A non-interactable button sends no clicks, so SetIsDisableButton also silences this
            // event.
            _onClickDataSetting?.OnNext(Unit.Default);
        }).AddTo(this);
    }

    /// <summary>
    /// Completes and disposes the data-setting subject before announcing OnDispose; an override
    /// that skips this base method never raises OnDispose.
    /// </summary>
    protected virtual void OnDestroy()
    {
        _onClickDataSetting?.OnCompleted();
        _onClickDataSetting?.Dispose();
        _onDispose.OnNext(Unit.Default);
        _onDispose.OnCompleted();
    }

    private void OnClickTermsofUse()
    {
        Application.OpenURL(ConstantR.TermsOfUse);
    }

    private void OnClickPrivacyPolicy()
    {
        Application.OpenURL(ConstantR.PrivacyPolicy);
    }

    private void OnClickContactUs()
    {
        AnalyticsHelper.SendFirebaseEvent(FirebaseEventK.BTN_CONTACT_US);
        GRGameManager.Instance.GDPRService.OpenContactUsMailer();
    }

    public override void Hide(Action HideCB = null)
    {
        // Raised on every Hide call, whatever caused it, before the base hide runs.
        _onCancel.OnNext(Unit.Default);
        base.Hide(HideCB);
    }

    // ---- What the settings panel that opens this popup subscribes to ----

    [SerializeField]
    private Button _quitBtn;
    private readonly Subject<Unit> _onQuitGame = new Subject<Unit>();
    private readonly Subject<Unit> _onCancel = new Subject<Unit>();
    private readonly Subject<Unit> _onDispose = new Subject<Unit>();
    /// <summary>Runs once the opener has subscribed, before the popup's first frame.</summary>
    public Action OpenCallBack;
    public IObservable<Unit> OnQuitGame => _onQuitGame;
    /// <summary>The popup was closed with its close button.</summary>
    public IObservable<Unit> OnCancel => _onCancel;
    /// <summary>The popup is gone.</summary>
    public IObservable<Unit> OnDispose => _onDispose;

    private void Start()
    {
        // Unlike the buttons in Bind, quit clicks are not throttled.
        _quitBtn.onClick.AddListener(() => _onQuitGame.OnNext(Unit.Default));
        // Runs after the quit listener is added, so it must be assigned before Start.
        OpenCallBack?.Invoke();
    }

    /// <summary>
    /// The flags are inverted: (true, false) turns data setting off and leaves quit clickable.
    /// </summary>
    public void SetIsDisableButton(bool isDisableDataSetting, bool isDisableQuit)
    {
        _dataSettingBtn.interactable = !isDisableDataSetting;
        _quitBtn.interactable = !isDisableQuit;
    }
}
