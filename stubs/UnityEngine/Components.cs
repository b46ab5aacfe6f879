// Stand-in for the Unity engine's camera, audio, rendering and device types. Cameras project;
// sounds, native plug-in calls and the activity indicator write a line to the host's output;
// rendering types hold their values and draw nothing.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5;
        public float fieldOfView { get; set; } = 60;
        public float aspect => (float)Screen.width / Screen.height;
        public static Camera main =>
            GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        // Screen pixels (and a distance along the view) to the world, inverting the projection.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float halfH = orthographic ? orthographicSize : p.z * Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2);
            float nx = (p.x / Screen.width) * 2 - 1, ny = (p.y / Screen.height) * 2 - 1;
            var local = new Vector3(nx * halfH * aspect, ny * halfH, p.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; set; } = 1;
    }

    public class AudioSource : Behaviour
    {
        float playedAt = float.NegativeInfinity;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float pitch { get; set; } = 1;
        /// <summary>
        /// Nothing here reads this flag, so a source stays silent until Play is called; Unity
        /// starts the clip by itself when a source with it set awakes.
        /// </summary>
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying => clip != null && (loop ? playedAt > float.NegativeInfinity : Time.unscaledTime < playedAt + clip.length);
        public void Play()
        {
            playedAt = Time.unscaledTime;
            if (clip != null && !mute && volume > 0) EngineHost.Output("[sound] " + clip.name);
        }
        public void Stop()
        {
            if (isPlaying && !mute && volume > 0) EngineHost.Output("[sound] stopped " + clip.name);
            playedAt = float.NegativeInfinity;
        }
    }

    public class AudioListener : Behaviour { }

    public class Mesh : Object { }
    public class Texture : Object { }
    public enum TextureFormat { RGB24, RGBA32 }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGBA32, bool mipmap = false) { }
        /// <summary>
        /// These bodies are empty, so no pixel is kept or read back; Unity's Texture2D stores and
        /// copies pixel data.
        /// </summary>
        public void SetPixel(int x, int y, Color color) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }
        public void Apply() { }
    }
    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Gives the one shared Material; Unity's getter hands this renderer its own copy on first
        /// use.
        /// </summary>
        public Material material { get; set; }
        public bool useLightProbes { get; set; }
    }
    public class MeshRenderer : Renderer { }
    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        /// <summary>
        /// Gives the shared mesh itself; Unity's getter copies it for this filter on first use.
        /// </summary>
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; }
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) => EngineHost.Output("[handheld] indicator style " + style);
        public static void StartActivityIndicator() => EngineHost.Output("[handheld] indicator shown");
        public static void StopActivityIndicator() => EngineHost.Output("[handheld] indicator hidden");
    }

    // The bridge to the game's native Android plug-in: each call is written as the plug-in receives it.
    public class AndroidJavaObject : IDisposable
    {
        public string ClassName { get; }
        public AndroidJavaObject(string className, params object[] args) { ClassName = className; }
        public void Call(string methodName, params object[] args) =>
            EngineHost.Output($"[native] {ClassName}.{methodName}({string.Join(", ", args.Select(a => a?.ToString()))})");
        public void Dispose() { }
    }
}
