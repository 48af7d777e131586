using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using UniRx;
using System;

public class GDPRConfigPopup : BasePopup
{
    [SerializeField]
    private Button _deleteAllMyDataBtn;
    [SerializeField]
    private GameObject _disableImageObject;
    [SerializeField]
    private TextMeshProUGUI _deleteAllMyDataBtnText;
    [SerializeField]
    private Toggle _shareMyDataToggle;
    [SerializeField]
    private GameObject _scrollViewContent;
    public float InputInterval { get; protected set; }

    protected override void Awake()
    {
        base.Awake();
        InputInterval = 0.1f; // 연속 터치 방지 
        // The saved choice shows on opening.
        _shareMyDataToggle.isOn = PlayerPrefs.GetInt(GDPRDefine.SetGDPRDataCollectionAllowKey) == 1;
        Bind();
        // Builds the partner list once for each popup instance, after the buttons are bound.
        SetPartnerLinkList();
    }

    private void Bind()
    {
        _deleteAllMyDataBtn.OnClickAsObservable().ThrottleFirst(TimeSpan.FromSeconds(InputInterval)).Subscribe(_ =>
        {
            OnClickDeleteAllMyData();
        }).AddTo(this);

        // Not throttled, so every change of value, including one set from code, sends an event;
        // the value on opening is skipped.
        _shareMyDataToggle.OnValueChangedAsObservable().Skip(1).Subscribe(isOn =>
        {
            OnShareMyDataToggleValueChanged(isOn);
        }).AddTo(this);
    }

    private void SetPartnerLinkList()
    {
        // Only where the GDPR applies (GDPRService's time-zone flag) are partner cells made;
        // elsewhere the disable overlay is shown and the list stays empty.
        if (GRGameManager.Instance.GDPRService.IsGDPRTimeZone)
        {
            foreach (var partnerLink in GRGameManager.Instance.GDPRService.GetGDPRPartnerLinks())
            {
                GameObject partnerLinkCellObject = Instantiate(Resources.Load("Prefab/Prefab_PartnerLinkCell") as GameObject, _scrollViewContent.transform);
                PartnerLinkCell partnerLinkCell = partnerLinkCellObject.GetComponent<PartnerLinkCell>();
                // The link is the base URL and the entry's path joined by a slash, so base "a" and
                // path "b" give "a/b".
                partnerLinkCell.Init(GRGameManager.Instance.WordService.GetText(partnerLink.Title), string.Format("{0}/{1}", ConstantR.RealBaseUrl, partnerLink.Url));
            }
        }
        else
        {
            _disableImageObject.SetActive(true);
        }
    }

    private void OnClickDeleteAllMyData()
    {
        GRGameManager.Instance.GDPRService.OpenDeleteAllMyDataMailer();
    }

    /// <summary>
    /// Closing the popup confirms the choice: sharing on or off is saved as the player's consent.
    /// </summary>
    public override void Hide(Action HideCB = null)
    {
        PlayerPrefs.SetInt(GDPRDefine.SetGDPRDataCollectionAllowKey, _shareMyDataToggle.isOn ? 1 : 0);
        PlayerPrefs.Save();
        base.Hide(HideCB);
    }

    private void OnShareMyDataToggleValueChanged(bool isOn)
    {
        // PI_OPTION is "1" when sharing is on and "0" when it is off.
        AnalyticsHelper.SendAppsFlyerEvent(AppsFlyerEventK.PERSONALINFO_AGREE_OR_CHANGE, new Dictionary<string, string> { { "PI_OPTION", isOn ? "1" : "0" } });  
    }
}
