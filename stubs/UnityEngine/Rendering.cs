// Stand-in for the Unity engine (UnityEngine): a plain replacement so the scripts build and run outside the engine.
// Renderers, materials and shaders, textures, colliders, text meshes, fonts, particles, audio and gizmos (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Concrete, so that [RequireComponent(typeof(Renderer))] can add one.</summary>
    public class Renderer : Component
    {
        Material m_material;
        bool m_ownsMaterial;
        public bool enabled = true;

        public Material sharedMaterial
        {
            get { return m_material; }
            set { m_material = value; m_ownsMaterial = false; }
        }
        /// <summary>While playing, the first read after an assignment copies the material and keeps the copy as this renderer's own.</summary>
        public Material material
        {
            get
            {
                if (Application.isPlaying && !m_ownsMaterial && m_material != null)
                {
                    // The copy keeps the source's name unchanged, whereas Unity appends "
                    // (Instance)" to the name of a renderer's own copy.
                    m_material = new Material(m_material);
                    m_ownsMaterial = true;
                }
                return m_material;
            }
            set { m_material = value; m_ownsMaterial = false; }
        }
    }

    public class MeshRenderer : Renderer { }

    /// <summary>A named shader declaring a list of properties. Shader.Find gives a registered shader, or a
    /// default one declaring _Color and _MainTex (_TintColor and _MainTex when the name holds "Particles").</summary>
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
        readonly HashSet<string> m_properties;

        /// <summary>Makes a shader declaring the given properties; Shader.Find(name) returns it from now on.</summary>
        public Shader(string name, params string[] properties)
        {
            this.name = name;
            m_properties = new HashSet<string>(properties);
            s_shaders[name] = this;
        }
        public bool HasProperty(string propertyName) { return m_properties.Contains(propertyName); }

        public static Shader Find(string name)
        {
            Shader s;
            if (s_shaders.TryGetValue(name, out s)) return s;
            // An unknown name yields a new shader, which its constructor registers, so later calls
            // with that name return the same object. Unity's Shader.Find returns null for a name
            // it cannot find.
            return name.Contains("Particles") ? new Shader(name, "_TintColor", "_MainTex") : new Shader(name, "_Color", "_MainTex");
        }
    }

    public class Material : Object
    {
        Dictionary<string, object> m_values = new Dictionary<string, object>();
        public Shader shader;

        public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            m_values = new Dictionary<string, object>(source.m_values);
        }

        public bool HasProperty(string propertyName) { return shader != null && shader.HasProperty(propertyName); }
        T Get<T>(string n, T fallback) { object v; return m_values.TryGetValue(n, out v) ? (T)v : fallback; }

        public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
        public void SetColor(string propertyName, Color value) { m_values[propertyName] = value; }
        public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
        public void SetFloat(string propertyName, float value) { m_values[propertyName] = value; }
        public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
        public void SetTexture(string propertyName, Texture value) { m_values[propertyName] = value; }
        public Vector4 GetVector(string propertyName) { return Get(propertyName, Vector4.zero); }
        public void SetVector(string propertyName, Vector4 value) { m_values[propertyName] = value; }
        public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "#offset", Vector2.zero); }
        public void SetTextureOffset(string propertyName, Vector2 value) { m_values[propertyName + "#offset"] = value; }
        public Vector2 GetTextureScale(string propertyName) { return Get(propertyName + "#scale", Vector2.one); }
        public void SetTextureScale(string propertyName, Vector2 value) { m_values[propertyName + "#scale"] = value; }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
    }

    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public TextureWrapMode wrapMode = TextureWrapMode.Repeat;
    }

    public class Texture2D : Texture
    {
        readonly Color[] m_pixels;
        public Texture2D(int width, int height)
        {
            this.width = width; this.height = height;
            m_pixels = new Color[width * height];
        }
        int Index(int x, int y)
        {
            if (wrapMode == TextureWrapMode.Repeat) { x = ((x % width) + width) % width; y = ((y % height) + height) % height; }
            else { x = Mathf.Clamp(x, 0, width - 1); y = Mathf.Clamp(y, 0, height - 1); }
            return y * width + x;
        }
        public Color GetPixel(int x, int y) { return m_pixels[Index(x, y)]; }
        public void SetPixels(Color[] colors) { Array.Copy(colors, m_pixels, Math.Min(colors.Length, m_pixels.Length)); }

        /// <summary>Bilinear over pixel centres; u, v in 0..1 from the bottom-left.</summary>
        public Color GetPixelBilinear(float u, float v)
        {
            float fx = u * width - 0.5f, fy = v * height - 0.5f;
            int x0 = (int)Math.Floor(fx), y0 = (int)Math.Floor(fy);
            float tx = fx - x0, ty = fy - y0;
            Color bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), tx);
            Color top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), tx);
            return Color.Lerp(bottom, top, ty);
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>A box in the transform's local space (center, size).</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center = Vector3.zero;
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class Font : Object
    {
        public Material material;
        public Font() { }
        public Font(string name) { this.name = name; }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor anchor;
        public float characterSize = 1;
        public bool richText = true;
    }

    public class ParticleSystem : Component
    {
        bool m_playing;
        public bool isPlaying { get { return m_playing; } }
        public void Play() { m_playing = true; }
        public void Stop() { m_playing = false; }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        /// <summary>A clip of the given name and length in seconds.</summary>
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    /// <summary>Plays nothing audible; isPlaying holds from Play for the clip's length (always when looping).</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        bool m_playing;
        float m_start;

        public bool isPlaying
        {
            get { return m_playing && clip != null && (loop || Time.time - m_start < clip.length); }
        }
        public void Play() { m_playing = true; m_start = Time.time; }
        public void Stop() { m_playing = false; }
    }

    public static class Gizmos
    {
        /// <summary>
        /// Starts as the default Color, with all four channels 0, whereas Unity's Gizmos.color
        /// starts white.
        /// </summary>
        public static Color color { get; set; }
        /// <summary>
        /// Starts as default(Matrix4x4), whose null array reads as all zeros, whereas Unity's
        /// Gizmos.matrix starts as the identity.
        /// </summary>
        public static Matrix4x4 matrix { get; set; }
        /// <summary>
        /// Does nothing in this stub, whereas Unity draws a wire box in the Scene view.
        /// </summary>
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
