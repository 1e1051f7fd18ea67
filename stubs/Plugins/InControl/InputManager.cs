// Stand-in for InControl: the attached devices and the player action sets. InControlManager updates them once a
// frame: each device, then each action set from all of them, as a player uses a stick and a button together.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace InControl
{
    public static class InputManager
    {
        private static readonly List<InputDevice> devices = new List<InputDevice>();
        private static readonly List<PlayerActionSet> playerActionSets = new List<PlayerActionSet>();
        private static ulong currentTick;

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

        internal static void AttachPlayerActionSet(PlayerActionSet playerActionSet)
        {
            playerActionSets.Add(playerActionSet);
        }

        internal static void DetachPlayerActionSet(PlayerActionSet playerActionSet)
        {
            playerActionSets.Remove(playerActionSet);
        }

        internal static void Update()
        {
            currentTick++;
            foreach (InputDevice device in devices.ToArray())
            {
                device.Update(currentTick, Time.deltaTime);
            }
            foreach (PlayerActionSet playerActionSet in playerActionSets.ToArray())
            {
                playerActionSet.Update(devices);
            }
        }
    }
}
