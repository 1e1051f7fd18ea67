// Stand-in for InControl: a named action bound to controls; each update its value is the largest of its bound
// controls on the attached devices, and it is pressed while that is above zero.
using System.Collections.Generic;

namespace InControl
{
    public class PlayerAction
    {
        private readonly List<InputControlType> bindings = new List<InputControlType>();
        private float thisValue;
        private float lastValue;

        internal PlayerAction(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public float Value
        {
            get { return thisValue; }
        }

        public bool IsPressed
        {
            get { return thisValue > 0f; }
        }

        public bool WasPressed
        {
            get { return thisValue > 0f && lastValue <= 0f; }
        }

        public bool WasReleased
        {
            get { return thisValue <= 0f && lastValue > 0f; }
        }

        public void AddDefaultBinding(InputControlType control)
        {
            bindings.Add(control);
        }

        internal void Update(List<InputDevice> devices)
        {
            lastValue = thisValue;
            thisValue = 0f;
            foreach (InputDevice device in devices)
            {
                foreach (InputControlType binding in bindings)
                {
                    InputControl control = device.ControlOrNull(binding);
                    if (control != null)
                    {
                        thisValue = System.Math.Max(thisValue, control.Value);
                    }
                }
            }
        }
    }
}
