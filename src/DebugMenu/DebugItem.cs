#if DEBUG_MENU
using UnityEngine;
using UnityEngine.UI;

namespace DebugMenu
{
    /// <summary>
    /// A row of a debug page's list: a UI object under the list, named item{index}, whose text
    /// shows the row's label.
    /// </summary>
    public class DebugItem
    {
        public string Label { get; private set; }
        public EnumFont Font { get; }
        public bool Interactable { get; }
        public bool IsHeader { get; set; }
        public GameObject Row { get; private set; }
        protected Text _text;

        public DebugItem(string label, EnumFont font = EnumFont.Normal, bool interactable = true)
        {
            Label = label;
            Font = font;
            Interactable = interactable;
        }

        public static implicit operator bool(DebugItem item) => item != null;

        public void UpdateText(string label)
        {
            Label = label;
            UpdateItem();
        }

        /// <summary>Makes the row's object under the list.</summary>
        public void Build(Transform list, int index)
        {
            Row = new GameObject($"item{index}");
            Row.AddComponent<RectTransform>();
            Row.transform.SetParent(list, false);
            _text = Row.AddComponent<Text>();
            _text.text = Label;
            OnBuild();
        }

        protected virtual void OnBuild()
        {
        }

        /// <summary>Redraws the row from its current values.</summary>
        public virtual void UpdateItem()
        {
            if (_text) _text.text = Label;
        }

        protected Button AddButton(GameObject obj, System.Action onClick)
        {
            var button = obj.AddComponent<Button>();
            button.onClick.AddListener(() => onClick());
            return button;
        }
    }
}
#endif
