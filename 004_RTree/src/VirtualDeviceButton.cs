using UnityEngine;

/// <summary>
/// An on-screen button of the HUD that acts as a device button while enabled.
/// </summary>
public class VirtualDeviceButton : MonoBehaviour
{
}
