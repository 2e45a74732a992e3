// Stand-in for the Unity engine: terrain heightmaps, textures and renderers, kept as plain data.
using System;

namespace UnityEngine
{
    public class Terrain : Component
    {
        public TerrainData terrainData;
    }

    /// <summary>A square heightmap of 0..1 samples, indexed [y, x], spread over size.</summary>
    public class TerrainData
    {
        float[,] heights = new float[33, 33];
        public Vector3 size = new Vector3(1, 1, 1);

        public int heightmapResolution
        {
            get => heights.GetLength(0);
            // The value is used as given, while Unity rounds it to a power of two plus one within
            // 33..4097; the old samples are dropped here.
            set => heights = new float[value, value];
        }
        public int heightmapWidth => heightmapResolution;
        public int heightmapHeight => heightmapResolution;
        internal float maxHeight
        {
            get
            {
                float max = 0;
                foreach (float h in heights) max = Math.Max(max, h);
                return max;
            }
        }

        void Check(int xBase, int yBase, int width, int height)
        {
            if (xBase < 0 || yBase < 0 || width < 0 || height < 0 || xBase + width > heightmapResolution || yBase + height > heightmapResolution)
                throw new ArgumentException("Trying to access out-of-bounds terrain height information.");
        }

        public float[,] GetHeights(int xBase, int yBase, int width, int height)
        {
            Check(xBase, yBase, width, height);
            var result = new float[height, width];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    result[y, x] = heights[yBase + y, xBase + x];
            return result;
        }

        /// <summary>Writes the samples, each clamped to 0..1.</summary>
        public void SetHeights(int xBase, int yBase, float[,] values)
        {
            Check(xBase, yBase, values.GetLength(1), values.GetLength(0));
            for (int y = 0; y < values.GetLength(0); y++)
                for (int x = 0; x < values.GetLength(1); x++)
                    heights[yBase + y, xBase + x] = Mathf.Clamp(values[y, x], 0, 1);
        }

        /// <summary>
        /// Writes at once like SetHeights, where Unity defers the LOD update until the heightmap is
        /// synced.
        /// </summary>
        public void SetHeightsDelayLOD(int xBase, int yBase, float[,] values) => SetHeights(xBase, yBase, values);
    }

    /// <summary>Pixels row by row from the bottom: pixel (x, y) is at y * width + x.</summary>
    public class Texture2D : Object
    {
        Color[] pixels;
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { }
}
