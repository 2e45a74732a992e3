using UnityEngine;

/// <summary>
/// Places a marker a fixed Distance from the player toward MapPoint, and swaps to the target's own
/// sprite once the player is closer than that.
/// </summary>
public class MidPoint : MonoBehaviour
{
    public GameObject Player;
    public GameObject MapPoint;

    public SpriteRenderer Image;
    public SpriteRenderer MapPointImage;
    public float Distance = 15.0f;

    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        Image = gameObject.GetComponent<SpriteRenderer>();
        MapPointImage = MapPoint.GetComponent<SpriteRenderer>();
    }

    //Lerp between two vectors
    public Vector3 LerpByDistance(Vector3 A, Vector3 B, float x)
    {
        // Not a lerp: moves x units along the direction from A to B. If A equals B, normalising
        // gives zero and the result is A.
        return x * Vector3.Normalize(B - A) + A;
    }

    void Update()
    {
        if (MapPoint && Player)
        {
            transform.position = LerpByDistance(Player.transform.position, MapPoint.transform.position, Distance);
            float _fDistance = Vector3.Distance(Player.transform.position, MapPoint.transform.position);
            // Within Distance, the marker would sit past the target, so the target's own image is
            // shown instead.
            if (_fDistance < Distance)
            {
                Image.enabled = false;
                MapPointImage.enabled = true;
            }
            else
            {
                Image.enabled = true;
                MapPointImage.enabled = false;
            }
        }
    }
}
