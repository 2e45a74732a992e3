using UnityEngine;

/// <summary>
/// On a digging tool: hands the terrain over from the tool's own digging script. deformationactivator
/// turns the parent's collider back on when the tool leaves its zone.
/// </summary>
public class DiggTerrainDeActive : MonoBehaviour
{
    public void DisableScript()
    {
        gameObject.GetComponent<TerrainDeformer>().enabled = false;
        transform.parent.GetComponent<BoxCollider>().enabled = false;
    }
}
