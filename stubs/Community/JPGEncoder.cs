// Stand-in for the community JPGEncoder script: encodes a texture's pixels as JPEG with StbImageWriteSharp.
using System;
using System.IO;
using StbImageWriteSharp;
using UnityEngine;

public class JPGEncoder
{
	readonly Texture2D m_Texture;
	readonly float m_Quality;
	byte[] m_Bytes;

	public JPGEncoder(Texture2D texture, float quality)
	{
		m_Texture = texture;
		m_Quality = quality;
	}

	public void doEncoding()
	{
		int w = m_Texture.width;
		int h = m_Texture.height;
		Color[] pixels = m_Texture.GetPixels();
		byte[] rgb = new byte[w * h * 3];
		for (int y = 0; y < h; y++)
		{
			int dst = (h - 1 - y) * w * 3;
			for (int x = 0; x < w; x++, dst += 3)
			{
				Color c = pixels[y * w + x];
				rgb[dst] = ToByte(c.r);
				rgb[dst + 1] = ToByte(c.g);
				rgb[dst + 2] = ToByte(c.b);
			}
		}
		using (MemoryStream stream = new MemoryStream())
		{
			int quality = (int)Math.Max(1f, Math.Min(100f, m_Quality));
			new ImageWriter().WriteJpg(rgb, w, h, ColorComponents.RedGreenBlue, stream, quality);
			m_Bytes = stream.ToArray();
		}
	}

	public byte[] GetBytes()
	{
		return m_Bytes;
	}

	static byte ToByte(float v)
	{
		return (byte)Math.Round(Math.Max(0f, Math.Min(1f, v)) * 255f);
	}
}
