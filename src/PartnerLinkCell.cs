/*
 * Partner-link list cell: Init sets the label and URL, and a throttled click opens that URL.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using System;

public class PartnerLinkCell : MonoBehaviour
{
    [SerializeField]
    private Button _linkBtn;
    [SerializeField]
    private TextMeshProUGUI _btnText;
    private string _url;
    public float InputInterval { get; protected set; }

    private void Awake()
    {
        InputInterval = 0.1f; // 연속 터치 방지
        Bind();
    }

    private void Bind()
    {
        _linkBtn.OnClickAsObservable().ThrottleFirst(TimeSpan.FromSeconds(InputInterval)).Subscribe(_ =>
        {
            OnClickLink();
        }).AddTo(this);
    }

    public void Init(string title, string url)
    {
        _btnText.text = title;
        // Until Init runs the stored URL is null.
        _url = url;
    }

    public void OnClickLink()
    {
        Application.OpenURL(_url);
    }
}
