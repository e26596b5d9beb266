// Stand-in for the outside script TextureScale (global namespace): bilinear resampling of a Texture2D to a new size.
using UnityEngine;

public class TextureScale
{
    public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
    {
        Color[] src = tex.GetPixels();
        int w = tex.width;
        int h = tex.height;
        Color[] dst = new Color[newWidth * newHeight];
        // Corner pixels map onto corner pixels.
        float sx = newWidth > 1 ? (w - 1f) / (newWidth - 1f) : 0f;
        float sy = newHeight > 1 ? (h - 1f) / (newHeight - 1f) : 0f;
        for (int y = 0; y < newHeight; y++)
        {
            float fy = y * sy;
            int y0 = (int)fy;
            int y1 = y0 + 1 < h ? y0 + 1 : y0;
            float ty = fy - y0;
            for (int x = 0; x < newWidth; x++)
            {
                float fx = x * sx;
                int x0 = (int)fx;
                int x1 = x0 + 1 < w ? x0 + 1 : x0;
                float tx = fx - x0;
                Color bottom = Mix(src[y0 * w + x0], src[y0 * w + x1], tx);
                Color top = Mix(src[y1 * w + x0], src[y1 * w + x1], tx);
                dst[y * newWidth + x] = Mix(bottom, top, ty);
            }
        }
        tex.Resize(newWidth, newHeight);
        tex.SetPixels(dst);
        tex.Apply();
    }

    private static Color Mix(Color a, Color b, float t)
    {
        return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    }
}
