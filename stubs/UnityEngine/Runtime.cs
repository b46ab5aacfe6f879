// Stand-in for the Unity engine's runtime services: Time (fixed 1/60 s frames), Input (set by the
// host), Screen, Application (scene loading by name or index), SystemInfo, Debug (lines to the
// host's output), Resources (what the host registered) and PlayerPrefs (kept in a file).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's static runtime classes; time and button edges move only when the internal
    /// Advance and BeginFrame are called.
    /// </summary>
    public static class Time
    {
        public const float FrameSeconds = 1f / 60f;
        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        internal static void Reset() { timeScale = 1; deltaTime = unscaledDeltaTime = time = unscaledTime = 0; }
        /// <summary>
        /// Each step adds exactly 1/60 s, unlike Unity, whose deltaTime is the real time the last
        /// frame took.
        /// </summary>
        internal static void Advance()
        {
            unscaledDeltaTime = FrameSeconds;
            deltaTime = FrameSeconds * timeScale;
            unscaledTime += unscaledDeltaTime;
            time += deltaTime;
        }
    }

    public enum KeyCode { None }

    public static class Input
    {
        static bool down, pressed, up, last;
        /// <summary>Set by the host: where the pointer is, in screen pixels.</summary>
        public static Vector3 mousePosition { get; set; }
        /// <summary>Set by the host: whether the finger (the left mouse button) is down.</summary>
        public static bool Pressed { get => pressed; set => pressed = value; }
        /// <summary>
        /// Only button 0 is modelled here, so buttons 1 and 2 always give false, unlike Unity,
        /// which reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && pressed;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        internal static void Reset() { down = pressed = up = last = false; mousePosition = Vector3.zero; }
        internal static void BeginFrame() { down = pressed && !last; up = !pressed && last; last = pressed; }
    }

    public static class Screen
    {
        /// <summary>
        /// Width and height can be set in this stub; in Unity they are read-only.
        /// </summary>
        public static int width { get; set; } = 640;
        public static int height { get; set; } = 1136;
    }

    public enum SystemLanguage { English, Japanese }

    public static class Application
    {
        public static bool isPlaying => EngineHost.Playing;
        public static int targetFrameRate { get; set; } = 60;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Japanese;
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName { get; internal set; } = "";
        public static void LoadLevel(string name) => EngineHost.RequestLoad(EngineHost.SceneIndex(name), false);
        public static void LoadLevel(int index) => EngineHost.RequestLoad(index, false);
        public static void LoadLevelAdditive(string name) => EngineHost.RequestLoad(EngineHost.SceneIndex(name), true);
        public static void LoadLevelAdditive(int index) => EngineHost.RequestLoad(index, true);
    }

    public static class SystemInfo
    {
        public static string deviceModel { get; set; } = "Android Phone";
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.Output("[log] " + message);
        public static void LogError(object message) => EngineHost.Output("[error] " + message);
        public static void LogException(Exception e)
        {
            EngineHost.Errors.Add(e);
            EngineHost.Output("[exception] " + e);
        }
        /// <summary>
        /// Draws nothing in this stub, unlike Unity, which shows the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default) { }
    }

    public static class Resources
    {
        public static Object Load(string path) => EngineHost.LoadResource(path);
        public static T Load<T>(string path) where T : Object => Load(path) as T;
        public static Object[] LoadAll(string path) => LoadAll<Object>(path);
        // In the asset folder's order: names compared with their numbers by value (block_2 before block_10).
        public static T[] LoadAll<T>(string path) where T : Object =>
            EngineHost.ResourcePaths.Where(p => p.StartsWith(path.TrimEnd('/') + "/") && p.IndexOf('/', path.TrimEnd('/').Length + 1) < 0)
                .OrderBy(p => System.Text.RegularExpressions.Regex.Replace(p, @"\d+", m => m.Value.PadLeft(8, '0')), StringComparer.Ordinal)
                .Select(p => Load(p) as T).Where(o => o != null).ToArray();
        /// <summary>
        /// Does nothing and returns nothing here, unlike Unity, which unloads assets and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string path;

        /// <summary>The file the values are kept in; set by the host (tests use a temporary one).</summary>
        public static string FilePath
        {
            get => path ?? Path.Combine(Path.GetTempPath(), "playerprefs.txt");
            set { path = value; values = null; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                    }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Every set rewrites the whole file at once, unlike Unity, which keeps changes in
            // memory until Save or quit.
            Save();
        }
        static string Get(string key) => Values.TryGetValue(key, out var v) ? v : null;

        public static void Save() => File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
        public static void SetInt(string key, int value) => Set(key, "i" + value);
        public static void SetFloat(string key, float value) => Set(key, "f" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "s" + value);
        public static int GetInt(string key, int defaultValue = 0) => Get(key) is string v && v[0] == 'i' ? int.Parse(v.Substring(1)) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Get(key) is string v && v[0] == 'f' ? float.Parse(v.Substring(1), System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key) is string v && v[0] == 's' ? v.Substring(1) : defaultValue;
    }

    public static class JsonUtility
    {
        static readonly Newtonsoft.Json.JsonSerializerSettings settings = new Newtonsoft.Json.JsonSerializerSettings
        {
            ContractResolver = new UnityContractResolver(),
            ObjectCreationHandling = Newtonsoft.Json.ObjectCreationHandling.Replace,
        };
        public static void FromJsonOverwrite(string json, object target)
        {
            if (!string.IsNullOrEmpty(json)) Newtonsoft.Json.JsonConvert.PopulateObject(json, target, settings);
        }

        // Public and [SerializeField] fields, as Unity serializes them; no properties.
        class UnityContractResolver : Newtonsoft.Json.Serialization.DefaultContractResolver
        {
            protected override List<System.Reflection.MemberInfo> GetSerializableMembers(Type type)
            {
                var list = new List<System.Reflection.MemberInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !typeof(Object).IsAssignableFrom(f.FieldType)) list.Add(f);
                return list;
            }
            protected override Newtonsoft.Json.Serialization.JsonProperty CreateProperty(System.Reflection.MemberInfo member, Newtonsoft.Json.MemberSerialization ms)
            {
                var p = base.CreateProperty(member, ms);
                p.Readable = p.Writable = true;
                return p;
            }
        }
    }
}
