using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A treasure box to open.
/// </summary>
public class TressurePopup : BasePopup
{
    [SerializeField] private Button _openBtn;

    public void Init(Action onOpen)
    {
        _openBtn.onClick.AddListener(() =>
        {
            onOpen?.Invoke();
            Hide();
        });
    }
}
