// Stand-in for the phone's image files (no phone here): decodes with StbImageSharp, encodes PNG or JPEG with StbImageWriteSharp, under the data folder.
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;
using UnityEngine;

internal static class PhoneFiles
{
	static int s_Posts;

	internal static void Reset()
	{
		s_Posts = 0;
	}

	internal static string DataFolder(string sub)
	{
		string dir = string.IsNullOrEmpty(sub) ? Application.persistentDataPath : Path.Combine(Application.persistentDataPath, sub);
		Directory.CreateDirectory(dir);
		return dir;
	}

	internal static string WritePost(string service, byte[] bytes)
	{
		string dir = DataFolder("Posts");
		string ext = IsPng(bytes) ? ".png" : IsJpeg(bytes) ? ".jpg" : ".bin";
		string path;
		do
		{
			s_Posts++;
			path = Path.Combine(dir, service + "-" + s_Posts + ext);
		}
		while (File.Exists(path));
		File.WriteAllBytes(path, bytes);
		return path;
	}

	static bool IsPng(byte[] b)
	{
		return b != null && b.Length > 4 && b[0] == 0x89 && b[1] == (byte)'P' && b[2] == (byte)'N' && b[3] == (byte)'G';
	}

	static bool IsJpeg(byte[] b)
	{
		return b != null && b.Length > 2 && b[0] == 0xFF && b[1] == 0xD8;
	}

	// Top-down RGBA, or null when the file is missing or no image.
	internal static ImageResult Read(string path)
	{
		if (string.IsNullOrEmpty(path) || !File.Exists(path))
		{
			return null;
		}
		try
		{
			return ImageResult.FromMemory(File.ReadAllBytes(path), StbImageSharp.ColorComponents.RedGreenBlueAlpha);
		}
		catch (Exception)
		{
			return null;
		}
	}

	// Top-down RGBA; PNG unless the name ends in .jpg or .jpeg.
	internal static void Write(string path, byte[] rgba, int width, int height)
	{
		string ext = Path.GetExtension(path).ToLowerInvariant();
		using (FileStream stream = File.Create(path))
		{
			ImageWriter writer = new ImageWriter();
			if (ext == ".jpg" || ext == ".jpeg")
			{
				writer.WriteJpg(rgba, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream, 90);
			}
			else
			{
				writer.WritePng(rgba, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
			}
		}
	}

	internal static Texture2D ToTexture(ImageResult image)
	{
		int w = image.Width;
		int h = image.Height;
		Color[] pixels = new Color[w * h];
		for (int y = 0; y < h; y++)
		{
			int src = (h - 1 - y) * w * 4;
			for (int x = 0; x < w; x++, src += 4)
			{
				pixels[y * w + x] = new Color(image.Data[src] / 255f, image.Data[src + 1] / 255f, image.Data[src + 2] / 255f, image.Data[src + 3] / 255f);
			}
		}
		Texture2D tex = new Texture2D(w, h);
		tex.SetPixels(pixels);
		tex.Apply();
		return tex;
	}

	// The texture's pixels run bottom-up; images run top-down.
	internal static byte[] ToRgba(Texture2D tex)
	{
		int w = tex.width;
		int h = tex.height;
		Color[] pixels = tex.GetPixels();
		byte[] rgba = new byte[w * h * 4];
		for (int y = 0; y < h; y++)
		{
			int dst = (h - 1 - y) * w * 4;
			for (int x = 0; x < w; x++, dst += 4)
			{
				Color c = pixels[y * w + x];
				rgba[dst] = ToByte(c.r);
				rgba[dst + 1] = ToByte(c.g);
				rgba[dst + 2] = ToByte(c.b);
				rgba[dst + 3] = ToByte(c.a);
			}
		}
		return rgba;
	}

	internal static byte ToByte(float v)
	{
		return (byte)Math.Round(Math.Max(0f, Math.Min(1f, v)) * 255f);
	}

	internal static byte[] Resample(byte[] rgba, int w, int h, int nw, int nh)
	{
		byte[] dst = new byte[nw * nh * 4];
		for (int y = 0; y < nh; y++)
		{
			float sy = Math.Max(0f, Math.Min(h - 1, (y + 0.5f) * h / nh - 0.5f));
			int y0 = (int)sy;
			int y1 = Math.Min(h - 1, y0 + 1);
			float fy = sy - y0;
			for (int x = 0; x < nw; x++)
			{
				float sx = Math.Max(0f, Math.Min(w - 1, (x + 0.5f) * w / nw - 0.5f));
				int x0 = (int)sx;
				int x1 = Math.Min(w - 1, x0 + 1);
				float fx = sx - x0;
				for (int c = 0; c < 4; c++)
				{
					float top = rgba[(y0 * w + x0) * 4 + c] * (1 - fx) + rgba[(y0 * w + x1) * 4 + c] * fx;
					float bottom = rgba[(y1 * w + x0) * 4 + c] * (1 - fx) + rgba[(y1 * w + x1) * 4 + c] * fx;
					dst[(y * nw + x) * 4 + c] = (byte)Math.Round(top * (1 - fy) + bottom * fy);
				}
			}
		}
		return dst;
	}
}
