/*
 * Converts world positions to heightmap sample indices and lowers the terrain under a point by a
 * TextureInfo stamp centred there.
 */
using UnityEngine;

public class Utills
{
	public static Vector3 MapPositionOnHeightMap(Vector3 _v3Position, Terrain _terTerrain)
    {
        // Example: with the terrain at x 0, size.x 500 and heightmapWidth 513, position x 250
        // gives 250 / 500 * 513 = 256.5; y is not used.
        return new Vector3((_v3Position.x - _terTerrain.transform.position.x) / _terTerrain.terrainData.size.x * _terTerrain.terrainData.heightmapWidth,
                               0, (_v3Position.z - _terTerrain.transform.position.z) / _terTerrain.terrainData.size.z * _terTerrain.terrainData.heightmapHeight);
    }

    public static void DeformTerrainOptimized(Vector3 _v3Position, Terrain _terTerrain, TextureInfo _texDeformation)
    {
        _v3Position = MapPositionOnHeightMap(_v3Position, _terTerrain);

        // A 16-wide stamp at 256.5 truncates to 256 and starts at 248, centring it on the point;
        // heights come back indexed [row, column], matching Alpha.
        float[,] _fHeights = _terTerrain.terrainData.GetHeights((int)_v3Position.x - _texDeformation.Texture.width / 2, (int)_v3Position.z - _texDeformation.Texture.height / 2, _texDeformation.Texture.width, _texDeformation.Texture.height);

        for (int i = 0; i < _texDeformation.Texture.height; ++i)
            for (int j = 0; j < _texDeformation.Texture.width; ++j)
                _fHeights[i, j] -= _texDeformation.Alpha[i, j];

        _terTerrain.terrainData.SetHeights((int)_v3Position.x - _texDeformation.Texture.width / 2, (int)_v3Position.z - _texDeformation.Texture.height / 2, _fHeights);
    }
}
