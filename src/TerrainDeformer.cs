/*
 * Saves the terrain's heights in Start and restores them on quit. Each collision deforms the
 * terrain at its first contact point through Utills.DeformTerrainOptimized, using a TextureInfo
 * built in Start from CraterTexture and AlphaIntensity, so Start must run first.
 */
using UnityEngine;

public class TerrainDeformer : MonoBehaviour
{


    public Texture2D CraterTexture;
    public float AlphaIntensity;
    public Terrain targetTerrain;
    private float[,] SavedTerrainState { get; set; }
    private float[,] craterShape { get; set; }
    private TextureInfo textureInfo { get; set; }
    void Start()
    {
        SavedTerrainState = targetTerrain.terrainData.GetHeights(0, 0, targetTerrain.terrainData.heightmapWidth, targetTerrain.terrainData.heightmapHeight);
        textureInfo = new TextureInfo(CraterTexture, AlphaIntensity);
    }
    void OnApplicationQuit()
    {
        targetTerrain.terrainData.SetHeights(0, 0, SavedTerrainState);
    }

    private void OnCollisionEnter(Collision _colObject)
    {
        
        Utills.DeformTerrainOptimized(_colObject.contacts[0].point, targetTerrain, textureInfo);
    }
}
