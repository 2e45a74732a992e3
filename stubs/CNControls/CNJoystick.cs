// Replacement for the CN Controls joystick (outside code), written from LevelRipControl's use: the
// stick's axes follow the pointer from where it went down.
using UnityEngine;

public class CNJoystick : MonoBehaviour
{
    public float DragRadius = 100f;
    Vector3 downPosition;

    /// <summary>
    /// While the pointer is held, "Horizontal" and "Vertical" are its offset from where it went down
    /// over DragRadius, clamped to -1..1; 0 when released.
    /// </summary>
    public float GetAxis(string axisName)
    {
        if (Input.GetMouseButtonDown(0))
            downPosition = Input.mousePosition;
        if (!Input.GetMouseButton(0))
            return 0;
        Vector3 offset = Input.mousePosition - downPosition;
        return Mathf.Clamp((axisName == "Horizontal" ? offset.x : offset.y) / DragRadius, -1, 1);
    }
}
