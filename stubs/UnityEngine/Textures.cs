// Stands in for the Unity engine: textures and sprites (Texture, Texture2D, RenderTexture, Sprite).
// Nothing is drawn; a Texture2D keeps its pixels in memory (bottom row first, as Unity does), and
// LoadImage/EncodeToPNG read and write real PNG data.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, R16 = 9, DXT1 = 10,
        DXT5 = 12, RGBA4444 = 13, BGRA32 = 14, ETC_RGB4 = 34, ETC2_RGBA8 = 47, ASTC_6x6 = 50
    }

    public enum SpriteMeshType { FullRect = 0, Tight = 1 }

    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;

        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
    }

    public sealed class Texture2D : Texture
    {
        private Color32[] m_Pixels;
        private readonly TextureFormat m_Format;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        /// <summary>
        /// mipChain is ignored, so only one level of pixels is ever kept; Unity allocates mipmap
        /// levels when it is true. The format is only remembered, and pixels stay full Color32
        /// whatever it is, so a format such as Alpha8 or RGB565 loses no colour data here, as it
        /// would in Unity.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_Width = width;
            m_Height = height;
            m_Format = textureFormat;
            // A new texture is filled with Unity's default grey-white (205, 205, 205, 205).
            m_Pixels = new Color32[Math.Max(0, width) * Math.Max(0, height)];
            for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = new Color32(205, 205, 205, 205);
        }

        public TextureFormat format { get { return m_Format; } }

        private bool Inside(int x, int y) { return x >= 0 && y >= 0 && x < m_Width && y < m_Height; }

        public Color GetPixel(int x, int y)
        {
            // Unity repeats coordinates outside the texture (its default wrap mode).
            if (m_Width == 0 || m_Height == 0) return Color.clear;
            x = ((x % m_Width) + m_Width) % m_Width; y = ((y % m_Height) + m_Height) % m_Height;
            return m_Pixels[y * m_Width + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (Inside(x, y)) m_Pixels[y * m_Width + x] = color;
        }

        // Uploads to the graphics card in Unity; here the pixels are already where they are read from.
        public void Apply() { }

        /// <summary>
        /// Reads a rectangle of the active render target. Nothing is ever drawn here, so the
        /// target holds its clear colour (black).
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            int w = (int)source.width, h = (int)source.height;
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    if (Inside(destX + x, destY + y)) m_Pixels[(destY + y) * m_Width + destX + x] = new Color32(0, 0, 0, 255);
        }

        /// <summary>Replaces the texture with the PNG image in data; false (texture unchanged) if the data is no PNG this can read.</summary>
        public bool LoadImage(byte[] data)
        {
            int w, h; Color32[] px;
            // Only PNG is read here, while Unity's LoadImage also reads JPG. On success Unity also
            // switches the texture's format, but here format keeps its value from the constructor,
            // and EncodeToPNG still uses that value to choose RGB or RGBA output.
            if (!Png.Decode(data, out w, out h, out px)) return false;
            m_Width = w; m_Height = h; m_Pixels = px;
            return true;
        }

        public byte[] EncodeToPNG()
        {
            bool alpha = m_Format != TextureFormat.RGB24 && m_Format != TextureFormat.RGB565 && m_Format != TextureFormat.DXT1 && m_Format != TextureFormat.ETC_RGB4;
            return Png.Encode(m_Width, m_Height, m_Pixels, alpha);
        }
    }

    public class RenderTexture : Texture
    {
        /// <summary>
        /// depth is ignored here, while in Unity it sets the bits of the depth buffer.
        /// </summary>
        public RenderTexture(int width, int height, int depth) { m_Width = width; m_Height = height; }
    }

    public sealed class Sprite : Object
    {
        internal Sprite() { }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>The pivot in pixels within the rect.</summary>
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        /// <summary>
        /// extrude and meshType are ignored and no sprite mesh is built, unlike Unity, which uses
        /// them to generate the sprite's geometry.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType)
        {
            if (texture == null) return null;
            // pivot is given relative to the rect (0..1), kept in pixels as Unity's Sprite.pivot.
            return new Sprite
            {
                texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
                pixelsPerUnit = pixelsPerUnit, name = texture.name
            };
        }
    }

    // PNG reading and writing for Texture2D (8-bit greyscale, grey+alpha, RGB, RGBA and palette images).
    internal static class Png
    {
        static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        static uint[] s_CrcTable;

        static uint Crc(byte[] type, byte[] data)
        {
            if (s_CrcTable == null)
            {
                var t = new uint[256];
                for (uint n = 0; n < 256; n++) { uint c = n; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1; t[n] = c; }
                s_CrcTable = t;
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in type) crc = s_CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            foreach (byte b in data) crc = s_CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }

        static void WriteBE(Stream s, uint v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }
        static uint ReadBE(byte[] b, int o) { return (uint)(b[o] << 24 | b[o + 1] << 16 | b[o + 2] << 8 | b[o + 3]); }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] t = System.Text.Encoding.ASCII.GetBytes(type);
            WriteBE(s, (uint)data.Length); s.Write(t, 0, 4); s.Write(data, 0, data.Length); WriteBE(s, Crc(t, data));
        }

        public static byte[] Encode(int width, int height, Color32[] pixels, bool alpha)
        {
            int bpp = alpha ? 4 : 3;
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                var line = new byte[1 + width * bpp];
                // PNG stores the top row first; Unity's pixel rows start at the bottom.
                for (int y = height - 1; y >= 0; y--)
                {
                    line[0] = 0;
                    for (int x = 0; x < width; x++)
                    {
                        Color32 c = pixels[y * width + x];
                        int o = 1 + x * bpp;
                        line[o] = c.r; line[o + 1] = c.g; line[o + 2] = c.b;
                        if (alpha) line[o + 3] = c.a;
                    }
                    z.Write(line, 0, line.Length);
                }
            }
            var ms = new MemoryStream();
            ms.Write(Signature, 0, 8);
            var ihdr = new MemoryStream();
            WriteBE(ihdr, (uint)width); WriteBE(ihdr, (uint)height);
            ihdr.WriteByte(8); ihdr.WriteByte((byte)(alpha ? 6 : 2)); ihdr.WriteByte(0); ihdr.WriteByte(0); ihdr.WriteByte(0);
            Chunk(ms, "IHDR", ihdr.ToArray());
            Chunk(ms, "IDAT", raw.ToArray());
            Chunk(ms, "IEND", new byte[0]);
            return ms.ToArray();
        }

        public static bool Decode(byte[] data, out int width, out int height, out Color32[] pixels)
        {
            width = height = 0; pixels = null;
            if (data == null || data.Length < 8) return false;
            for (int i = 0; i < 8; i++) if (data[i] != Signature[i]) return false;
            int bitDepth = 0, colorType = 0, interlace = 0;
            byte[] palette = null, trns = null;
            var idat = new MemoryStream();
            int p = 8;
            while (p + 8 <= data.Length)
            {
                int len = (int)ReadBE(data, p);
                string type = System.Text.Encoding.ASCII.GetString(data, p + 4, 4);
                int d = p + 8;
                if (len < 0 || d + len > data.Length) return false;
                if (type == "IHDR")
                {
                    width = (int)ReadBE(data, d); height = (int)ReadBE(data, d + 4);
                    bitDepth = data[d + 8]; colorType = data[d + 9]; interlace = data[d + 12];
                }
                else if (type == "PLTE") { palette = new byte[len]; Array.Copy(data, d, palette, 0, len); }
                else if (type == "tRNS") { trns = new byte[len]; Array.Copy(data, d, trns, 0, len); }
                else if (type == "IDAT") idat.Write(data, d, len);
                else if (type == "IEND") break;
                p = d + len + 4;
            }
            if (width <= 0 || height <= 0 || bitDepth != 8 || interlace != 0) return false;
            int channels;
            switch (colorType) { case 0: channels = 1; break; case 2: channels = 3; break; case 3: channels = 1; break; case 4: channels = 2; break; case 6: channels = 4; break; default: return false; }
            if (colorType == 3 && palette == null) return false;
            int stride = width * channels;
            var raw = new byte[(stride + 1) * height];
            try
            {
                idat.Position = 0;
                using (var z = new ZLibStream(idat, CompressionMode.Decompress))
                {
                    int read = 0, n;
                    while (read < raw.Length && (n = z.Read(raw, read, raw.Length - read)) > 0) read += n;
                    if (read < raw.Length) return false;
                }
            }
            catch (InvalidDataException) { return false; }

            var prev = new byte[stride];
            var cur = new byte[stride];
            var px = new Color32[width * height];
            for (int row = 0; row < height; row++)
            {
                int filter = raw[row * (stride + 1)];
                Array.Copy(raw, row * (stride + 1) + 1, cur, 0, stride);
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= channels ? cur[i - channels] : 0, b = prev[i], c = i >= channels ? prev[i - channels] : 0;
                    int v = cur[i];
                    switch (filter)
                    {
                        case 1: v += a; break;
                        case 2: v += b; break;
                        case 3: v += (a + b) / 2; break;
                        case 4:
                            int pp = a + b - c, pa = Math.Abs(pp - a), pb = Math.Abs(pp - b), pc = Math.Abs(pp - c);
                            v += (pa <= pb && pa <= pc) ? a : (pb <= pc ? b : c); break;
                    }
                    cur[i] = (byte)v;
                }
                int y = height - 1 - row;
                for (int x = 0; x < width; x++)
                {
                    int o = x * channels;
                    Color32 col;
                    switch (colorType)
                    {
                        case 0: col = new Color32(cur[o], cur[o], cur[o], (byte)(trns != null && trns.Length >= 2 && trns[1] == cur[o] ? 0 : 255)); break;
                        case 2: col = new Color32(cur[o], cur[o + 1], cur[o + 2], 255); break;
                        case 3:
                            int idx = cur[o];
                            col = new Color32(palette[idx * 3], palette[idx * 3 + 1], palette[idx * 3 + 2], (byte)(trns != null && idx < trns.Length ? trns[idx] : 255)); break;
                        case 4: col = new Color32(cur[o], cur[o], cur[o], cur[o + 1]); break;
                        default: col = new Color32(cur[o], cur[o + 1], cur[o + 2], cur[o + 3]); break;
                    }
                    px[y * width + x] = col;
                }
                var t = prev; prev = cur; cur = t;
            }
            pixels = px;
            return true;
        }
    }
}
