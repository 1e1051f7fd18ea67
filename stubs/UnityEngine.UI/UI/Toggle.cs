// Stand-in for Unity UI (UnityEngine.UI): an on/off control; a click flips it (when active and interactable);
// setting isOn invokes onValueChanged and turns the other toggles of its group off; an enabled toggle is in its group.
using System;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Any pointer button flips it here, whereas Unity's answers only the left button.
    /// </summary>
    public class Toggle : Selectable, IPointerClickHandler
    {
        [SerializeField]
        private bool m_IsOn;

        [SerializeField]
        private ToggleGroup m_Group;

        public ToggleEvent onValueChanged = new ToggleEvent();

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null)
                {
                    m_Group.toggles.Remove(this);
                }
                m_Group = value;
                if (m_Group != null && !m_Group.toggles.Contains(this))
                {
                    m_Group.toggles.Add(this);
                    if (m_IsOn)
                    {
                        m_Group.NotifyToggleOn(this);
                    }
                }
            }
        }

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                // Refuses to switch off the group's only toggle that is on and sends no event,
                // whereas Unity's keeps it on yet still invokes onValueChanged with true.
                if (!value && m_Group != null && IsActive() && !m_Group.allowSwitchOff && !m_Group.ActiveToggles().Any(t => t != this))
                {
                    return;
                }
                m_IsOn = value;
                if (m_IsOn && m_Group != null)
                {
                    m_Group.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(m_IsOn);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (m_Group != null && !m_Group.toggles.Contains(this))
            {
                m_Group.toggles.Add(this);
            }
        }

        protected override void OnDisable()
        {
            if (m_Group != null)
            {
                m_Group.toggles.Remove(this);
            }
            base.OnDisable();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable())
            {
                return;
            }
            isOn = !isOn;
        }

        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }
    }
}
