#if DEBUG_MENU
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DebugMenu
{
    /// <summary>
    /// A number input row: an entry that is a number (of at most maxCharacters) goes to the
    /// handler; any other entry is refused and cleared.
    /// </summary>
    public class DebugInputFieldItem : DebugItem
    {
        readonly Func<int, string> _value;
        readonly Action<int> _onInput;
        readonly int _maxCharacters;

        public DebugInputFieldItem(string label, Func<int, string> value, Action<int> onInput, Menu owner, int maxCharacters = 10) : base(label)
        {
            _value = value;
            _onInput = onInput;
            _maxCharacters = maxCharacters;
        }

        protected override void OnBuild()
        {
            var input = Row.AddComponent<InputField>();
            input.onEndEdit.AddListener(s =>
            {
                if (s.Length <= _maxCharacters && int.TryParse(s, out var val))
                    _onInput(val);
                else if (s.Length > 0)
                    Debug.Log($"{Label}: not a number: {s}");
                input.text = "";
                UpdateItem();
            });
        }

        public override void UpdateItem()
        {
            if (_text) _text.text = $"{Label} {_value(0)}";
        }
    }
}
#endif
