#if DEBUG_MENU
using System;
using UnityEngine.UI;

namespace DebugMenu
{
    /// <summary>A toggle row: each flip calls the handler with the new value.</summary>
    public class DebugListItem : DebugItem
    {
        readonly bool _isOn;
        readonly Action<bool> _onChange;

        public DebugListItem(string label, bool isOn, Action<bool> onChange) : base(label)
        {
            _isOn = isOn;
            _onChange = onChange;
        }

        public DebugListItem(string label, bool isOn, Action onClick) : this(label, isOn, _ => onClick())
        {
        }

        protected override void OnBuild()
        {
            var toggle = Row.AddComponent<Toggle>();
            toggle.isOn = _isOn;
            toggle.onValueChanged.AddListener(v => _onChange(v));
        }
    }
}
#endif
