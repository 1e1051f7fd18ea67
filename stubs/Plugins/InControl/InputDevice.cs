// Stand-in for InControl: an input device; it keeps its controls, InputManager updates it once a tick and its
// Commit shows the values given since.
using System.Collections.Generic;

namespace InControl
{
    public class InputDevice
    {
        private readonly Dictionary<InputControlType, InputControl> controls = new Dictionary<InputControlType, InputControl>();

        public InputDevice(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public InputControl Action1
        {
            get { return GetControl(InputControlType.Action1); }
        }

        public InputControl Action2
        {
            get { return GetControl(InputControlType.Action2); }
        }

        public InputControl Action3
        {
            get { return GetControl(InputControlType.Action3); }
        }

        internal InputControl ControlOrNull(InputControlType type)
        {
            InputControl control;
            controls.TryGetValue(type, out control);
            return control;
        }

        /// <summary>
        /// A control that was never added is created on first use, whereas InControl returns its
        /// InputControl.Null.
        /// </summary>
        private InputControl GetControl(InputControlType type)
        {
            InputControl control;
            if (!controls.TryGetValue(type, out control))
            {
                control = new InputControl();
                controls[type] = control;
            }
            return control;
        }

        /// <summary>
        /// The handle is ignored here; InControl keeps it as the control's name.
        /// </summary>
        public InputControl AddControl(InputControlType target, string handle)
        {
            return GetControl(target);
        }

        public virtual void Update(ulong updateTick, float deltaTime)
        {
        }

        public void UpdateWithState(InputControlType inputControlType, bool state, ulong updateTick, float deltaTime)
        {
            UpdateWithValue(inputControlType, state ? 1f : 0f, updateTick, deltaTime);
        }

        public void UpdateWithValue(InputControlType inputControlType, float value, ulong updateTick, float deltaTime)
        {
            GetControl(inputControlType).UpdateWithValue(value);
        }

        public void Commit(ulong updateTick, float deltaTime)
        {
            foreach (InputControl control in controls.Values)
            {
                control.Commit();
            }
        }
    }
}
