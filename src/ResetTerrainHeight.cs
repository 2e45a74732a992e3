/*
 * Snapshots the full heightmap in Start and writes it back when ResetCallTerrain is called or the
 * component is disabled; RequireComponent ensures the Terrain exists.
 */
using UnityEngine;

[RequireComponent(typeof(Terrain))]
public class ResetTerrainHeight : MonoBehaviour
{
    Terrain terrain;
    float[,] originalHeights;
    private void OnDisable()
    {
        terrain.terrainData.SetHeights(0, 0, originalHeights);
    }
    private void Start()
    {
        terrain = GetComponent<Terrain>();
        originalHeights = terrain.terrainData.GetHeights(0, 0, terrain.terrainData.heightmapWidth, terrain.terrainData.heightmapHeight);
    }
    public void ResetCallTerrain()
    {
        terrain.terrainData.SetHeights(0, 0, originalHeights);
    }
}
