using UnityEngine;

namespace UI.Popup
{
    public static class PopupExtensions
    {
        /// <summary>
        /// Opens the settings popup from its prefab, as the loading flow's popups are, named as the
        /// caller asks. A text message is a short note that is printed, with no popup to return.
        /// </summary>
        public static ConfigPopup ShowMessage(this Component owner, PopupMsg msg, string name)
        {
            if (msg is ShowTextMsg text)
            {
                Debug.Log($"[Popup] {name}: {text.Text}");
                return null;
            }
            var popup = Object.Instantiate(Resources.Load<GameObject>("Prefab/Popup/" + global::Popup.ConfigPopup));
            popup.name = name;
            return popup.GetComponent<ConfigPopup>();
        }
    }
}
