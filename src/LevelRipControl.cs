/*
 * Moves a leveler and a ripper from a joystick's horizontal axis in FixedUpdate. Pushing right
 * turns the ripper toward RipperLimit's local rotation and the leveler toward LevelerLower.
 * Pushing left turns them toward LowerLimit and LevelerLimit. The limit objects serve only as
 * rotation targets. Start must find the CNJoystick before the first FixedUpdate, because GetInput
 * reads it on every step.
 */
using UnityEngine;

public class LevelRipControl : MonoBehaviour
{
    public GameObject LevelerObj;
    public GameObject RipperObj;

    [HideInInspector]
    public CNJoystick JoyStick;
    [HideInInspector]
    public float VerticalMovement;
    [HideInInspector]
    public float HorizontalMovement;
    public GameObject RipperLimit;
    public GameObject LowerLimit;
    public GameObject LevelerLimit;
    public GameObject LevelerLower;
    bool FingerDown;
    // Use this for initialization
    void Start()
    {
        GetJoyStick();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        GetInput();
        if (JoyStick.GetAxis("Horizontal") != 0)
        {
            if (HorizontalMovement > 0)
            {
                // Slerp with t = 0.5 * deltaTime covers a fixed share of the remaining angle, so
                // the motion eases in and only approaches the limit. At a 0.02 s step it covers 1%
                // of the gap per step.
                RipperObj.transform.localRotation = Quaternion.Slerp(RipperObj.transform.localRotation, RipperLimit.transform.localRotation, 0.5F * Time.deltaTime);
                LevelerObj.transform.localRotation = Quaternion.Slerp(LevelerObj.transform.localRotation, LevelerLower.transform.localRotation, 0.5F * Time.deltaTime);
            }
            if (HorizontalMovement < 0)
            {
                RipperObj.transform.localRotation = Quaternion.Slerp(RipperObj.transform.localRotation, LowerLimit.transform.localRotation, 0.5F * Time.deltaTime);
                LevelerObj.transform.localRotation = Quaternion.Slerp(LevelerObj.transform.localRotation, LevelerLimit.transform.localRotation, 0.5F * Time.deltaTime);
            }
        }
    }
    /// <summary>
    /// Keeps a joystick that is already assigned; otherwise takes the one on this GameObject.
    /// </summary>
    void GetJoyStick()
    {
        if (JoyStick == null)
            JoyStick = gameObject.GetComponent<CNJoystick>();
    }

    /// <summary>
    /// HorizontalMovement takes the raw axis, and FingerDown mirrors whether that axis is nonzero.
    /// </summary>
    void GetInput()
    {
        HorizontalMovement = JoyStick.GetAxis("Horizontal");
        if (HorizontalMovement != 0)
        {
            if (!FingerDown)
            {
            }
            FingerDown = true;
        }
        else
        {
            if (FingerDown)
            {
            }
            FingerDown = false;
        }
    }

}
