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
		byte[] rgba = PhoneFiles.ToRgba(m_Texture);
		using (MemoryStream stream = new MemoryStream())
		{
			int quality = (int)Math.Max(1f, Math.Min(100f, m_Quality));
			new ImageWriter().WriteJpg(rgba, m_Texture.width, m_Texture.height, ColorComponents.RedGreenBlueAlpha, stream, quality);
			m_Bytes = stream.ToArray();
		}
	}

	public byte[] GetBytes()
	{
		return m_Bytes;
	}
}
