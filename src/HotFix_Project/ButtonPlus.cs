/*
 * Extends the stock UI Button with two extra UnityEvents, one raised when the pointer enters the
 * button and one when it leaves. Listeners added to onEnter or onExit run after the base Button
 * has handled the same pointer event.
 */
namespace HotFix_Project
{
    using UnityEngine;
    using UnityEngine.UI;

    public class ButtonPlus : Button
    {
        public class ButtonEnterEvent : UnityEngine.Events.UnityEvent { }

        public class ButtonExitEvent : UnityEngine.Events.UnityEvent { }


        private ButtonEnterEvent m_OnEnter = new ButtonEnterEvent();
        private ButtonExitEvent m_OnExit = new ButtonExitEvent();

        /// <summary>
        /// Both events start as empty instances. If either one is replaced with null, the matching
        /// pointer handler below throws, because it invokes the event without a null check.
        /// </summary>
        public ButtonEnterEvent onEnter
        {
            get
            {
                return m_OnEnter;
            }
            set
            {
                m_OnEnter = value;
            }
        }
        public ButtonExitEvent onExit
        {
            get
            {
                return m_OnExit;
            }
            set
            {
                m_OnExit = value;
            }
        }

        /// <summary>
        /// The base call runs first so the button's own state change happens before the onEnter
        /// listeners fire.
        /// </summary>
        public override void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
        {
            base.OnPointerEnter(eventData);
            m_OnEnter.Invoke();
        }

        public override void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
        {
            base.OnPointerExit(eventData);
            m_OnExit.Invoke();
        }
    }
}
