/*
 * Each frame casts 6 units along local down, and a Terrain-tagged hit has its ResetTerrainHeight
 * restore the original heightmap under the leveler.
 */
using UnityEngine;

public class LevelerRay : MonoBehaviour
{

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
        if (Physics.Raycast(transform.position, down, out hit, 6))
        {
            if (hit.collider.tag == "Terrain")
            {

                hit.collider.gameObject.GetComponent<ResetTerrainHeight>().ResetCallTerrain();

            }

        }
    }
}
