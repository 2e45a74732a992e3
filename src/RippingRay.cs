/*
 * Each frame casts 3 units along local down. Over a Terrain-tagged collider it enables this
 * object's increaseterrain and points it at TerrainData; over anything else it disables it. With
 * no hit, the component keeps its state.
 */
using UnityEngine;

public class RippingRay : MonoBehaviour
{
    public Terrain TerrainData;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;
        Vector3 down = transform.TransformDirection(Vector3.down);
        Debug.DrawRay(transform.position, down, Color.yellow);
        if (Physics.Raycast(transform.position, down, out hit, 3))
        {

            if (hit.collider.tag == "Terrain")
            {
                Debug.Log("Terrain");
                gameObject.GetComponent<increaseterrain>().myterrain = TerrainData;

                gameObject.GetComponent<increaseterrain>().enabled = true;

            }
            else
            {
                gameObject.GetComponent<increaseterrain>().enabled = false;
            }

        }
    }
}
