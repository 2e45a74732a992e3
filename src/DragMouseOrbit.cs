//Simple orbit camera who rotates the camera around target when draging mouse with left button down

using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary>
/// Orbits this transform around target: a left-button drag adds to two angular velocities, and each
/// LateUpdate applies them, clamps pitch and decays them, so motion eases out after release.
/// </summary>
[AddComponentMenu("Camera-Control/Mouse drag Orbit with zoom")]
public class DragMouseOrbit : MonoBehaviour
{
    public Transform target;
    public LayerMask Layermask;
    public float distance = 5.0f;
    public float xSpeed = 2.0f;
    public float ySpeed = 2.0f;

    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;

    public float distanceMin = .5f;
    public float distanceMax = 15f;

    public float smoothTime = 2f;

    /// <summary>
    /// Yaw and pitch in degrees; OnEnable seeds them from the current orientation so enabling does
    /// not snap the view.
    /// </summary>
    private float rotationYAxis = 0.0f;
    private float rotationXAxis = 0.0f;

    /// <summary>
    /// Per-frame angle increments in degrees, fed by dragging and lerped toward zero at the end of
    /// every LateUpdate.
    /// </summary>
    private float velocityX = 0.0f;
    private float velocityY = 0.0f;

    /// <summary>
    /// A press that begins on a UI element, or while a UI object is selected, does not set this, so
    /// it does not start rotation.
    /// </summary>
    private bool dragging = false;
    void OnEnable()
    {
        var angles = transform.eulerAngles;
        rotationYAxis = angles.y;
        // Euler x reads 0..360, so a slight upward pitch such as -10 reads 350.
        rotationXAxis = angles.x > 180 ? angles.x - 360 : angles.x;

        // Make the rigid body not change rotation
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;
    }

    /// <summary>
    /// Runs in LateUpdate so the camera follows target after target has moved this frame.
    /// </summary>
    void LateUpdate()
    {
        if (target)
        {
            if (!IsPointerOverUIObject())
            {
                if (Input.GetMouseButtonDown(0) && EventSystem.current.currentSelectedGameObject == null)
                {
                    dragging = true;
                }
                else if (Input.GetMouseButtonUp(0) && EventSystem.current.currentSelectedGameObject == null)
                {
                    dragging = false;
                }
                else if (Input.GetMouseButton(0) && dragging && EventSystem.current.currentSelectedGameObject == null)
                {
                    // Yaw speed scales with distance, pitch does not: with xSpeed 2, axis 1 and
                    // distance 5 this adds 0.2 degrees; the same input adds 0.04 to pitch.
                    velocityX += xSpeed * Input.GetAxis("Mouse X") * distance * 0.02f;
                    velocityY += ySpeed * Input.GetAxis("Mouse Y") * 0.02f;
                }
            }
            rotationYAxis += velocityX;
            rotationXAxis -= velocityY;
            rotationXAxis = ClampAngle(rotationXAxis, yMinLimit, yMaxLimit);

            Quaternion rotation = Quaternion.Euler(rotationXAxis, rotationYAxis, 0);

            // The linecast from target to the camera pulls distance in to any Layermask hit, so
            // geometry does not hide the target; a hit distance is not re-clamped and can fall
            // below distanceMin.
            distance = Mathf.Clamp(distance, distanceMin, distanceMax);
            RaycastHit hit;
            if (Physics.Linecast(target.position, transform.position, out hit, Layermask))
            {
                distance = hit.distance;
            }
            // With identity rotation and distance 5 the camera lands at target + (0, 0, -5).
            Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
            Vector3 position = rotation * negDistance + target.position;

            transform.rotation = rotation;
            transform.position = position;

            // With smoothTime 2 at 60 fps, each frame keeps about 97% of the velocity.
            velocityX = Mathf.Lerp(velocityX, 0, Time.deltaTime * smoothTime);
            velocityY = Mathf.Lerp(velocityY, 0, Time.deltaTime * smoothTime);
        }
        else
        {
            Debug.LogError("Assign Transform");
        }
    }

    /// <summary>
    /// Wraps by one turn only, so -370 becomes -10 before the clamp, while 100 with the default
    /// limits clamps to 80.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }


    /// <summary>
    /// The pointer counts as over UI when any raycaster hits at the mouse position; this needs an
    /// EventSystem in the scene.
    /// </summary>
    private bool IsPointerOverUIObject()
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }

}
