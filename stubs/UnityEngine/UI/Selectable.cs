// Stand-in for UnityEngine.UI controls: Selectable, Button, Toggle, Slider and InputField.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        /// <summary>
        /// Unity's IsInteractable weighs the flag against parent CanvasGroups; this one checks the
        /// flag and whether the component is active and enabled.
        /// </summary>
        public bool IsInteractable() => interactable && isActiveAndEnabled;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        bool on;

        public bool isOn
        {
            get => on;
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }

    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        float current;

        /// <summary>Between 0 and 1, the default range.</summary>
        public float value
        {
            get => current;
            set
            {
                // The range is fixed at 0 to 1 here, while Unity's Slider has settable minValue
                // and maxValue.
                var v = Mathf.Clamp01(value);
                if (current == v) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        string current = "";

        public string text
        {
            get => current;
            set { var v = value ?? ""; if (current == v) return; current = v; onValueChanged.Invoke(v); }
        }
    }
}
