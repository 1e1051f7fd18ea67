using UnityEngine;

/// <summary>
/// An on-screen joystick of the HUD. Its knob is the first child; ResetJoystick puts it back at
/// the centre.
/// </summary>
public class VirtualDeviceJoystick : MonoBehaviour
{
    public bool alwaysShowJoysticks;
    public bool slowFollow;

    public void ResetJoystick()
    {
        if (transform.childCount > 0)
            transform.GetChild(0).localPosition = Vector3.zero;
    }
}
