/*
 * Each frame casts 4 units along local down, and over Terrain-tagged ground it restores the
 * original heights through ResetTerrainHeight.
 */
using UnityEngine;

public class RollerRay : MonoBehaviour
{

    void Update()
    {
        RaycastHit hit;
        Vector3 down = transform.TransformDirection(Vector3.down);
        Debug.DrawRay(transform.position, down, Color.yellow);
        if (Physics.Raycast(transform.position, down, out hit, 4))
        {

            if (hit.collider.tag == "Terrain")
            {

                hit.collider.gameObject.GetComponent<ResetTerrainHeight>().ResetCallTerrain();
            }

        }
    }





}
