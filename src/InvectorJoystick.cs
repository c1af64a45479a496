using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;
using Invector.vCharacterController;

/// <summary>
/// Touch joystick that drives CrossPlatformInput virtual axes. Dragging it for long enough while
/// the camera is locked on raises the GamePlaymanager lock request.
/// </summary>
public class InvectorJoystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{

    public enum AxisOption
    {
        Both, // Use both
        OnlyHorizontal, // Only horizontal
        OnlyVertical // Only vertical
    }

    public int MovementRange = 100;
    public AxisOption axesToUse = AxisOption.Both; // The options for the axes that the still will use
    public string horizontalAxisName = "Horizontal"; // The name given to the horizontal axis for the cross platform input
    public string verticalAxisName = "Vertical"; // The name given to the vertical axis for the cross platform input
    public float camReleaseWait = 1f;

    Vector3 m_StartPos;
    bool m_UseX; // Toggle for using the x axis
    bool m_UseY; // Toggle for using the Y axis
    CrossPlatformInputManager.VirtualAxis m_HorizontalVirtualAxis; // Reference to the joystick in the cross platform input
    CrossPlatformInputManager.VirtualAxis m_VerticalVirtualAxis; // Reference to the joystick in the cross platform input
    private float waitForReleaseLock;
    void Start()
    {
        m_StartPos = transform.position;

         // The start position is captured before the axes are created. All drag offsets are
         // measured from this resting point.
         CreateVirtualAxes();
    }

    void UpdateVirtualAxes(Vector3 value)
    {
        var delta = m_StartPos - value;
        delta.y = -delta.y;
        // The offset is normalised by MovementRange, so at full deflection each axis reads about
        // ±1. For example, a drag of 50 px right with a range of 100 gives a horizontal value of
        // 0.5.
        delta /= MovementRange;
        if (m_UseX)
        {
            m_HorizontalVirtualAxis.Update(-delta.x);
        }

        if (m_UseY)
        {
            m_VerticalVirtualAxis.Update(delta.y);
        }
    }


    void CreateVirtualAxes()
    {

        // set axes to use
        m_UseX = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyHorizontal);
        m_UseY = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyVertical);

        // create new axes based on axes to use
        if (m_UseX)
        {
            m_HorizontalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(horizontalAxisName);
            // Registration is by axis name, so two joysticks with the same axis names would clash.
            CrossPlatformInputManager.RegisterVirtualAxis(m_HorizontalVirtualAxis);
        }
        if (m_UseY)
        {
            m_VerticalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(verticalAxisName);
            CrossPlatformInputManager.RegisterVirtualAxis(m_VerticalVirtualAxis);
        }
    }

    public void OnDrag(PointerEventData data)
    {
        waitForReleaseCmaera();
        Vector3 newPos = Vector3.zero;

        if (m_UseX)
        {
            // Truncating to an int snaps the knob to whole pixels.
            int delta = (int)(data.position.x - m_StartPos.x);
            newPos.x = delta;
        }

        if (m_UseY)
        {
            int delta = (int)(data.position.y - m_StartPos.y);
            newPos.y = delta;
        }
        // The clamp keeps the knob within a circle of radius MovementRange around its start
        // position.
        transform.position = Vector3.ClampMagnitude(newPos, MovementRange) + m_StartPos;
        UpdateVirtualAxes(transform.position);
    }
    void waitForReleaseCmaera()
    {
        // The counter grows by a fixed 0.03 per drag event rather than by elapsed time. With the
        // default camReleaseWait of 1, the lock request fires about every 34 drag events.
        waitForReleaseLock = waitForReleaseLock + 0.03f;
        if (waitForReleaseLock > camReleaseWait)
        {
            waitForReleaseLock = 0;
            if (vLockOn.instance.isLockingOn)
            {
                GamePlaymanager.isLockTarget = true;
            }
        }

    }


    public void OnPointerUp(PointerEventData data)
    {
        // Releasing the joystick resets the counter and recentres both axes to zero.
        waitForReleaseLock = 0;
        transform.position = m_StartPos;
        UpdateVirtualAxes(m_StartPos);
    }


    public void OnPointerDown(PointerEventData data) { }
}
