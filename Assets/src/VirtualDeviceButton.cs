using InControl;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An on-screen button of the HUD that acts as a device button while enabled.
/// While enabled, a virtual device is attached whose control (the ability buttons' Action1 to Action3, the
/// bindings of ability slots 0 to 2) is pressed while a pointer holds the button down.
/// </summary>
public class VirtualDeviceButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public InputControlType control;

    private bool isPressed;
    // A press that went down and up between two device updates still reads as one press.
    private bool pressedSinceUpdate;
    private VirtualButtonDevice virtualDevice;

    public class VirtualButtonDevice : InputDevice
    {
        VirtualDeviceButton button;

        public VirtualButtonDevice(VirtualDeviceButton button)
            : base("Virtual Device Button")
        {
            this.button = button;
            AddControl(button.control, button.name);
        }

        public override void Update(ulong updateTick, float deltaTime)
        {
            UpdateWithState(button.control, button.isPressed || button.pressedSinceUpdate, updateTick, deltaTime);
            button.pressedSinceUpdate = false;
            Commit(updateTick, deltaTime);
        }
    }

    void OnEnable()
    {
        virtualDevice = new VirtualButtonDevice(this);
        InputManager.AttachDevice(virtualDevice);
    }

    void OnDisable()
    {
        isPressed = false;
        pressedSinceUpdate = false;
        InputManager.DetachDevice(virtualDevice);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isPressed = true;
        pressedSinceUpdate = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPressed = false;
    }
}
