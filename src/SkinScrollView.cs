using System.Collections.Generic;
using Shared.Database.Game;
using UnityEngine;

/// <summary>
/// The skin screen's list: one SkinItem a skin under the scroller.
/// </summary>
public class SkinScrollView : MonoBehaviour
{
    [field: SerializeField]
    public Transform Scroller { get; private set; }

    public void UpdateData(List<SkinDTO> skins)
    {
        // Old items leave the list at once, so a lookup this frame sees only the new ones.
        for (var i = Scroller.childCount - 1; i >= 0; i--)
        {
            var old = Scroller.GetChild(i).gameObject;
            old.SetActive(false);
            old.transform.SetParent(null);
            Destroy(old);
        }
        foreach (var skin in skins)
        {
            var item = new GameObject(skin.Name).AddComponent<SkinItem>();
            item.transform.SetParent(Scroller, false);
            item.Init(skin);
        }
    }
}
