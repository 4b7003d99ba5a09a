// Stand-in for the Unity engine (UnityEngine): Texture2D (pixels kept in memory, PNG encoding).
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat { ARGB32 }

	public class Texture2D : Texture
	{
		int mWidth;
		int mHeight;
		byte[] mPixels;	// RGBA、左下から行ごと

		public Texture2D(int width, int height) { Resize(width, height); }
		/// <summary>
		/// Format and mipmap are ignored, so pixels are always four bytes of RGBA and no mipmaps
		/// exist. Unity honours both arguments.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { Resize(width, height); }

		public override int width { get { return mWidth; } }
		public override int height { get { return mHeight; } }

		void Resize(int width, int height)
		{
			mWidth = width;
			mHeight = height;
			mPixels = new byte[width * height * 4];
		}

		// 画面から読む：何も描かれていないので、読むものは無い
		public void ReadPixels(Rect source, int destX, int destY) { }

		/// <summary>
		/// Empty here, whereas in Unity Apply uploads the changed pixels to the graphics card.
		/// </summary>
		public void Apply() { }

		//==================== PNG
		public byte[] EncodeToPNG()
		{
			// 各行: フィルタ 0 + RGBA（PNG は上の行から）
			int stride = mWidth * 4;
			byte[] raw = new byte[(stride + 1) * mHeight];
			for (int row = 0; row < mHeight; row++) Array.Copy(mPixels, (mHeight - 1 - row) * stride, raw, row * (stride + 1) + 1, stride);
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw, 0, raw.Length);

			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			PutInt(ihdr, 0, mWidth);
			PutInt(ihdr, 4, mHeight);
			ihdr[8] = 8;	// ビット深度
			ihdr[9] = 6;	// RGBA
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		// PNG を読む（EncodeToPNG が書いた形: 8ビットの RGBA、どの行もフィルタ 0）。読めなければ false
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 8 || data[0] != 137 || data[1] != 80) return false;
			int w = 0, h = 0;
			MemoryStream z = new MemoryStream();
			for (int at = 8; at + 8 <= data.Length;)
			{
				int len = GetInt(data, at);
				string type = System.Text.Encoding.ASCII.GetString(data, at + 4, 4);
				if (type == "IHDR")
				{
					w = GetInt(data, at + 8);
					h = GetInt(data, at + 12);
				}
				else if (type == "IDAT") z.Write(data, at + 8, len);
				at += 12 + len;
			}
			z.Position = 0;
			MemoryStream rawStream = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionMode.Decompress)) zs.CopyTo(rawStream);
			byte[] raw = rawStream.ToArray();
			int stride = w * 4;
			if (raw.Length < (stride + 1) * h) return false;
			Resize(w, h);
			for (int row = 0; row < h; row++) Array.Copy(raw, row * (stride + 1) + 1, mPixels, (h - 1 - row) * stride, stride);
			return true;
		}

		static int GetInt(byte[] b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }

		static void PutInt(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			PutInt(head, 0, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = Crc(0xFFFFFFFFu, head, 4, 4);
			crc = Crc(crc, data, 0, data.Length) ^ 0xFFFFFFFFu;
			byte[] tail = new byte[4];
			PutInt(tail, 0, (int)crc);
			s.Write(tail, 0, 4);
		}

		static uint Crc(uint crc, byte[] b, int at, int len)
		{
			for (int i = at; i < at + len; i++)
			{
				crc ^= b[i];
				for (int j = 0; j < 8; j++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
			}
			return crc;
		}
	}
}
