using UnityEngine;

public class RotateDrill : MonoBehaviour
{
    public float speed;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


        // Spins about local Z at speed degrees per second, only while CrusherRotate is set.
        if (GameplayScreensHandler.CrusherRotate == true)
        {
            transform.Rotate(Vector3.forward * speed * Time.deltaTime);
        }

    }
}
