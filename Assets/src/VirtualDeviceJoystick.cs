using InControl;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An on-screen joystick of the HUD. While a pointer drags it, its knob (the first child) follows the
/// pointer within the radius of where the pointer went down, and a virtual device gives the knob's
/// offset as the left stick; on release both go back to the centre. With slowFollow the centre slowly
/// follows a pointer dragged past the radius. ResetJoystick puts the knob back at the centre.
/// </summary>
public class VirtualDeviceJoystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public bool alwaysShowJoysticks;
    public bool slowFollow;
    public float radius = 100f;

    private Vector2 origin;
    private Vector2 stick;
    private VirtualStickDevice virtualDevice;

    public class VirtualStickDevice : InputDevice
    {
        VirtualDeviceJoystick joystick;

        public VirtualStickDevice(VirtualDeviceJoystick joystick)
            : base("Virtual Device Joystick")
        {
            this.joystick = joystick;
            AddControl(InputControlType.LeftStickLeft, "Left");
            AddControl(InputControlType.LeftStickRight, "Right");
            AddControl(InputControlType.LeftStickDown, "Down");
            AddControl(InputControlType.LeftStickUp, "Up");
        }

        public override void Update(ulong updateTick, float deltaTime)
        {
            Vector2 stick = joystick.stick;
            UpdateWithValue(InputControlType.LeftStickLeft, Mathf.Max(0f, -stick.x), updateTick, deltaTime);
            UpdateWithValue(InputControlType.LeftStickRight, Mathf.Max(0f, stick.x), updateTick, deltaTime);
            UpdateWithValue(InputControlType.LeftStickDown, Mathf.Max(0f, -stick.y), updateTick, deltaTime);
            UpdateWithValue(InputControlType.LeftStickUp, Mathf.Max(0f, stick.y), updateTick, deltaTime);
            Commit(updateTick, deltaTime);
        }
    }

    void OnEnable()
    {
        virtualDevice = new VirtualStickDevice(this);
        InputManager.AttachDevice(virtualDevice);
    }

    void OnDisable()
    {
        ResetJoystick();
        InputManager.DetachDevice(virtualDevice);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        origin = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 offset = eventData.position - origin;
        if (slowFollow && offset.magnitude > radius)
        {
            origin = Vector2.Lerp(origin, eventData.position - offset.normalized * radius, 0.1f);
            offset = eventData.position - origin;
        }

        stick = Vector2.ClampMagnitude(offset / radius, 1f);
        if (transform.childCount > 0)
            transform.GetChild(0).localPosition = stick * radius;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        ResetJoystick();
    }

    public void ResetJoystick()
    {
        stick = Vector2.zero;
        if (transform.childCount > 0)
            transform.GetChild(0).localPosition = Vector3.zero;
    }
}
