using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A popup with a close button; Hide closes it and then calls back.
/// </summary>
public class BasePopup : MonoBehaviour
{
    [SerializeField] protected Button _closeBtn;

    protected virtual void Awake()
    {
        _closeBtn.onClick.AddListener(() => Hide());
    }

    public virtual void Hide(Action HideCB = null)
    {
        Destroy(gameObject);
        HideCB?.Invoke();
    }

    public void ShowSelf()
    {
        gameObject.SetActive(true);
    }

    public void HideSelf()
    {
        Hide();
    }
}
