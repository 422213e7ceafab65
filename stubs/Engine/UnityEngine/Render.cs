// Stand-in for UnityEngine rendering, physics, audio and animation: Camera (pinhole projection), Renderer (visibility
// messages), textures/sprites/materials (blank data of their size), raycasts that hit nothing, Animator, AudioSource, Canvas.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public bool isVisible { get; private set; }
        // Once a frame, after LateUpdate: an enabled renderer of an active object is visible while its position projects in
        // front of an enabled camera and inside its screen; becoming visible sends OnBecameVisible, ceasing OnBecameInvisible.
        // An object is first seen once its scripts have started.
        internal static void UpdateVisibility()
        {
            var cameras = FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
            foreach (var r in FindObjectsOfType<Renderer>())
            {
                if (r.gameObject.components.Any(c => c is MonoBehaviour mb && mb.isActiveAndEnabled && !mb.started)) continue;
                bool seen = r.enabled && cameras.Any(c => c.Sees(r.transform.position));
                if (seen != r.isVisible && !r.destroyed && r.gameObject.Live) r.Visible(seen);
            }
        }
        void Visible(bool value)
        {
            isVisible = value;
            foreach (var c in gameObject.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Messages.Call(mb, value ? "OnBecameVisible" : "OnBecameInvisible");
        }
        internal override void OnActiveChanged(bool nowActive) { if (!nowActive && isVisible) Visible(false); }
        Material mat;
        public Material material => mat ??= new Material();
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Color color { get; set; } = Color.white; }

    public class TextMesh : Component { public string text { get; set; } = ""; }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The field of view is fixed at 60 degrees and cannot be set, unlike Unity's settable
        /// Camera.fieldOfView.
        /// </summary>
        public float fieldOfView { get; } = 60f;
        /// <summary>
        /// targetTexture has no setter and stays null, so pixelWidth and pixelHeight always come
        /// from Screen; in Unity a camera can be given a render target.
        /// </summary>
        public RenderTexture targetTexture { get; }
        public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
        public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;
        float Focal => pixelHeight / 2f / MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);

        // Pinhole projection: z of a screen point is the depth along the view direction.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var v = transform.InverseTransformDirection(p - transform.position);
            var z = MathF.Abs(v.z) < 1e-6f ? 1e-6f : v.z;
            return new Vector3(pixelWidth / 2f + v.x * Focal / z, pixelHeight / 2f + v.y * Focal / z, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) =>
            transform.position + transform.TransformDirection(new Vector3((s.x - pixelWidth / 2f) * s.z / Focal, (s.y - pixelHeight / 2f) * s.z / Focal, s.z));
        internal bool Sees(Vector3 p)
        {
            var s = WorldToScreenPoint(p);
            return s.z > 0 && s.x >= 0 && s.x <= pixelWidth && s.y >= 0 && s.y <= pixelHeight;
        }
        public Ray ScreenPointToRay(Vector3 s) => new Ray(transform.position, ScreenToWorldPoint(new Vector3(s.x, s.y, 1f)) - transform.position);
    }

    // Physics: nothing is simulated, so a raycast hits nothing.
    public struct RaycastHit
    {
        public Vector3 point { get; }
        public Collider collider { get; }
        public Transform transform => collider?.transform;
    }
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default; return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = default; return false; }
    }
    public class Collider : Component { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// The value is only stored: there is no state machine, so no transitions or parameter
        /// reads follow from it, unlike Unity's Animator.
        /// </summary>
        public void SetInteger(string name, int value) => ints[name] = value;
    }

    public class AudioClip : Object { public float length { get; internal set; } }
    // AudioSource: no sound; isPlaying stays true for the clip's length of game time.
    public class AudioSource : Behaviour
    {
        float endAt = -1;
        public AudioClip clip { get; set; }
        /// <summary>
        /// loop has no setter and stays false, so isPlaying ends after the clip's length; Unity
        /// lets a source be set to loop.
        /// </summary>
        public bool loop { get; }
        public bool isPlaying => endAt >= 0 && (loop || Time.time < endAt);
        public void Play() => endAt = Time.time + (clip != null ? clip.length : 0);
        public void Stop() => endAt = -1;
        /// <summary>
        /// Pause keeps no playback position and so acts as Stop; in Unity a paused source can be
        /// resumed where it stopped.
        /// </summary>
        public void Pause() => endAt = -1;
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture : Object
    {
        public virtual int width { get; }
        public virtual int height { get; }
    }

    // Texture2D: a real pixel array (blank = transparent black); PNG encode/decode of plain 8-bit images.
    public class Texture2D : Texture
    {
        Color[] pixels;
        int w, h;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// The format and mipChain arguments are ignored: pixels are always kept as a Color array
        /// with no mip levels.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { SetAll(Math.Max(0, width), Math.Max(0, height), null); }
        public override int width => w;
        public override int height => h;
        public Color GetPixel(int x, int y) => pixels[Math.Clamp(y, 0, h - 1) * w + Math.Clamp(x, 0, w - 1)];
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = c; }
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] colors)
        {
            if (colors.Length < pixels.Length) throw new ArgumentException("Array size must be at least width*height");
            Array.Copy(colors, pixels, pixels.Length);
        }
        /// <summary>
        /// Nothing is uploaded, since the pixel array is already the texture's only data; Unity
        /// copies the changes to the GPU here.
        /// </summary>
        public void Apply() { }
        // Nothing is rendered, so the screen reads back blank.
        public void ReadPixels(Rect source, int destX, int destY) { }
        public byte[] EncodeToPNG() => Png.Encode(this);
        /// <summary>
        /// Only PNG is decoded, while Unity also reads JPG. Any other data leaves an 8x8 blank
        /// texture and returns true whenever the array is non-empty.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (Png.Decode(data, this)) return true;
            SetAll(8, 8, null);
            return data != null && data.Length > 0;
        }
        internal void SetAll(int width, int height, Color[] px) { w = width; h = height; pixels = px ?? new Color[w * h]; }
    }

    // Minimal PNG codec: writes RGBA8; reads 8-bit RGB/RGBA/grey, non-interlaced (others give false).
    static class Png
    {
        static readonly byte[] Sig = { 137, 80, 78, 71, 13, 10, 26, 10 };
        static uint Crc(byte[] d)
        {
            uint c = 0xffffffff;
            foreach (byte x in d) { c ^= x; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xedb88320 ^ (c >> 1) : c >> 1; }
            return ~c;
        }
        static void Chunk(Stream s, string type, byte[] data)
        {
            var b = new byte[data.Length + 4];
            for (int i = 0; i < 4; i++) b[i] = (byte)type[i];
            data.CopyTo(b, 4);
            Be(s, (uint)data.Length); s.Write(b, 0, b.Length); Be(s, Crc(b));
        }
        static void Be(Stream s, uint v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }
        static uint Be(byte[] d, int o) => (uint)(d[o] << 24 | d[o + 1] << 16 | d[o + 2] << 8 | d[o + 3]);
        internal static byte[] Encode(Texture2D t)
        {
            int w = t.width, h = t.height;
            var px = t.GetPixels().Select(c => (Color32)c).ToArray();
            var raw = new MemoryStream();
            for (int y = h - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < w; x++) { var c = px[y * w + x]; raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a); }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var o = new MemoryStream();
            o.Write(Sig, 0, 8);
            var ihdr = new MemoryStream(); Be(ihdr, (uint)w); Be(ihdr, (uint)h); ihdr.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            Chunk(o, "IHDR", ihdr.ToArray()); Chunk(o, "IDAT", z.ToArray()); Chunk(o, "IEND", new byte[0]);
            return o.ToArray();
        }
        internal static bool Decode(byte[] d, Texture2D t)
        {
            if (d == null || d.Length < 33 || !d.Take(8).SequenceEqual(Sig)) return false;
            int w = 0, h = 0, ct = 0, pos = 8;
            var idat = new MemoryStream();
            while (pos + 8 <= d.Length)
            {
                int len = (int)Be(d, pos); var type = System.Text.Encoding.ASCII.GetString(d, pos + 4, 4);
                if (type == "IHDR") { w = (int)Be(d, pos + 8); h = (int)Be(d, pos + 12); ct = d[pos + 17]; if (d[pos + 16] != 8 || d[pos + 20] != 0) return false; }
                else if (type == "IDAT") idat.Write(d, pos + 8, len);
                else if (type == "IEND") break;
                pos += 12 + len;
            }
            int bpp = ct switch { 0 => 1, 2 => 3, 4 => 2, 6 => 4, _ => 0 };
            if (bpp == 0 || w <= 0 || h <= 0) return false;
            var raw = new MemoryStream();
            idat.Position = 0;
            using (var zs = new ZLibStream(idat, CompressionMode.Decompress)) zs.CopyTo(raw);
            var r = raw.ToArray();
            int stride = w * bpp;
            var prev = new byte[stride]; var cur = new byte[stride];
            var px = new Color[w * h];
            for (int y = 0; y < h; y++)
            {
                int f = r[y * (stride + 1)];
                Array.Copy(r, y * (stride + 1) + 1, cur, 0, stride);
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= bpp ? cur[i - bpp] : 0, b = prev[i], c = i >= bpp ? prev[i - bpp] : 0;
                    int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
                    int pr = pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
                    cur[i] = (byte)(cur[i] + f switch { 1 => a, 2 => b, 3 => (a + b) / 2, 4 => pr, _ => 0 });
                }
                for (int x = 0; x < w; x++)
                {
                    int o = x * bpp;
                    Color32 col = bpp switch
                    {
                        1 => new Color32(cur[o], cur[o], cur[o], 255),
                        2 => new Color32(cur[o], cur[o], cur[o], cur[o + 1]),
                        3 => new Color32(cur[o], cur[o + 1], cur[o + 2], 255),
                        _ => new Color32(cur[o], cur[o + 1], cur[o + 2], cur[o + 3])
                    };
                    px[(h - 1 - y) * w + x] = col;
                }
                (prev, cur) = (cur, prev);
            }
            t.SetAll(w, h, px);
            return true;
        }
    }

    public class RenderTexture : Texture
    {
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>
        /// The pivot argument is ignored and not stored on the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, name = texture != null ? texture.name : "" };
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera }
    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }

    public class GUIStyle { public int fontSize { get; set; } }

    public struct TextGenerationSettings
    {
        public int fontSize;
        public float lineSpacing;
        public Vector2 generationExtents;
    }

    // TextGenerator: a fixed-metric layout (characters below U+0080 half the font size wide, others full; line height =
    // size × lineSpacing) wrapping at generationExtents.x and cut at generationExtents.y (0 = unbounded), to count what fits.
    public class TextGenerator
    {
        public int characterCountVisible { get; private set; }
        public int lineCount { get; private set; }
        internal static float Advance(char c, int size) => c < 0x80 ? size / 2f : size;
        static int Size(TextGenerationSettings s) => s.fontSize > 0 ? s.fontSize : 14;
        static float LineHeight(TextGenerationSettings s) => Size(s) * (s.lineSpacing > 0 ? s.lineSpacing : 1);
        public float GetPreferredWidth(string str, TextGenerationSettings s) =>
            (str ?? "").Split('\n').Max(line => line.Sum(c => Advance(c, Size(s))));
        public float GetPreferredHeight(string str, TextGenerationSettings s)
        {
            s.generationExtents.y = 0;
            Populate(str, s);
            return lineCount * LineHeight(s);
        }
        public bool Populate(string str, TextGenerationSettings s)
        {
            str ??= "";
            int size = Size(s);
            float maxW = s.generationExtents.x > 0 ? s.generationExtents.x : float.MaxValue;
            int maxLines = s.generationExtents.y > 0 ? Math.Max(1, (int)(s.generationExtents.y / LineHeight(s) + 1e-4f)) : int.MaxValue;
            int lines = 1, visible = 0; float x = 0;
            foreach (var c in str)
            {
                if (c == '\n') { if (lines == maxLines) break; lines++; x = 0; visible++; continue; }
                var a = Advance(c, size);
                if (x + a > maxW && x > 0) { if (lines == maxLines) break; lines++; x = 0; }
                x += a; visible++;
            }
            characterCountVisible = visible; lineCount = lines;
            return true;
        }
    }
}
