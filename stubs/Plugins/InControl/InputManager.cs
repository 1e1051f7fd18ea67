// Stand-in for InControl: the list of attached devices; devices are never polled, so no input arrives.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace InControl
{
    public static class InputManager
    {
        private static readonly List<InputDevice> devices = new List<InputDevice>();

        public static ReadOnlyCollection<InputDevice> Devices
        {
            get { return devices.AsReadOnly(); }
        }

        public static void AttachDevice(InputDevice inputDevice)
        {
            if (!devices.Contains(inputDevice))
            {
                devices.Add(inputDevice);
            }
        }

        public static void DetachDevice(InputDevice inputDevice)
        {
            devices.Remove(inputDevice);
        }
    }
}
