// Stand-in for InControl: one control of a device. A state given during an update tick shows at the device's
// commit: IsPressed, and WasPressed/WasReleased on the tick it changed; a disabled control reads as released.
namespace InControl
{
    public class InputControl
    {
        private bool nextState;
        private bool thisState;
        private bool lastState;

        public bool Enabled { get; set; } = true;

        public bool IsPressed
        {
            get { return Enabled && thisState; }
        }

        public bool WasPressed
        {
            get { return Enabled && thisState && !lastState; }
        }

        public bool WasReleased
        {
            get { return Enabled && !thisState && lastState; }
        }

        internal bool HasChanged
        {
            get { return thisState != lastState; }
        }

        internal void UpdateWithState(bool state)
        {
            nextState = nextState || state;
        }

        internal void Commit()
        {
            lastState = thisState;
            thisState = nextState;
            nextState = false;
        }
    }
}
