// Stand-in for Unity's UnityEngine.Texture2D: RGBA pixels in memory, PNG/JPEG decoding with StbImageSharp.
using System;
using StbImageSharp;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        private int w;
        private int h;
        private Color[] pixels;

        public Texture2D(int width, int height)
        {
            w = width;
            h = height;
            pixels = new Color[width * height];
        }

        public int width { get { return w; } }

        public int height { get { return h; } }

        // Replaces size and pixels with the decoded image; false on bad data.
        public bool LoadImage(byte[] data)
        {
            ImageResult image;
            try
            {
                image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            if (image == null || image.Data == null) return false;
            w = image.Width;
            h = image.Height;
            pixels = new Color[w * h];
            // Stb gives the top row first; Unity keeps the bottom row first.
            for (int y = 0; y < h; y++)
            {
                int src = (h - 1 - y) * w * 4;
                for (int x = 0; x < w; x++)
                {
                    int i = src + x * 4;
                    pixels[y * w + x] = new Color(image.Data[i] / 255f, image.Data[i + 1] / 255f, image.Data[i + 2] / 255f, image.Data[i + 3] / 255f);
                }
            }
            return true;
        }

        public Color[] GetPixels()
        {
            return (Color[])pixels.Clone();
        }

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != pixels.Length) throw new ArgumentException("SetPixels: the array has " + colors.Length + " colors, the texture " + pixels.Length + " pixels.");
            Array.Copy(colors, pixels, colors.Length);
        }

        // Unity's old Texture2D.Resize: new size, pixels undefined.
        public bool Resize(int width, int height)
        {
            w = width;
            h = height;
            pixels = new Color[width * height];
            return true;
        }

        public void Apply()
        {
        }
    }
}
