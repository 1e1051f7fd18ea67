// Stand-in for InControl: a named action bound to controls; each update it is pressed while a bound control of
// the active device is.
using System.Collections.Generic;

namespace InControl
{
    public class PlayerAction
    {
        private readonly List<InputControlType> bindings = new List<InputControlType>();
        private bool thisState;
        private bool lastState;

        internal PlayerAction(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public bool IsPressed
        {
            get { return thisState; }
        }

        public bool WasPressed
        {
            get { return thisState && !lastState; }
        }

        public bool WasReleased
        {
            get { return !thisState && lastState; }
        }

        public void AddDefaultBinding(InputControlType control)
        {
            bindings.Add(control);
        }

        internal void Update(InputDevice device)
        {
            lastState = thisState;
            thisState = false;
            foreach (InputControlType binding in bindings)
            {
                InputControl control = device == null ? null : device.ControlOrNull(binding);
                thisState = thisState || (control != null && control.IsPressed);
            }
        }
    }
}
