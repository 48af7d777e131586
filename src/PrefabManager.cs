using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the prefabs that the game loads by path, in their plainest form (the components and
/// children that the code looks up; art is blank), and hands them to Resources.
/// </summary>
public class PrefabManager
{
    public static PrefabManager Instance { get; } = new PrefabManager();

    public void AddResources()
    {
        Resources.Add("Prefab/Prefab_PartnerLinkCell", Build<PartnerLinkCell>("Prefab_PartnerLinkCell"));
        Resources.Add("Prefab/Popup/" + Popup.ConfirmationOfTermsPopup, Build<ConfirmationOfTermsPopup>(nameof(Popup.ConfirmationOfTermsPopup)));
        var gdprPopup = Build<GDPRConfigPopup>(nameof(Popup.GDPRConfigPopup));
        gdprPopup.transform.Find("_disableImageObject").gameObject.SetActive(false);
        Resources.Add("Prefab/Popup/" + Popup.GDPRConfigPopup, gdprPopup);
    }

    private static GameObject Build<T>(string name) where T : Component
    {
        var prefab = new GameObject(name);
        prefab.SetActive(false);
        prefab.AddComponent<RectTransform>();
        prefab.AddComponent<T>();
        return prefab;
    }
}
