// Stand-in for InControl: an input device; it keeps its controls, no input reaches it.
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

        public InputControl AddControl(InputControlType target, string handle)
        {
            return GetControl(target);
        }

        public virtual void Update(ulong updateTick, float deltaTime)
        {
        }

        public void UpdateWithState(InputControlType inputControlType, bool state, ulong updateTick, float deltaTime)
        {
        }

        public void Commit(ulong updateTick, float deltaTime)
        {
        }
    }
}
