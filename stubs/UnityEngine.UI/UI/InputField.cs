// Stand-in for Unity UI (UnityEngine.UI): a text field. It keeps its text; setting text invokes
// onValueChanged; onEndEdit is invoked by whoever ends the edit (code or a test), as no keyboard reaches it.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [SerializeField]
        private string m_Text = string.Empty;

        [SerializeField]
        private SubmitEvent m_OnEndEdit = new SubmitEvent();

        [SerializeField]
        private OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        public int characterLimit { get; set; }

        public int caretPosition { get; set; }

        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
            set { m_OnEndEdit = value; }
        }

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public string text
        {
            get { return m_Text; }
            set
            {
                string newText = value ?? string.Empty;
                if (characterLimit > 0 && newText.Length > characterLimit)
                {
                    newText = newText.Substring(0, characterLimit);
                }
                if (m_Text == newText)
                {
                    return;
                }
                m_Text = newText;
                m_OnValueChanged.Invoke(m_Text);
            }
        }

        public void ForceLabelUpdate()
        {
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }
    }
}
