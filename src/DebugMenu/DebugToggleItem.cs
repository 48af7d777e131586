#if DEBUG_MENU
using System;
using UnityEngine.UI;

namespace DebugMenu
{
    /// <summary>A toggle row that shows a value the page reads and sets it when flipped.</summary>
    public class DebugToggleItem : DebugItem
    {
        readonly Func<bool> _get;
        readonly Action<bool> _set;
        Toggle _toggle;
        bool _updating;

        public event Action<long> requestUpdate;

        public DebugToggleItem(string label, Func<bool> get, Action<bool> set, Menu owner) : base(label)
        {
            _get = get;
            _set = set;
        }

        protected override void OnBuild()
        {
            _toggle = Row.AddComponent<Toggle>();
            _toggle.onValueChanged.AddListener(v =>
            {
                if (!_updating) _set(v);
            });
        }

        public override void UpdateItem()
        {
            base.UpdateItem();
            if (!_toggle) return;
            _updating = true;
            _toggle.isOn = _get();
            _updating = false;
        }
    }
}
#endif
