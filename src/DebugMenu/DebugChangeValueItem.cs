#if DEBUG_MENU
using System;
using UnityEngine;

namespace DebugMenu
{
    /// <summary>A value row with "plus" and "minus" buttons that call the handler with true or false.</summary>
    public class DebugChangeValueItem : DebugItem
    {
        readonly Action<bool> _onChange;

        public DebugChangeValueItem(string label, Action<bool> onChange) : base(label)
        {
            _onChange = onChange;
        }

        protected override void OnBuild()
        {
            foreach (var plus in new[] { true, false })
            {
                var button = new GameObject(plus ? "plus" : "minus");
                button.AddComponent<RectTransform>();
                button.transform.SetParent(Row.transform, false);
                AddButton(button, () => _onChange(plus));
            }
        }
    }
}
#endif
