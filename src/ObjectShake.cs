using UnityEngine;

/// <summary>
/// Shake() jitters the object a little about where it rests for ShakeTime; when that runs out, or
/// the component is disabled, the object rests where it was.
/// </summary>
public class ObjectShake : MonoBehaviour
{
    public float ShakeAmount = 0.05f;
    public float ShakeTime = 0.2f;
    Vector3 restPosition;
    float shakeLeft;

    public void Shake()
    {
        if (shakeLeft <= 0)
            restPosition = transform.position;
        shakeLeft = ShakeTime;
    }

    void Update()
    {
        if (shakeLeft <= 0)
            return;
        shakeLeft -= Time.deltaTime;
        if (shakeLeft > 0)
            transform.position = restPosition + new Vector3(Random.Range(-ShakeAmount, ShakeAmount), Random.Range(-ShakeAmount, ShakeAmount), Random.Range(-ShakeAmount, ShakeAmount));
        else
            transform.position = restPosition;
    }

    void OnDisable()
    {
        if (shakeLeft > 0)
            transform.position = restPosition;
        shakeLeft = 0;
    }
}
