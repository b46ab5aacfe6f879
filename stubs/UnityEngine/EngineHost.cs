// Stand-in for the Unity engine's player loop: the one world of objects, the frame loop, scene
// loading and the resources that the host registers. The host program and the tests drive it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineHost
    {
        static List<GameObject> objects = new List<GameObject>();
        static List<(Object obj, float at)> pendingDestroys = new List<(Object, float)>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<string, Func<Object>> resourceLoaders = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static (int index, bool additive)? pendingLoad;
        static int holdAwake;

        /// <summary>Where every line the device would show goes (log, sounds, native calls).</summary>
        public static Action<string> Output = Console.WriteLine;
        /// <summary>Exceptions that scripts threw, as Unity logs and survives them.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        internal static bool BuildingAsset;
        /// <summary>What Application.isPlaying answers: false while a test stands in for the editor (edit mode).</summary>
        public static bool Playing = true;
        internal static IEnumerable<GameObject> Objects => objects.Where(g => !g.destroyed);

        /// <summary>Empties the world: objects, scenes, resources, time, input and screen.</summary>
        public static void Reset()
        {
            // The old world ends as when the player quits: live behaviours get OnDisable and OnDestroy.
            foreach (var go in objects.Where(g => !g.destroyed && g.transform.parent == null).ToList()) DestroyNow(go);
            foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects = new List<GameObject>();
            pendingDestroys.Clear(); scenes.Clear(); resourceLoaders.Clear(); resources.Clear();
            pendingLoad = null; holdAwake = 0; Errors.Clear();
            Time.Reset(); Input.Reset(); Screen.width = 640; Screen.height = 1136;
            Application.loadedLevel = -1; Application.loadedLevelName = "";
            SystemInfo.deviceModel = "Android Phone"; Playing = true;
            Physics.Reset();
        }

        /// <summary>Any live object by name, active or not (a native message reaches it by name).</summary>
        public static GameObject FindAny(string name) => Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy) ?? Objects.FirstOrDefault(g => g.name == name);

        internal static void Register(GameObject go) => objects.Add(go);

        public static void RegisterScene(string name, Action build) => scenes.Add((name, build));
        public static void RegisterResource(string path, Func<Object> load) => resourceLoaders[path] = load;

        /// <summary>Builds an asset (a prefab): its objects are never awake nor found in the scene.</summary>
        public static GameObject BuildAsset(Func<GameObject> build)
        {
            bool was = BuildingAsset;
            BuildingAsset = true;
            try { return build(); } finally { BuildingAsset = was; }
        }

        internal static Object LoadResource(string path)
        {
            if (resources.TryGetValue(path, out var o)) return o;
            if (!resourceLoaders.TryGetValue(path, out var load)) return null;
            bool was = BuildingAsset;
            BuildingAsset = true;
            try { o = load(); } finally { BuildingAsset = was; }
            if (o != null) o.name = path.Substring(path.LastIndexOf('/') + 1);
            return resources[path] = o;
        }
        internal static IEnumerable<string> ResourcePaths => resourceLoaders.Keys;

        internal static void RequestLoad(int index, bool additive) => pendingLoad = (index, additive);
        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);

        /// <summary>Loads a scene at once (the host's first scene).</summary>
        public static void LoadScene(string name) { RequestLoad(SceneIndex(name), false); DoPendingLoad(firstScene: true); }

        // The first scene of the player gets no OnLevelWasLoaded, as in Unity.
        static void DoPendingLoad(bool firstScene = false)
        {
            if (pendingLoad == null) return;
            var (index, additive) = pendingLoad.Value;
            pendingLoad = null;
            if (index < 0 || index >= scenes.Count) { Debug.LogError("Scene " + index + " is not in the build"); return; }
            if (!additive)
                foreach (var go in Objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(go);
            int first = objects.Count;
            holdAwake++;
            try { scenes[index].build(); } finally { holdAwake--; }
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].name;
            Output("[scene] " + scenes[index].name + (additive ? " (additive)" : ""));
            var added = objects.Skip(first).ToList();
            foreach (var go in added) if (go.activeInHierarchy) Wake(go);
            if (!firstScene)
                foreach (var go in Objects.ToList())
                    foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Messages.Call(mb, "OnLevelWasLoaded", index);
        }

        internal static void Wake(GameObject go)
        {
            foreach (var c in go.components.ToArray()) WakeComponent(c);
        }

        internal static void WakeComponent(Component c)
        {
            if (holdAwake > 0 || !(c is MonoBehaviour mb) || c.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Messages.Call(mb, "Awake", null); }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Messages.Call(mb, "OnEnable", null);
        }

        internal static void Sleep(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                mb.StopAllCoroutines();
                if (mb.awoken && mb.enabled) Messages.Call(mb, "OnDisable", null);
            }
        }

        internal static void Activate(Object o)
        {
            var go = o as GameObject ?? (o as Component)?.gameObject;
            if (go == null || holdAwake > 0) return;
            foreach (var t in go.transform.Subtree().ToList()) if (t.gameObject.activeInHierarchy) Wake(t.gameObject);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            pendingDestroys.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            // A Transform falls to the last branch and is only marked destroyed, with its object
            // left in place; Unity refuses to destroy a Transform and logs an error.
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.Subtree().Reverse().ToList())
                {
                    var g = child.gameObject;
                    bool wasActive = g.activeInHierarchy;
                    foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray())
                    {
                        mb.StopAllCoroutines();
                        if (wasActive && mb.awoken && mb.enabled) Messages.Call(mb, "OnDisable", null);
                        if (mb.awoken) Messages.Call(mb, "OnDestroy", null);
                    }
                    foreach (var c in g.components) c.destroyed = true;
                    g.destroyed = true;
                }
                go.transform.parent?.children.Remove(go.transform);
                objects.RemoveAll(g => g.destroyed);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                    if (mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) Messages.Call(mb, "OnDisable", null);
                    if (mb.awoken) Messages.Call(mb, "OnDestroy", null);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static IEnumerable<MonoBehaviour> LiveBehaviours(bool enabledOnly = true)
        {
            foreach (var go in objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken && (!enabledOnly || mb.enabled) && go.activeInHierarchy) yield return mb;
            }
        }

        static void CallAll(string message, bool startedOnly = true)
        {
            foreach (var mb in LiveBehaviours())
                if (!startedOnly || mb.started) Messages.Call(mb, message, null);
        }

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Frame()
        {
            Time.Advance();
            foreach (var mb in LiveBehaviours())
                if (!mb.started) { mb.started = true; Messages.Call(mb, "Start", null); }
            Physics.Step();
            Input.BeginFrame();
            CallAll("Update");
            foreach (var mb in LiveBehaviours(false)) mb.RunCoroutines(false);
            foreach (var mb in LiveBehaviours(false)) mb.RunInvokes();
            CallAll("LateUpdate");
            CallAll("OnGUI");
            foreach (var mb in LiveBehaviours(false)) mb.RunCoroutines(true);
            // Objects destroyed during this frame still get LateUpdate, OnGUI and end-of-frame
            // coroutines first; Unity finishes such destruction before rendering, so they miss
            // that frame's OnGUI.
            foreach (var d in pendingDestroys.ToArray())
                if (Time.time >= d.at) { pendingDestroys.Remove(d); DestroyNow(d.obj); }
            DoPendingLoad();
        }

        /// <summary>Runs frames for the given seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.CeilToInt(seconds * 60 - 0.001f);
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Calls OnValidate, as the editor does when a script loads or a value changes in the Inspector.</summary>
        public static void Validate(MonoBehaviour mb) => Messages.Call(mb, "OnValidate", null);

        /// <summary>Sends a message to every live object, as Unity does for OnApplicationPause.</summary>
        public static void Broadcast(string message, object arg)
        {
            foreach (var mb in LiveBehaviours(false)) Messages.Call(mb, message, arg);
        }
    }
}
