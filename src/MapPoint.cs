/*
 * Spawns a marker from the MapPointMidPoint prefab and links it to this object and to the
 * Player-tagged object. The marker's active state follows this component's own. MidPoint then
 * keeps the marker Distance units from the player toward this point.
 */
using UnityEngine;

public class MapPoint : MonoBehaviour
{
    public GameObject MapPointMidPoint;
    public GameObject MapPointMidPointInstance;

    void Start()
    {
        if (MapPointMidPoint != null)
        {
            MapPointMidPointInstance = Instantiate(MapPointMidPoint);
            MidPoint _mp = MapPointMidPointInstance.GetComponent<MidPoint>();
            // This is set before the new marker's Start runs, which reads this object's
            // SpriteRenderer.
            _mp.MapPoint = gameObject;
            _mp.Player = GameObject.FindGameObjectWithTag("Player");
            Debug.Log("Initialized all mappoint");
        }
    }

    void OnDisable()
    {
        if (MapPointMidPointInstance != null)
            MapPointMidPointInstance.SetActive(false);

        print("script was removed");
    }

    void OnEnable()
    {
        if (MapPointMidPointInstance != null)
            MapPointMidPointInstance.SetActive(true);

        print("script was removed");
    }

    void Update()
    {
        if (MapPointMidPointInstance != null)
            MapPointMidPointInstance.GetComponent<MidPoint>().Player = GameObject.FindGameObjectWithTag("Player");
    }
}
