// Stand-in for Unity's rendering, audio and animation: Renderer, MeshRenderer, LineRenderer,
// Material, Texture2D, Sprite, Camera, RenderSettings, AudioSource, AudioSettings and Animator
// keep their state only; nothing is drawn, heard or animated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Texture2D holds real pixels for readback and bilinear sampling, while the other classes only
    /// keep the values set on them.
    /// </summary>
    public class Material : Object { }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color32[] pixels;
        public bool isReadable = true;
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }
        public void SetPixels32(Color32[] colors) { pixels = (Color32[])colors.Clone(); }
        public Color32[] GetPixels32()
        {
            if (!isReadable) throw new UnityException("Texture '" + name + "' is not readable, the texture memory can not be accessed from scripts.");
            return (Color32[])pixels.Clone();
        }
        Color Pixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
        public Color GetPixelBilinear(float u, float v)
        {
            if (!isReadable) throw new UnityException("Texture '" + name + "' is not readable, the texture memory can not be accessed from scripts.");
            float fx = u * width - 0.5f, fy = v * height - 0.5f;
            int x0 = Mathf.FloorToInt(fx), y0 = Mathf.FloorToInt(fy);
            float tx = fx - x0, ty = fy - y0;
            Color a = Mix(Pixel(x0, y0), Pixel(x0 + 1, y0), tx), b = Mix(Pixel(x0, y0 + 1), Pixel(x0 + 1, y0 + 1), tx);
            return Mix(a, b, ty);
        }
        static Color Mix(Color a, Color b, float t)
        {
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>
        /// The pivot argument is ignored and not stored.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                // The size comes from the lossy scale alone rather than from any mesh, so these
                // are the bounds of a unit cube.
                return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }
        public bool isVisible
        {
            get
            {
                Camera cam = Camera.main;
                // Only the main camera is asked, and only about the bounds centre, whereas Unity
                // counts any camera that sees any part.
                return enabled && gameObject.activeInHierarchy && cam != null && cam.Sees(bounds.center);
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];
        public float startWidth = 1f, endWidth = 1f;
        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
        public void SetPositions(Vector3[] values) { Array.Copy(values, positions, Math.Min(values.Length, positions.Length)); }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, aspect = 16f / 9f, nearClipPlane = 0.3f, farClipPlane = 1000f;
        public static Camera main
        {
            get
            {
                return World.FindObjects(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
            }
        }
        internal bool Sees(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (point - transform.position);
            if (local.z < nearClipPlane || local.z > farClipPlane) return false;
            float tanV = (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return Mathf.Abs(local.y / local.z) <= tanV && Mathf.Abs(local.x / local.z) <= tanV * aspect;
        }
    }

    public static class RenderSettings
    {
        public static Material skybox;
        internal static void Reset() { skybox = null; }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f, pitch = 1f;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        /// <summary>
        /// The delay and the scheduled time are ignored, and isPlaying stays true until Stop is
        /// called.
        /// </summary>
        public void PlayDelayed(float delay) { isPlaying = true; }
        public void PlayScheduled(double time) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public static class AudioSettings
    {
        /// <summary>
        /// Follows game time, unlike Unity's audio clock.
        /// </summary>
        public static double dspTime { get { return Time.time; } }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
    }
}
