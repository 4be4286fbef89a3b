// Stand-in for UnityEngine.UI's controls: Selectable, Button (onClick on a click while interactable),
// Slider (value kept in its inspector's min/max, whole numbers), InputField (text, content type, its
// label) and Dropdown (options, value).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] bool m_Interactable = true;

        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        /// <summary>
        /// Only the flag counts here; Unity's also returns false when a parent CanvasGroup blocks
        /// interaction.
        /// </summary>
        public virtual bool IsInteractable() => m_Interactable;

        /// <summary>
        /// These handlers do nothing in this stub; Unity's select the control and change its
        /// pressed or highlighted look.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }

        /// <summary>
        /// The event data is ignored here, so any pointer button clicks; Unity's Button reacts to
        /// the left button only.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) return;
            m_OnClick.Invoke();
        }

        protected internal override string ScreenText() => IsInteractable() ? "(button)" : "(button off)";
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_MinValue;
        [SerializeField] float m_MaxValue = 1;
        [SerializeField] bool m_WholeNumbers;
        [SerializeField] float m_Value;
        /// <summary>
        /// Never resized in this stub, unlike Unity, which stretches it to the value.
        /// </summary>
        public RectTransform fillRect;
        SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public float value
        {
            get => m_WholeNumbers ? Mathf.Round(m_Value) : m_Value;
            set
            {
                float v = Mathf.Clamp(value, m_MinValue, m_MaxValue);
                if (m_WholeNumbers) v = Mathf.Round(v);
                if (m_Value == v) return;
                m_Value = v;
                m_OnValueChanged.Invoke(v);
            }
        }

        protected internal override string ScreenText() => "value:" + value.ToString("0.##", CultureInfo.InvariantCulture);
    }

    public class InputField : Selectable
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }

        [SerializeField] string m_Text = "";
        public Text textComponent;
        [SerializeField] ContentType m_ContentType;

        public ContentType contentType { get => m_ContentType; set => m_ContentType = value; }

        public string text
        {
            get => m_Text;
            // Stored as given here; Unity's setter also drops characters the content type does not
            // allow.
            set
            {
                value = value ?? "";
                if (m_Text == value) return;
                m_Text = value;
                UpdateLabel();
            }
        }

        public void ForceLabelUpdate() => UpdateLabel();

        /// <summary>What the field shows: stars for a password.</summary>
        string Shown => m_ContentType == ContentType.Password ? new string('*', m_Text.Length) : m_Text;

        void UpdateLabel()
        {
            if (textComponent != null) textComponent.text = Shown;
        }

        protected override void OnEnable() => UpdateLabel();

        protected internal override string ScreenText() => "input:\"" + Shown + "\"";
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text { get; set; }
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }
        public class DropdownEvent : UnityEvent<int> { }

        [SerializeField] List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] int m_Value;
        DropdownEvent m_OnValueChanged = new DropdownEvent();

        public List<OptionData> options { get => m_Options; set => m_Options = value; }
        public DropdownEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public int value
        {
            get => m_Value;
            set
            {
                if (value == m_Value || m_Options.Count == 0) return;
                m_Value = Mathf.Clamp(value, 0, m_Options.Count - 1);
                m_OnValueChanged.Invoke(m_Value);
            }
        }

        public void AddOptions(List<string> options) => m_Options.AddRange(options.Select(s => new OptionData(s)));

        public void ClearOptions()
        {
            m_Options.Clear();
            m_Value = 0;
        }

        /// <summary>The shown option and, for the player to pick from, all of them.</summary>
        protected internal override string ScreenText() => m_Options.Count == 0 ? null
            : "option:\"" + m_Options[Mathf.Clamp(m_Value, 0, m_Options.Count - 1)].text + "\" of [" + string.Join("|", m_Options.Select(o => o.text)) + "]";
    }
}
