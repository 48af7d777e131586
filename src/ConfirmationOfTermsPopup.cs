/*
 * Terms-consent popup: throttled buttons open the terms-of-use and privacy-policy pages, and
 * turning on the agree-all toggle records consent and hides the popup; every Hide marks the
 * privacy step done.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using System;

public class ConfirmationOfTermsPopup : BasePopup
{
    [SerializeField]
    private Button _termsOfUseBtn;
    [SerializeField]
    private Button _privacyPolicyUseBtn;
    [SerializeField]
    private Toggle _agreeAllToggle;
    public float InputInterval { get; protected set; }

    protected override void Awake()
    {
        base.Awake();
        // Set before Bind so each throttle window is 0.1 seconds rather than the default 0.
        InputInterval = 0.1f; // 연속 터치 방지
        Bind();
    }

    private void Bind()
    {
        _termsOfUseBtn.OnClickAsObservable().ThrottleFirst(TimeSpan.FromSeconds(InputInterval)).Subscribe(_ =>
        {
            OnClickTermsOfUse();
        }).AddTo(this);

        _privacyPolicyUseBtn.OnClickAsObservable().ThrottleFirst(TimeSpan.FromSeconds(InputInterval)).Subscribe(_ =>
        {
            OnClickPrivacyPolicy();
        }).AddTo(this);

        // Agreeing answers the popup; closing it without agreeing answers it too.
        _agreeAllToggle.OnValueChangedAsObservable().Where(isOn => isOn).Subscribe(_ =>
        {
            // Set before Hide, which then sets SuccessPrivacy as well; turning the toggle off does
            // nothing.
            GameData.Instance.IsAgreePrivacy = true;
            Hide();
        }).AddTo(this);
    }

    public override void Hide(Action HideCB = null)
    {
        GameData.Instance.SuccessPrivacy = true;
        base.Hide(HideCB);
    }

    private void OnClickTermsOfUse()
    {
        Application.OpenURL(ConstantR.TermsOfUse);
    }

    private void OnClickPrivacyPolicy()
    {
        Application.OpenURL(ConstantR.PrivacyPolicy);
    }
}
