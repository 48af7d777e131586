#if DEBUG_MENU
using System;
using UnityEngine.UI;

namespace DebugMenu
{
    /// <summary>A button row; its text is the label and the value the page reads.</summary>
    public class DebugButtonItem : DebugItem
    {
        readonly Func<string> _value;
        readonly Action _onClick;

        public DebugButtonItem(string label, Func<string> value, Action onClick, Menu owner, bool interactable = true) : base(label, EnumFont.Normal, interactable)
        {
            _value = value;
            _onClick = onClick;
        }

        protected override void OnBuild()
        {
            AddButton(Row, _onClick).interactable = Interactable;
        }

        public override void UpdateItem()
        {
            if (_text) _text.text = $"{Label} {_value()}";
        }
    }
}
#endif
