// Stand-in for uGUI controls (UnityEngine.UI): Selectable, Button, Toggle, ToggleGroup, InputField, Slider, Scrollbar, Dropdown.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour
    {
        private bool m_Interactable = true;
        public virtual bool IsInteractable() { return m_Interactable; }
        // A press selects the control, as the input module does before the click.
        internal bool Press()
        {
            if (!IsActive() || !IsInteractable()) return false;
            EventSystem.current.SetSelectedGameObject(gameObject);
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
        public virtual void OnPointerClick(PointerEventData eventData) { if (Press()) onClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged { get; } = new ToggleEvent();
        private bool m_IsOn;
        private ToggleGroup m_Group;

        public bool isOn { get => m_IsOn; set => Set(value, true); }

        public ToggleGroup group
        {
            get => m_Group;
            set
            {
                if (m_Group != null) m_Group.toggles.Remove(this);
                m_Group = value;
                if (value == null) return;
                value.toggles.Add(this);
                if (m_IsOn && IsActive()) value.NotifyToggleOn(this, true);
            }
        }

        internal void Set(bool value, bool sendCallback)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (m_Group != null && !m_Group.toggles.Contains(this)) m_Group.toggles.Add(this); // e.g. after Instantiate
            // A group that may not be empty keeps its last toggle on (and still reports it).
            if (m_Group != null && IsActive() && (m_IsOn || (!m_Group.allowSwitchOff && !m_Group.AnyTogglesOn())))
            {
                m_IsOn = true;
                m_Group.NotifyToggleOn(this, sendCallback);
            }
            if (sendCallback) onValueChanged.Invoke(m_IsOn);
        }

        public virtual void OnPointerClick(PointerEventData eventData) { if (Press()) isOn = !isOn; }
    }

    public class ToggleGroup : UIBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
        /// <summary>
        /// This has no setter, so it is always false and a group never lets its last toggle switch
        /// off; in uGUI it is settable.
        /// </summary>
        public bool allowSwitchOff { get; }

        internal void NotifyToggleOn(Toggle on, bool sendCallback)
        {
            foreach (var t in toggles.ToArray())
                if (t != on && t.IsActive()) t.Set(false, sendCallback);
        }
        internal bool AnyTogglesOn()
        {
            foreach (var t in toggles) if (t.isOn && t.IsActive()) return true;
            return false;
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged { get; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; } = new SubmitEvent();
        private string m_Text = string.Empty;

        public string text
        {
            get => m_Text;
            set
            {
                value ??= string.Empty;
                if (m_Text == value) return;
                m_Text = value;
                onValueChanged.Invoke(m_Text);
            }
        }

        public void ActivateInputField() { Press(); }

        // The host's "type": focus, set the text (firing onValueChanged), then end the edit (onEndEdit).
        internal bool Type(string value)
        {
            if (!Press()) return false;
            text = value;
            onEndEdit.Invoke(m_Text);
            return true;
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged { get; } = new SliderEvent();
        private float m_Value;
        /// <summary>
        /// Neither minValue nor wholeNumbers has a setter here, so the range always starts at 0 and
        /// values are never rounded; in uGUI both are settable.
        /// </summary>
        public float minValue { get; } = 0f;
        public float maxValue { get; set; } = 1f;
        public bool wholeNumbers { get; }

        public float value
        {
            get => m_Value;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) v = Mathf.Round(v);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        private float m_Value;
        /// <summary>
        /// Setting the value only clamps it to 0–1 and raises no event; uGUI's Scrollbar fires
        /// onValueChanged when the value changes.
        /// </summary>
        public float value { get => m_Value; set => m_Value = Mathf.Clamp01(value); }
    }

    public class Dropdown : Selectable { }
}
