// Part of the headless stand-in of the engine: textures; a Texture2D holds a real pixel array.
using System;

namespace UnityEngine
{
	public class Texture : Object
	{
		internal int w, h;
		public int width { get { return w; } }
		public int height { get { return h; } }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height) { w = width; h = height; pixels = new Color[width * height]; }

		void Check(int x, int y, int bw, int bh, int count)
		{
			if (x < 0 || y < 0 || bw < 0 || bh < 0 || x + bw > w || y + bh > h) throw new ArgumentException("block " + x + "," + y + " " + bw + "x" + bh + " lies outside the " + w + "x" + h + " texture");
			if (count < bw * bh) throw new ArgumentException("too few colors for the block");
		}

		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = color; }
		public Color GetPixelBilinear(float u, float v)
		{
			float fx = u * w - 0.5f, fy = v * h - 0.5f;
			int x0 = Mathf.FloorToInt(fx), y0 = Mathf.FloorToInt(fy);
			float tx = fx - x0, ty = fy - y0;
			Color Px(int x, int y) { return pixels[((y % h + h) % h) * w + (x % w + w) % w]; }
			return Color.Lerp(Color.Lerp(Px(x0, y0), Px(x0 + 1, y0), tx), Color.Lerp(Px(x0, y0 + 1), Px(x0 + 1, y0 + 1), tx), ty);
		}

		/// <summary>Pixels row by row from the bottom-left corner.</summary>
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		/// <summary>
		/// miplevel is ignored here and in both SetPixels overloads, since the texture holds one
		/// level only.
		/// </summary>
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight, int miplevel = 0)
		{
			Check(x, y, blockWidth, blockHeight, blockWidth * blockHeight);
			var block = new Color[blockWidth * blockHeight];
			for (int row = 0; row < blockHeight; row++) Array.Copy(pixels, (y + row) * w + x, block, row * blockWidth, blockWidth);
			return block;
		}
		public void SetPixels(Color[] colors, int miplevel = 0) { SetPixels(0, 0, w, h, colors, miplevel); }
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors, int miplevel = 0)
		{
			Check(x, y, blockWidth, blockHeight, colors.Length);
			for (int row = 0; row < blockHeight; row++) Array.Copy(colors, row * blockWidth, pixels, (y + row) * w + x, blockWidth);
		}
		/// <summary>
		/// Does nothing in this stub, where the pixel array is read directly; in Unity it uploads
		/// pixel changes for rendering.
		/// </summary>
		public void Apply() { }
	}
}
