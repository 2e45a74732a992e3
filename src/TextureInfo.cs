/*
 * Turns a texture's alpha channel into a grid of height offsets for Utills.DeformTerrainOptimized,
 * scaled either by a fixed 0.03 or by an intensity the caller gives.
 */
using UnityEngine;

public class TextureInfo
{
    private float[,] _Alpha;

    public TextureInfo(Texture2D _texTexture2D)
    {
        Texture = _texTexture2D;
        Color[] c = Texture.GetPixels();

        float[,] _fAlpha = new float[Texture.height, Texture.width];

        for (int iHeight = 0; iHeight < Texture.height; ++iHeight)
            for (int iWidth = 0; iWidth < Texture.width; ++iWidth)
                _fAlpha[iHeight, iWidth] = (c[iHeight * Texture.width + iWidth].a * 0.03f);

        _Alpha = _fAlpha;
    }

    public TextureInfo(Texture2D _texTexture2D, float _fAlphaIntensity)
    {
        Texture = _texTexture2D;
        Color[] c = Texture.GetPixels();

        float[,] _fAlpha = new float[Texture.height, Texture.width];

        for (int iHeight = 0; iHeight < Texture.height; ++iHeight)
            for (int iWidth = 0; iWidth < Texture.width; ++iWidth)
                _fAlpha[iHeight, iWidth] = (c[iHeight * Texture.width + iWidth].a) * _fAlphaIntensity;

        _Alpha = _fAlpha;
    }

    /// <summary>
    /// Replacing Texture later does not rebuild Alpha.
    /// </summary>
    public Texture2D Texture
    {
        get; set;
    }

    public float[,] Alpha
    {
        get { return _Alpha; }
    }

}
