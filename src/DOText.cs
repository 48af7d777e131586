using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Changes the text under an object, typed in over the setting's duration.
/// </summary>
public static class DOText
{
    public static Tween SetText(GameObject target, string text, DOTextSetting setting)
    {
        var label = target.GetComponentInChildren<Text>();
        return DOTween.To(() => 0f, x => label.text = text.Substring(0, (int)x), text.Length, setting.duration);
    }
}
