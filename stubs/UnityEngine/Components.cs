// Stand-in for Unity's built-in components and assets: they keep the values set; nothing is drawn or played.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour { }
    public class BoxCollider : Collider { }
    public class Collider2D : Behaviour
    {
        static int _next;
        internal readonly int _id = ++_next;
        /// <summary>
        /// Starts as true here, unlike Unity, where a new Collider2D is not a trigger until
        /// isTrigger is set.
        /// </summary>
        public bool isTrigger = true;
        public Vector2 offset;
    }
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        // Radius times the object's scale.
        internal bool Overlaps(CircleCollider2D other)
        {
            float r = radius * Mathf.Abs(transform.lossyScale.x) + other.radius * Mathf.Abs(other.transform.lossyScale.x);
            return Vector3.Distance(transform.position + (Vector3)offset, other.transform.position + (Vector3)other.offset) <= r;
        }
    }
    public class Rigidbody2D : Component { }

    public class AudioClip : Object { }
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool loop, mute;
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public AudioClip lastPlayed { get; private set; }
        public void Play() { isPlaying = true; lastPlayed = clip; }
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void PlayOneShot(AudioClip c) => lastPlayed = c;
        public void PlayOneShot(AudioClip c, float volumeScale) => lastPlayed = c;
    }

    public class Animator : Behaviour
    {
        public string lastTrigger { get; private set; }
        public void SetTrigger(string name) => lastTrigger = name;
        /// <summary>
        /// Does nothing in this stub, so a later read of the parameter sees nothing, unlike Unity,
        /// which stores the bool in the Animator.
        /// </summary>
        public void SetBool(string name, bool value) { }
        public void Play(string name) => lastTrigger = name;
    }

    public class Renderer : Component { public bool enabled = true; }
    public class SpriteRenderer : Renderer { public Color color = Color.white; }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
    }

    public class Camera : Behaviour
    {
        internal static Camera _main;
        public float orthographicSize = 1f;
        public Rect rect = new Rect(0, 0, 1, 1);
        public static Camera main => _main != null && _main.isActiveAndEnabled ? _main
            : _main = Object.FindObjectOfType<Camera>() is var c && c != null && c.tag == "MainCamera" && c.enabled ? c
            : Host.Objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(k => k != null && k.enabled);
        // An orthographic view of orthographicSize half-height, centred on the camera.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float h = 2 * orthographicSize, w = h * Screen.width / Screen.height;
            var d = p - transform.position;
            return new Vector3((d.x / w + 0.5f) * Screen.width, (d.y / h + 0.5f) * Screen.height, d.z);
        }
    }

    public class Font : Object { }
    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }
    public enum TextureFormat { RGB24, RGBA32, ARGB32 }

    public class Texture2D : Texture
    {
        readonly Color[] _pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        /// <summary>
        /// The format and mipmap arguments are ignored and every pixel is stored as a Color, unlike
        /// Unity, which allocates the texture in the given format.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width; this.height = height; _pixels = new Color[width * height];
        }
        public Color GetPixel(int x, int y) => _pixels[y * width + x];
        public void SetPixel(int x, int y, Color c) => _pixels[y * width + x] = c;
        // The screen is blank: nothing is rendered, so what is read is black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height && y + destY < height; y++)
                for (int x = 0; x < (int)source.width && x + destX < width; x++) _pixels[(y + destY) * width + x + destX] = Color.black;
        }
        public void Apply() { }
        /// <summary>
        /// Writes three channels and drops alpha, unlike Unity, which keeps alpha when encoding an
        /// RGBA32 texture.
        /// </summary>
        public byte[] EncodeToPNG()
        {
            var rgb = new byte[width * height * 3];
            for (int i = 0; i < _pixels.Length; i++)
            {
                var c = _pixels[(height - 1 - i / width) * width + i % width];
                rgb[i * 3] = (byte)(Mathf.Clamp01(c.r) * 255); rgb[i * 3 + 1] = (byte)(Mathf.Clamp01(c.g) * 255); rgb[i * 3 + 2] = (byte)(Mathf.Clamp01(c.b) * 255);
            }
            using var ms = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(rgb, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlue, ms);
            return ms.ToArray();
        }
    }

    public class Sprite : Object { }

    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
}

namespace UnityEngine.Audio
{
    // Named values only.
    public class AudioMixer : Object
    {
        readonly System.Collections.Generic.Dictionary<string, float> _values = new System.Collections.Generic.Dictionary<string, float>();
        /// <summary>
        /// Always returns true and stores any name, unlike Unity, which returns false for a name
        /// that is not an exposed mixer parameter.
        /// </summary>
        public bool SetFloat(string name, float value) { _values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => _values.TryGetValue(name, out value);
    }
}
