// Stand-in for the Unity engine: rendering state holders (renderers, meshes, materials, shaders, textures,
// cameras, lightmaps, render and quality settings). Nothing is drawn; each keeps what it is given.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material m_material;
        bool m_enabled = true;
        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
        /// <summary>
        /// Unity sets isVisible from whether any camera renders the object; here it only means
        /// enabled on an active object, even off screen.
        /// </summary>
        public bool isVisible { get { return m_enabled && gameObject.activeInHierarchy; } }
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; }
        public Material material
        {
            // Unity hands this renderer its own copy of the shared material; here the shared one
            // itself comes back, and a shaderless one is made only when none is set.
            get { if (m_material == null) m_material = new Material((Shader)null); return m_material; }
            set { m_material = value; }
        }
        public Material sharedMaterial { get { return m_material; } set { m_material = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class ParticleSystemRenderer : Renderer { }

    public class MeshFilter : Component
    {
        Mesh m_mesh;
        /// <summary>
        /// As with material, no copy is made: the shared mesh itself comes back, or a new empty one
        /// when none is set, while Unity duplicates it.
        /// </summary>
        public Mesh mesh { get { if (m_mesh == null) m_mesh = new Mesh(); return m_mesh; } set { m_mesh = value; } }
        public Mesh sharedMesh { get { return m_mesh; } set { m_mesh = value; } }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public int[] triangles { get; set; } = new int[0];
        public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
    }

    public sealed class Shader : Object
    {
        public static int globalMaximumLOD { get; set; } = int.MaxValue;
        /// <summary>
        /// Unity returns null for a shader name it lacks; here every name gives a new Shader, a
        /// different object on each call.
        /// </summary>
        public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
        public static void EnableKeyword(string keyword) { }
        public static void SetGlobalTexture(string propertyName, Texture tex) { }
        public static void SetGlobalVector(string propertyName, Vector4 vec) { }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Shader shader { get; set; }
        public int renderQueue { get; set; } = -1;
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { object v; return m_props.TryGetValue("_MainTex_ST_o", out v) ? (Vector2)v : Vector2.zero; } set { m_props["_MainTex_ST_o"] = value; } }
        public Vector2 mainTextureScale { get { object v; return m_props.TryGetValue("_MainTex_ST_s", out v) ? (Vector2)v : Vector2.one; } set { m_props["_MainTex_ST_s"] = value; } }
        /// <summary>
        /// Always true here, while Unity checks the material's shader for that property.
        /// </summary>
        public bool HasProperty(string propertyName) { return true; }
        public bool SetPass(int pass) { return true; }
        public Color GetColor(string propertyName) { object v; return m_props.TryGetValue(propertyName, out v) && v is Color ? (Color)v : Color.white; }
        public void SetColor(string propertyName, Color color) { m_props[propertyName] = color; }
        public void SetFloat(string propertyName, float value) { m_props[propertyName] = value; }
        Texture GetTexture(string propertyName) { object v; return m_props.TryGetValue(propertyName, out v) ? v as Texture : null; }
        public void SetTexture(string propertyName, Texture texture) { m_props[propertyName] = texture; }
        public void SetVector(string propertyName, Vector4 vector) { m_props[propertyName] = vector; }
    }

    public enum TextureFormat
    {
        Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13,
        PVRTC_RGB2 = 30, PVRTC_RGBA2 = 31, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33, ETC_RGB4 = 34,
    }

    public class Texture : Object
    {
        internal int m_width, m_height;
        public virtual int width { get { return m_width; } }
        public virtual int height { get { return m_height; } }
    }

    public sealed class Texture2D : Texture
    {
        Color[] m_pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_width = Math.Max(0, width);
            m_height = Math.Max(0, height);
            this.format = format;
            m_pixels = new Color[m_width * m_height];
        }
        public TextureFormat format { get; private set; }

        // Takes the size of an encoded .png/.jpg (a file under Resources or a download); pixels stay blank.
        internal bool LoadImage(byte[] data)
        {
            int w, h;
            if (ImageSize.TryRead(data, out w, out h)) { m_width = w; m_height = h; m_pixels = new Color[w * h]; }
            // Any non-null data reports success, even when no size was read and the old size
            // stays; Unity returns false for data it cannot decode.
            return data != null;
        }

        public Color GetPixel(int x, int y)
        {
            if (m_width == 0 || m_height == 0) return Color.clear;
            x = Mathf.Clamp(x, 0, m_width - 1); y = Mathf.Clamp(y, 0, m_height - 1);
            return m_pixels[y * m_width + x];
        }
        /// <summary>
        /// No blending: u and v pick one texel by truncation, which GetPixel clamps, so u = 0.6 at
        /// width 4 gives x = 2; Unity interpolates between four texels.
        /// </summary>
        public Color GetPixelBilinear(float u, float v) { return GetPixel((int)(u * m_width), (int)(v * m_height)); }
        /// <summary>
        /// miplevel is ignored: a copy of the full-size pixels comes back for every level.
        /// </summary>
        public Color[] GetPixels(int miplevel) { return (Color[])m_pixels.Clone(); }
        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_width || y >= m_height) return;
            m_pixels[y * m_width + x] = color;
        }
        public void SetPixels(Color[] colors, int miplevel)
        {
            if (colors == null) return;
            // A wrong-sized array is copied as far as it fits, so 3 colors into a 2 by 2 texture
            // set the first three texels; Unity rejects a size that does not match.
            Array.Copy(colors, m_pixels, Math.Min(colors.Length, m_pixels.Length));
        }
        /// <summary>
        /// Does nothing, so pixels set are read back at once without Apply; in Unity, Apply uploads
        /// the changes to the GPU.
        /// </summary>
        public void Apply() { }
    }

    // Width and height from a PNG or JPEG header.
    internal static class ImageSize
    {
        internal static bool TryRead(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null || d.Length < 24) return false;
            if (d[0] == 0x89 && d[1] == 0x50 && d[2] == 0x4E && d[3] == 0x47)
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return true;
            }
            if (d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF) { i++; continue; }
                    byte marker = d[i + 1];
                    int len = (d[i + 2] << 8) | d[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return true;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
    }

    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, RGB565 = 4, ARGB4444 = 5, Default = 7 }

    public enum RenderTextureReadWrite { Default = 0, Linear = 1, sRGB = 2 }

    public sealed class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default, RenderTextureReadWrite.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
        {
            m_width = width; m_height = height; this.depth = depth; this.format = format;
        }
        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        internal static RenderTexture active { get; set; }
    }

    public sealed class Graphics
    {
        /// <summary>
        /// Both Blit overloads leave dest untouched; Unity draws source into it.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
        public static void DrawMeshNow(Mesh mesh, Vector3 position, Quaternion rotation) { }
        public static void SetRenderTarget(RenderTexture rt) { RenderTexture.active = rt; }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public sealed class Camera : Behaviour
    {
        static readonly List<Camera> s_all = new List<Camera>();

        public Camera() { s_all.Add(this); }

        /// <summary>The first enabled camera on an active object tagged MainCamera. A scene without one
        /// stands for an unwritten scene's camera: a placeholder "Main Camera" object is made.</summary>
        public static Camera main
        {
            get
            {
                s_all.RemoveAll(c => c.m_destroyed);
                foreach (Camera c in s_all.ToArray())
                {
                    if (c.m_gameObject == null || !c.enabled || !c.m_gameObject.activeInHierarchy) continue;
                    if (c.m_gameObject.tag == "MainCamera") return c;
                }
                Transform t = EngineLoop.CreatePlaceholder("Main Camera", null);
                t.gameObject.tag = "MainCamera";
                return t.gameObject.AddComponent<Camera>();
            }
        }

        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public float depth { get; set; }
        public float farClipPlane { get; set; } = 1000f;
        public float far { get { return farClipPlane; } set { farClipPlane = value; } }
        public float fieldOfView { get; set; } = 60f;
        public float fov { get { return fieldOfView; } set { fieldOfView = value; } }
        public float orthographicSize { get; set; } = 5f;
        public int cullingMask { get; set; } = -1;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public RenderTexture targetTexture { get; set; }
        public void Render() { }

        Rect PixelRect { get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); } }

        // An orthographic mapping around the camera's position: the view spans 2*orthographicSize world
        // units vertically (for a perspective camera too), so screen and world points convert back and forth.
        float UnitsPerPixel { get { Rect p = PixelRect; return p.height > 0f ? 2f * orthographicSize / p.height : 1f; } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Rect p = PixelRect;
            Vector3 local = transform != null ? transform.InverseTransformPoint(position) : position;
            if (transform != null) local = Vector3.Scale(local, transform.lossyScale);
            float k = UnitsPerPixel;
            return new Vector3(p.x + p.width / 2f + local.x / k, p.y + p.height / 2f + local.y / k, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect p = PixelRect;
            float k = UnitsPerPixel;
            Vector3 local = new Vector3((position.x - p.x - p.width / 2f) * k, (position.y - p.y - p.height / 2f) * k, position.z);
            if (transform == null) return local;
            Vector3 s = transform.lossyScale;
            local = new Vector3(s.x != 0f ? local.x / s.x : local.x, s.y != 0f ? local.y / s.y : local.y, s.z != 0f ? local.z / s.z : local.z);
            return transform.TransformPoint(local);
        }

        public Vector3 WorldToViewportPoint(Vector3 position) { return ScreenToViewportPoint(WorldToScreenPoint(position)); }
        public Vector3 ViewportToWorldPoint(Vector3 position) { return ScreenToWorldPoint(ViewportToScreenPoint(position)); }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect p = PixelRect;
            return new Vector3(p.width != 0f ? (position.x - p.x) / p.width : 0f, p.height != 0f ? (position.y - p.y) / p.height : 0f, position.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect p = PixelRect;
            return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, 0f));
            return new Ray(origin, transform != null ? transform.forward : Vector3.forward);
        }
    }

    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

    public sealed class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; }
        public static float fogDensity { get; set; }
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
    }

    public sealed class LightmapData
    {
        public Texture2D lightmapColor { get; set; }
        public Texture2D lightmapDir { get; set; }
    }

    public sealed class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
    }

    public enum AnisotropicFiltering { Disable = 0, Enable = 1, ForceEnable = 2 }

    public sealed class QualitySettings
    {
        static int s_level = 3;
        public static int GetQualityLevel() { return s_level; }
        public static void SetQualityLevel(int index) { s_level = index; }
        public static AnisotropicFiltering anisotropicFiltering { get; set; } = AnisotropicFiltering.Enable;
        public static int vSyncCount { get; set; } = 1;
    }

    public class Font : Object { }
}
