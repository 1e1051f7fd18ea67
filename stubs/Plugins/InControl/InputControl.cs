// Stand-in for InControl: one control of a device, a button or one direction of a stick (0 to 1). A value given
// during an update tick shows at the device's commit: Value and IsPressed, and WasPressed/WasReleased on the tick it
// changed; a disabled control reads as released.
namespace InControl
{
    public class InputControl
    {
        private float nextValue;
        private float thisValue;
        private float lastValue;

        public bool Enabled { get; set; } = true;

        public float Value
        {
            get { return Enabled ? thisValue : 0f; }
        }

        public bool IsPressed
        {
            get { return Enabled && thisValue > 0f; }
        }

        public bool WasPressed
        {
            get { return Enabled && thisValue > 0f && lastValue <= 0f; }
        }

        public bool WasReleased
        {
            get { return Enabled && thisValue <= 0f && lastValue > 0f; }
        }

        internal void UpdateWithValue(float value)
        {
            nextValue = System.Math.Max(nextValue, value);
        }

        internal void Commit()
        {
            lastValue = thisValue;
            thisValue = nextValue;
            nextValue = 0f;
        }
    }
}
