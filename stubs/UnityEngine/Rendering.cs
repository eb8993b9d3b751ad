// Stand-in for Unity's rendering types (Camera, Canvas, renderers, meshes, materials, textures, text metrics, RectTransform): plain data, a camera that projects and clears.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Buffers.Binary;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (c.enabled && c.tag == "MainCamera")
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public float fieldOfView { get; set; } = 60f;
        public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 0f);
        public RenderTexture targetTexture { get; set; }
        /// <summary>
        /// Without a target texture the size is fixed at 1024 by 768 here, while Unity uses the
        /// current screen's size.
        /// </summary>
        public int pixelWidth => targetTexture != null ? targetTexture.width : 1024;
        public int pixelHeight => targetTexture != null ? targetTexture.height : 768;
        private float Tan => Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
        private float Aspect => (float)pixelWidth / pixelHeight;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformPoint(position);
            return new Vector3((p.x / (p.z * Tan * Aspect) + 1) * pixelWidth / 2, (p.y / (p.z * Tan) + 1) * pixelHeight / 2, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float z = position.z;
            return transform.TransformPoint(new Vector3((position.x * 2 / pixelWidth - 1) * z * Tan * Aspect, (position.y * 2 / pixelHeight - 1) * z * Tan, z));
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 o = transform.position;
            return new Ray(o, (ScreenToWorldPoint(new Vector3(pos.x, pos.y, 1)) - o).normalized);
        }

        /// <summary>
        /// This only clears the target texture to backgroundColor, and does nothing without one,
        /// while Unity's Render draws the camera's view of the scene, onto the screen when there is
        /// no target.
        /// </summary>
        public void Render()
        {
            if (targetTexture != null)
            {
                Array.Fill(targetTexture.pixels, backgroundColor);
            }
        }
    }

    public sealed class Canvas : Behaviour
    {
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }

    public class Renderer : Component
    {
        private Material[] mats = new Material[0];

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get => mats.Length > 0 ? mats[0] : null;
            set
            {
                Material[] m = mats.Length > 0 ? (Material[])mats.Clone() : new Material[1];
                m[0] = value;
                mats = m;
            }
        }

        public Material material
        {
            get => mats.Length > 0 ? Own(0) : null;
            set => sharedMaterial = value;
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < mats.Length; i++)
                {
                    Own(i);
                }
                return (Material[])mats.Clone();
            }
            set => mats = (Material[])value.Clone();
        }

        // Like Unity, the first use of material(s) swaps a shared material for this renderer's own copy.
        private Material Own(int i)
        {
            Material m = mats[i];
            if (m == null || m.owner == this)
            {
                return m;
            }
            mats = (Material[])mats.Clone();
            mats[i] = new Material(m) { owner = this, name = m.name + " (Instance)" };
            return mats[i];
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        // Like Unity, the first use of mesh swaps the shared mesh for this filter's own copy.
        public Mesh mesh
        {
            get
            {
                if (sharedMesh != null && sharedMesh.owner != this)
                {
                    sharedMesh = new Mesh { owner = this, vertices = (Vector3[])sharedMesh.vertices.Clone(), triangles = sharedMesh.triangles };
                }
                return sharedMesh;
            }
        }
    }

    public sealed class Mesh : Object
    {
        internal MeshFilter owner;
        /// <summary>
        /// These getters hand back the stored arrays themselves, so writing into one changes the
        /// mesh, while Unity's vertices and triangles getters return a fresh copy on each call.
        /// </summary>
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Bounds bounds => Enclose(vertices);

        internal static Bounds Enclose(IEnumerable<Vector3> points)
        {
            Bounds? b = null;
            foreach (Vector3 p in points)
            {
                Bounds e = b ?? new Bounds(p, Vector3.zero);
                e.Encapsulate(p);
                b = e;
            }
            return b ?? new Bounds(Vector3.zero, Vector3.zero);
        }
    }

    public sealed class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, while Unity's Find gives null when no shader by that
        /// name is found.
        /// </summary>
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        private Dictionary<string, object> props = new Dictionary<string, object>();
        internal Renderer owner;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            props = new Dictionary<string, object>(source.props);
        }

        public Shader shader { get; set; }

        public Color color
        {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        public Texture mainTexture
        {
            get => props.TryGetValue("_MainTex", out object t) ? (Texture)t : null;
            set => props["_MainTex"] = value;
        }

        public void SetColor(string name, Color value) => props[name] = value;
        public Color GetColor(string name) => props.TryGetValue(name, out object c) ? (Color)c : default;
        public void SetFloat(string name, float value) => props[name] = value;
        public float GetFloat(string name) => props.TryGetValue(name, out object f) ? (float)f : 0f;

        internal override void OnCloned()
        {
            props = new Dictionary<string, object>(props);
            owner = null;
        }
    }

    public class Texture : Object
    {
        internal Color[] pixels;

        protected Texture(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public int width { get; private set; }
        public int height { get; private set; }

        internal void Resize(int w, int h)
        {
            width = w;
            height = h;
            pixels = new Color[w * h];
        }

        internal override void OnCloned() => pixels = (Color[])pixels.Clone();
    }

    public class RenderTexture : Texture
    {
        /// <summary>
        /// The depth argument is ignored here, while Unity's RenderTexture uses it as the bit depth
        /// of its depth buffer.
        /// </summary>
        public RenderTexture(int width, int height, int depth) : base(width, height)
        {
        }

        public static RenderTexture active { get; set; }
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }

    public sealed class Texture2D : Texture
    {
        /// <summary>
        /// The format and mip-chain flag are ignored here and every pixel is held as a Color, while
        /// Unity stores the texture in the given format and builds mipmaps when mipChain is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : base(width, height)
        {
        }

        public Color GetPixel(int x, int y)
        {
            return pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];
        }

        // Copies the source rectangle of RenderTexture.active (bottom-left origin) to (destX, destY).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            // With no active render texture nothing is copied here, while Unity reads from the
            // current render target, such as the screen.
            RenderTexture src = RenderTexture.active;
            for (int y = 0; src != null && y < (int)source.height; y++)
            {
                for (int x = 0; x < (int)source.width; x++)
                {
                    int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
                    if (sx >= 0 && sy >= 0 && sx < src.width && sy < src.height && dx >= 0 && dy >= 0 && dx < width && dy < height)
                    {
                        pixels[dy * width + dx] = src.pixels[sy * src.width + sx];
                    }
                }
            }
        }
    }

    public static class ImageConversion
    {
        // An 8-bit RGB PNG, rows top first.
        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            var data = new MemoryStream();
            using (var z = new ZLibStream(data, CompressionLevel.Optimal, true))
            {
                var row = new byte[1 + tex.width * 3];
                for (int y = tex.height - 1; y >= 0; y--)
                {
                    for (int x = 0; x < tex.width; x++)
                    {
                        Color c = tex.GetPixel(x, y);
                        row[1 + x * 3] = Byte(c.r);
                        row[2 + x * 3] = Byte(c.g);
                        row[3 + x * 3] = Byte(c.b);
                    }
                    z.Write(row);
                }
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, tex.width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), tex.height);
            header[8] = 8;
            header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", data.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        // Decoding is the renderer's job: only the PNG header's size is read.
        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            // JPG data gives false here, as does anything whose second byte is not 'P', while
            // Unity's LoadImage decodes JPG as well as PNG.
            if (data.Length < 24 || data[1] != 'P')
            {
                return false;
            }
            tex.Resize(BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20)));
            return true;
        }

        private static byte Byte(float v) => (byte)MathF.Round(Mathf.Clamp01(v) * 255f);

        private static void Chunk(Stream s, string type, byte[] data)
        {
            var b = new byte[data.Length + 12];
            BinaryPrimitives.WriteInt32BigEndian(b, data.Length);
            System.Text.Encoding.ASCII.GetBytes(type, 0, 4, b, 4);
            data.CopyTo(b, 8);
            uint crc = ~0u;
            for (int i = 4; i < b.Length - 4; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc >> 1) ^ (0xEDB88320u & (0u - (crc & 1)));
                }
            }
            BinaryPrimitives.WriteUInt32BigEndian(b.AsSpan(b.Length - 4), ~crc);
            s.Write(b);
        }
    }

    public sealed class Sprite : Object
    {
    }

    public struct TextGenerationSettings
    {
        public int fontSize;
        public Vector2 generationExtents;
    }

    // Plain metrics: each character is half the font size wide, each line one font size high.
    public sealed class TextGenerator
    {
        public float GetPreferredWidth(string str, TextGenerationSettings settings)
        {
            int longest = 0;
            foreach (string line in str.Split('\n'))
            {
                longest = Math.Max(longest, line.Length);
            }
            return longest * settings.fontSize * 0.5f;
        }

        // Lines wrap at the width of generationExtents (none when it is 0).
        public float GetPreferredHeight(string str, TextGenerationSettings settings)
        {
            float cw = settings.fontSize * 0.5f, w = settings.generationExtents.x;
            double perLine = cw > 0 && w > 0 ? Math.Max(1, Math.Floor(w / cw)) : double.PositiveInfinity;
            int lines = 0;
            foreach (string line in str.Split('\n'))
            {
                lines += Math.Max(1, (int)Math.Ceiling(line.Length / perLine));
            }
            return lines * settings.fontSize;
        }
    }

    public sealed class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        // Gizmos are editor drawing: the lines are kept, not drawn.
        internal static readonly List<(Color color, Vector3 from, Vector3 to)> lines = new List<(Color, Vector3, Vector3)>();

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            lines.Add((color, from, to));
        }
    }

    // Anchors are a point at the parent's centre and the pivot is centred.
    public sealed class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal,
            Vertical
        }

        private Vector2 size;

        public Rect rect => new Rect(-size.x / 2, -size.y / 2, size.x, size.y);

        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal)
            {
                this.size.x = size;
            }
            else
            {
                this.size.y = size;
            }
        }
    }
}
