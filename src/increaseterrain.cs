using UnityEngine;

/// <summary>
/// Stamps a flat patch of height desireHeight under the object each time it moves over the terrain.
/// </summary>
public class increaseterrain : MonoBehaviour
{

	public Terrain myterrain;
	// height map size to work with
	private int HMwidth;
	private int HMheight;

	//terrain position and size for local to terrain space coordinates
	private int posXInTerrain; // this will be position in terrain space
	private int posYInTerrain; // this will be position in terrain space

	/// <summary>
	/// With size 1 the stamp is a single sample and c_size is 0.
	/// </summary>
	private int size = 1;
	private float desireHeight;

	private Vector3 previousCoordinates;

	//array of heights to edit the terrain
	private float[,] heights;
	private float[,] OriginalHeight;

	// Use this for initialization
	void Start()
	{
		//get the height map width and height
		HMwidth = myterrain.terrainData.heightmapWidth;
		HMheight = myterrain.terrainData.heightmapHeight;

		// the height sample square size
		heights = new float[size, size];

		//fixed stamp of a flat terrain
		for (int i = 0; i < size; i++)
		{
			for (int j = 0; j < size; j++)
			{
				// desireHeight is never assigned, so the stamp holds the default 0.
				heights[i, j] = desireHeight;
			}
		}
	}

	// Update is called once per frame
	void Update()
	{
		// Only the terrain's position is removed; any rotation or scale of the terrain is not
		// taken into account.
		Vector3 coord = transform.position - myterrain.gameObject.transform.position; // subtract the terrain space position to local
		//check if the player moved to another position from previuos frame
		if(coord.Equals(previousCoordinates))
		{
			// Skips work when the object has not moved since the last edit.
			return;
		}
		//check if we are inside the terrain tile    
		if (coord.x > myterrain.terrainData.size.x || coord.y > myterrain.terrainData.size.y || coord.z > myterrain.terrainData.size.z)
		{
			return;
		}
		// check if we are not negative in the terrain
		if (coord.x < 0 || coord.y < 0 || coord.z < 0)
		{
			return;
		}
		// store the last position
		previousCoordinates = coord;
		// normalize our position in the terrain
		Vector3 terrainLocalPosition;
		// Normalising to 0..1 before scaling by the heightmap resolution keeps the mapping
		// independent of the terrain's world size.
		terrainLocalPosition.x = coord.x / myterrain.terrainData.size.x;
		terrainLocalPosition.y = coord.y / myterrain.terrainData.size.y;
		terrainLocalPosition.z = coord.z / myterrain.terrainData.size.z;
		// transform the normalized position in heightmap space
		posXInTerrain = (int)(terrainLocalPosition.x * HMwidth);
		posYInTerrain = (int)(terrainLocalPosition.z * HMheight);
		int c_size = size / 2;


		// outside the terrain
		if (posXInTerrain + c_size >= HMwidth || posYInTerrain + c_size >= HMheight)
		{
			return;
		}

		// outside the terrain
		if (posXInTerrain - c_size < 0 || posYInTerrain - c_size < 0)
		{
			return;
		}
		//set the terrain height at our feet
		myterrain.terrainData.SetHeightsDelayLOD(posXInTerrain - c_size, posYInTerrain - c_size, heights);
	}
}
