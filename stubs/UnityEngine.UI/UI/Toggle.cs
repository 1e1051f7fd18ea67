// Stand-in for Unity UI (UnityEngine.UI): an on/off control; setting isOn invokes onValueChanged and
// turns the other toggles of its group off.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Toggle : Selectable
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
                if (m_Group != null)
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
                m_IsOn = value;
                if (m_IsOn && m_Group != null)
                {
                    m_Group.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(m_IsOn);
            }
        }

        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }
    }
}
