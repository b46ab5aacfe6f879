// The host's part of Unity for the console: it registers the scenes and resources, loads Title,
// runs frames, and turns commands into touches, swipes, native messages and looks at the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Play
{
    public static class Host
    {
        /// <summary>Objects that cover the screen while active: a tap touches the first of them
        /// instead of falling through (the game's help panel).</summary>
        public static readonly List<GameObject> Covers = new List<GameObject>();

        /// <summary>Starts the game on a clean world: screen size, device model, PlayerPrefs file.</summary>
        public static void Start(int width = 640, int height = 1136, string device = "Android Phone", string prefsPath = null, Action<string> output = null)
        {
            EngineHost.Reset();
            EngineHost.Output = output ?? Console.WriteLine;
            Screen.width = width;
            Screen.height = height;
            SystemInfo.deviceModel = device;
            if (prefsPath != null) PlayerPrefs.FilePath = prefsPath;
            Covers.Clear();
            UICamera.fallThrough = null;
            EngineHost.RegisterScene("Title", TitleScene.Build);
            EngineHost.RegisterScene("StageSelect", StageSelectScene.Build);
            EngineHost.RegisterScene("Load", LoadScene.Build);
            EngineHost.RegisterScene("Game", GameScene.Build);
            EngineHost.RegisterScene("Result", ResultScene.Build);
            AudioResources.Register();
            GamePrefabs.Register();
            EngineHost.LoadScene("Title");
            EngineHost.Frame();
        }

        /// <summary>Runs one command line; false for a line it does not know, or a click on no active object.</summary>
        public static bool Command(string line)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            string arg = words.Length > 1 ? words[1] : null;
            switch (words[0])
            {
                case "wait": Wait(float.Parse(arg ?? "1", CultureInfo.InvariantCulture)); return true;
                case "click": return Click(arg);
                case "tap": Tap(); return true;
                case "drag": Drag(float.Parse(arg ?? "100", CultureInfo.InvariantCulture), words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : 0); return true;
                case "swipe": Swipe(arg == "left" ? -1 : 1); return true;
                case "send" when words.Length >= 3: Send(words[1], words[2], string.Join(" ", words.Skip(3))); return true;
                case "background": EngineHost.Broadcast("OnApplicationPause", true); EngineHost.Frame(); return true;
                case "foreground": EngineHost.Broadcast("OnApplicationPause", false); EngineHost.Frame(); return true;
                case "look": EngineHost.Output(arg == null ? Look() : Look(arg)); return true;
                default: return false;
            }
        }

        public static void Wait(float seconds) => EngineHost.Run(seconds);

        /// <summary>Finds an active object by name.</summary>
        public static GameObject Find(string name) => GameObject.Find(name);

        /// <summary>Press, release and click on the active object NAME.</summary>
        public static bool Click(string name)
        {
            var go = Find(name);
            if (go == null) { EngineHost.Output("no active object " + name); return false; }
            Touch(go);
            return true;
        }

        static void Touch(GameObject go)
        {
            Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f);
            Input.Pressed = true;
            UICamera.Notify(go, "OnPress", true);
            EngineHost.Frame();
            Input.Pressed = false;
            UICamera.Notify(go, "OnPress", false);
            UICamera.Notify(go, "OnClick", null);
            EngineHost.Frame();
        }

        /// <summary>Press and release on the screen: a cover if one is up, else the fall-through catcher.</summary>
        public static void Tap() => Touch(Covers.FirstOrDefault(c => c && c.activeInHierarchy));

        /// <summary>Presses on the screen, moves dx pixels across (and dy up) over a few frames, releases.</summary>
        public static void Drag(float dx, float dy = 0)
        {
            const int steps = 10;
            Vector3 start = new Vector3(Screen.width / 2f, Screen.height / 3f);
            Input.mousePosition = start;
            Input.Pressed = true;
            UICamera.Notify(null, "OnPress", true);
            EngineHost.Frame();
            for (int i = 1; i <= steps; i++)
            {
                Input.mousePosition = start + new Vector3(dx * i / steps, dy * i / steps);
                UICamera.Notify(null, "OnDrag", new Vector2(dx / steps, dy / steps));
                EngineHost.Frame();
            }
            Input.Pressed = false;
            UICamera.Notify(null, "OnDragEnd", null);
            UICamera.Notify(null, "OnPress", false);
            EngineHost.Frame();
        }

        /// <summary>A quick drag of 200 pixels that LeanTouch reads as a swipe (direction -1 left, 1 right).</summary>
        public static void Swipe(int direction)
        {
            Vector3 start = new Vector3(Screen.width / 2f, Screen.height / 2f);
            Input.mousePosition = start;
            Input.Pressed = true;
            EngineHost.Frame();
            for (int i = 1; i <= 4; i++)
            {
                Input.mousePosition = start + new Vector3(direction * 50 * i, 0);
                EngineHost.Frame();
            }
            Input.Pressed = false;
            EngineHost.Frame();
        }

        /// <summary>A message from the native side (UnitySendMessage) to the object named.</summary>
        public static void Send(string objectName, string method, string arg)
        {
            var go = EngineHost.FindAny(objectName);
            if (go == null) { EngineHost.Output("no object " + objectName); return; }
            go.SendMessage(method, arg, SendMessageOptions.RequireReceiver);
            EngineHost.Frame();
        }

        /// <summary>The screen: scene, game state, labels, buttons, player position and distance.</summary>
        public static string Look()
        {
            var lines = new List<string> { "scene: " + Application.loadedLevelName };
            var game = UnityEngine.Object.FindObjectOfType<GameManager>();
            if (game != null) lines.Add("state: " + game.State);
            foreach (var label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)).Cast<UILabel>())
                if (label.enabled) lines.Add($"label {label.name}: {label.text.Replace("\n", " / ")}");
            var buttons = UnityEngine.Object.FindObjectsOfType(typeof(UIButton)).Cast<UIButton>().Select(b => b.name + (b.isEnabled ? "" : " (disabled)"));
            lines.Add("buttons: " + string.Join(", ", buttons));
            var player = UnityEngine.Object.FindObjectOfType<Player>();
            var map = UnityEngine.Object.FindObjectOfType<MapManager>();
            if (player != null && map != null && map.StageData != null)
                lines.Add($"player: {player.transform.position}, distance {Mathf.RoundToInt(map.GetDistancePer() * 100)}%");
            return string.Join("\n", lines);
        }

        /// <summary>One object: active or not, local position and scale, and the text or sprite it shows.</summary>
        public static string Look(string name)
        {
            var go = EngineHost.FindAny(name);
            if (go == null) return "no object " + name;
            string shows = go.GetComponent<UILabel>()?.text ?? go.GetComponent<UISprite>()?.spriteName;
            return $"{name}: {(go.activeInHierarchy ? "active" : "inactive")}, at {go.transform.localPosition}, scale {go.transform.localScale}"
                + (shows != null ? ", shows " + shows.Replace("\n", " / ") : "");
        }
    }
}
