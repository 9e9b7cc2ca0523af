// Stand-in for the Unity engine (UnityEngine.dll): Texture2D. No pixels are decoded here: the texture keeps the
// encoded image it was given and takes its size from the image's header (PNG or JPEG).
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public sealed class Texture2D : Texture
	{
		byte[] m_Encoded;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>Takes a PNG or JPEG image; the texture gets its size. False, and the texture unchanged, for other data.</summary>
		public bool LoadImage(byte[] data)
		{
			int w, h;
			if (data == null || !(PngSize(data, out w, out h) || JpegSize(data, out w, out h)))
				return false;
			width = w;
			height = h;
			m_Encoded = data;
			return true;
		}

		/// <summary>The texture as PNG: the image it was loaded from when that was a PNG, else a blank image of its size.</summary>
		public byte[] EncodeToPNG()
		{
			int w, h;
			if (m_Encoded != null && PngSize(m_Encoded, out w, out h))
				return (byte[])m_Encoded.Clone();
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			byte[] ihdr = new byte[13];
			BigEndian(ihdr, 0, width);
			BigEndian(ihdr, 4, height);
			ihdr[8] = 8; // 8 bits per channel
			ihdr[9] = 6; // RGBA
			WriteChunk(png, "IHDR", ihdr);
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Fastest, true))
			{
				byte[] row = new byte[1 + width * 4]; // filter byte 0, then transparent black pixels
				for (int y = 0; y < height; y++) zs.Write(row, 0, row.Length);
			}
			WriteChunk(png, "IDAT", z.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static bool PngSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d.Length < 24 || d[0] != 0x89 || d[1] != 0x50 || d[2] != 0x4E || d[3] != 0x47 || d[12] != 'I' || d[13] != 'H' || d[14] != 'D' || d[15] != 'R')
				return false;
			w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
			h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
			return w > 0 && h > 0;
		}

		// walks the JPEG segments to the start-of-frame marker, which holds the size
		static bool JpegSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8)
				return false;
			int i = 2;
			while (i + 9 < d.Length)
			{
				if (d[i] != 0xFF) return false;
				byte marker = d[i + 1];
				if (marker == 0xFF) { i++; continue; }
				int len = (d[i + 2] << 8) | d[i + 3];
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					h = (d[i + 5] << 8) | d[i + 6];
					w = (d[i + 7] << 8) | d[i + 8];
					return w > 0 && h > 0;
				}
				i += 2 + len;
			}
			return false;
		}

		static void BigEndian(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			BigEndian(head, 0, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			byte[] tail = new byte[4];
			BigEndian(tail, 0, (int)crc);
			s.Write(tail, 0, 4);
		}
	}
}
