// Stand-in for the Unity engine (UnityEngine): Texture2D (pixels kept in memory, PNG encoding).
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }

	public class Texture2D : Texture
	{
		int mWidth;
		int mHeight;
		TextureFormat mFormat;
		Color[] mPixels;	// 左下から行ごと

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			mFormat = format;
			Resize(width, height);
		}

		public override int width { get { return mWidth; } set { } }
		public override int height { get { return mHeight; } set { } }
		public TextureFormat format { get { return mFormat; } }

		public bool Resize(int width, int height)
		{
			mWidth = width;
			mHeight = height;
			mPixels = new Color[width * height];
			return true;
		}

		//==================== ピクセル
		public Color GetPixel(int x, int y)
		{
			x = Mathf.Clamp(x, 0, mWidth - 1);
			y = Mathf.Clamp(y, 0, mHeight - 1);
			return mPixels[y * mWidth + x];
		}

		public void SetPixel(int x, int y, Color c)
		{
			if (x >= 0 && y >= 0 && x < mWidth && y < mHeight) mPixels[y * mWidth + x] = c;
		}

		public Color[] GetPixels() { return (Color[])mPixels.Clone(); }
		public void SetPixels(Color[] colors) { Array.Copy(colors, mPixels, Math.Min(colors.Length, mPixels.Length)); }
		public Color32[] GetPixels32()
		{
			Color32[] r = new Color32[mPixels.Length];
			for (int i = 0; i < r.Length; i++) r[i] = mPixels[i];
			return r;
		}
		public void SetPixels32(Color32[] colors)
		{
			for (int i = 0; i < colors.Length && i < mPixels.Length; i++) mPixels[i] = colors[i];
		}

		// 画面から読む：何も描かれていないので、メインカメラの背景色で塗られた画面
		public void ReadPixels(Rect source, int destX, int destY)
		{
			Camera cam = Camera.main;
			Color c = cam != null ? cam.backgroundColor : Color.black;
			c.a = 1f;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					SetPixel(destX + x, destY + y, c);
		}

		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { ReadPixels(source, destX, destY); }

		public void Apply() { }
		public void Apply(bool updateMipmaps) { }

		//==================== PNG
		public byte[] EncodeToPNG()
		{
			// 各行: フィルタ 0 + RGBA（PNG は上の行から）
			byte[] raw = new byte[(mWidth * 4 + 1) * mHeight];
			int k = 0;
			for (int y = mHeight - 1; y >= 0; y--)
			{
				raw[k++] = 0;
				for (int x = 0; x < mWidth; x++)
				{
					Color32 c = mPixels[y * mWidth + x];
					raw[k++] = c.r; raw[k++] = c.g; raw[k++] = c.b; raw[k++] = c.a;
				}
			}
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

		// PNG を読む（8ビットの RGB / RGBA、インターレースなし）。読めなければ false
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 8 || data[0] != 137 || data[1] != 80) return false;
			int w = 0, h = 0, bpp = 0;
			MemoryStream z = new MemoryStream();
			for (int at = 8; at + 8 <= data.Length;)
			{
				int len = GetInt(data, at);
				string type = System.Text.Encoding.ASCII.GetString(data, at + 4, 4);
				if (type == "IHDR")
				{
					w = GetInt(data, at + 8);
					h = GetInt(data, at + 12);
					if (data[at + 16] != 8 || data[at + 20] != 0) return false;
					bpp = data[at + 17] == 6 ? 4 : data[at + 17] == 2 ? 3 : 0;
					if (bpp == 0) return false;
				}
				else if (type == "IDAT") z.Write(data, at + 8, len);
				at += 12 + len;
			}
			if (bpp == 0) return false;
			z.Position = 0;
			MemoryStream rawStream = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionMode.Decompress)) zs.CopyTo(rawStream);
			byte[] raw = rawStream.ToArray();
			int stride = w * bpp;
			if (raw.Length < (stride + 1) * h) return false;
			byte[] prev = new byte[stride], cur = new byte[stride];
			Resize(w, h);
			for (int row = 0; row < h; row++)
			{
				int f = raw[row * (stride + 1)];
				for (int i = 0; i < stride; i++)
				{
					int x = raw[row * (stride + 1) + 1 + i];
					int a = i >= bpp ? cur[i - bpp] : 0, b = prev[i], c = i >= bpp ? prev[i - bpp] : 0;
					switch (f)
					{
						case 1: x += a; break;
						case 2: x += b; break;
						case 3: x += (a + b) / 2; break;
						case 4:
							int pa = Math.Abs(b - c), pb = Math.Abs(a - c), pc = Math.Abs(a + b - 2 * c);
							x += (pa <= pb && pa <= pc) ? a : pb <= pc ? b : c;
							break;
					}
					cur[i] = (byte)x;
				}
				for (int px = 0; px < w; px++)
				{
					int k = px * bpp;
					mPixels[(h - 1 - row) * w + px] = new Color32(cur[k], cur[k + 1], cur[k + 2], bpp == 4 ? cur[k + 3] : (byte)255);
				}
				byte[] t = prev; prev = cur; cur = t;
			}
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
