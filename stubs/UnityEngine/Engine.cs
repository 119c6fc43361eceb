// Stand-in for Unity's engine (not Unity's code): its loop, input, screen, GUI, scene loading,
// saved preferences and the browser, written from the calls of the game's scripts and the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;

namespace UnityEngine {
    /// <summary>
    /// The engine's own loop, which the host drives one frame at a time.
    /// </summary>
    public static class Engine {
        /// <summary>
        /// The scene's objects, in the order they were made.
        /// </summary>
        public static readonly List<GameObject> live = new List<GameObject>();
        /// <summary>
        /// What makes each scene's objects, by the scene's name.
        /// </summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static string nextLevel;
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static GameObject hovered;
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Takes a template for Instantiate out of the scene, so it gets no messages.
        /// </summary>
        public static GameObject Prefab(GameObject template) {
            live.Remove(template);
            return template;
        }

        /// <summary>
        /// The old scene's objects go, the new one's are made, and all get Awake before any Start.
        /// </summary>
        public static void Load(string level) {
            live.Clear();
            touching.Clear();
            GUI.drawn.Clear();
            hovered = Input.mouseOver = null;
            scenes[level]();
            foreach (var o in live.ToList()) {
                Send(o, "Awake");
            }
            Console.WriteLine("loaded " + level);
        }

        public static void Frame() {
            Time.time += Time.deltaTime;
            for (int i = 0; i < live.Count; i++) {
                foreach (var script in live[i].components.OfType<MonoBehaviour>().Where(s => !s.started).ToList()) {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            var over = live.Contains(Input.mouseOver) ? Input.mouseOver : null;
            if (over != hovered) {
                if (hovered != null) Send(hovered, "OnMouseExit");
                if (over != null) Send(over, "OnMouseEnter");
                hovered = over;
            }
            if (over != null) Send(over, "OnMouseOver");
            foreach (var o in live.ToList()) {
                Send(o, "Update");
            }
            var colliders = live.SelectMany(o => o.components.OfType<Collider2D>()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++) {
                for (int j = i + 1; j < colliders.Count; j++) {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector3 p = a.transform.position, q = b.transform.position;
                    if (Math.Abs(p.x - q.x) * 2 < a.size.x + b.size.x && Math.Abs(p.y - q.y) * 2 < a.size.y + b.size.y) {
                        now.Add((a, b));
                        if (!touching.Contains((a, b))) {
                            Send(a.gameObject, "OnTriggerEnter2D", b);
                            Send(b.gameObject, "OnTriggerEnter2D", a);
                        }
                    }
                }
            }
            touching = now;
            Event.current = new Event {
                type = Input.buttonDown ? EventType.MouseDown : EventType.Repaint,
                mousePosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)
            };
            GUI.drawn.Clear();
            foreach (var o in live.ToList()) {
                Send(o, "OnGUI");
            }
            live.RemoveAll(doomed.Contains);
            doomed.Clear();
            Input.keyDown = null;
            Input.buttonDown = false;
            if (nextLevel != null) {
                var level = nextLevel;
                nextLevel = null;
                Load(level);
            }
        }

        /// <summary>
        /// Calls the message on each script of the object that has it, private or not, as Unity does.
        /// </summary>
        internal static void Send(GameObject target, string message, params object[] args) {
            foreach (var script in target.components.OfType<MonoBehaviour>().ToList()) {
                Call(script, message, args);
            }
        }

        private static void Call(MonoBehaviour script, string message, params object[] args) {
            var key = (script.GetType(), message);
            if (!messages.TryGetValue(key, out var method)) {
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public static class Time {
        public static float deltaTime => 1f / 60;
        public static float time { get; internal set; }
    }

    public enum KeyCode { A, D, LeftArrow, RightArrow }

    public static class Input {
        /// <summary>
        /// Set by the host for one frame: the key that went down and whether the mouse button did.
        /// </summary>
        public static KeyCode? keyDown;
        public static bool buttonDown;
        /// <summary>
        /// Set by the host: the object under the mouse, which Unity finds by a ray through its collider.
        /// </summary>
        public static GameObject mouseOver;
        /// <summary>
        /// In pixels, y from the bottom of the screen.
        /// </summary>
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) => keyDown == key;
        public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;
    }

    public static class Screen {
        public static int width => 800;
        public static int height => 600;
    }

    public static class Application {
        public static void LoadLevel(string name) {
            Engine.nextLevel = name;
        }

        /// <summary>
        /// Stands in for the browser.
        /// </summary>
        public static void OpenURL(string url) {
            Console.WriteLine("open " + url);
        }
    }

    public class WWW {
        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }

    /// <summary>
    /// Keeps its ints in a small file in the working folder, so they outlive a run.
    /// </summary>
    public static class PlayerPrefs {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, int> ints;

        private static Dictionary<string, int> Ints => ints ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Ints.GetValueOrDefault(key, defaultValue);

        public static void SetInt(string key, int value) {
            Ints[key] = value;
            File.WriteAllLines(FileName, Ints.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class GUIStyle {
    }

    public enum EventType { MouseDown, Repaint }

    public class Event {
        public static Event current;
        public EventType type;
        /// <summary>
        /// In pixels, y from the top of the screen.
        /// </summary>
        public Vector2 mousePosition;
    }

    /// <summary>
    /// Stands in for the renderer: records what the last frame drew, one line an item.
    /// </summary>
    public static class GUI {
        public static readonly List<string> drawn = new List<string>();

        public static void Label(Rect position, string text) {
            drawn.Add("label " + text + " at " + position);
        }

        public static void DrawTexture(Rect position, Texture image) {
            drawn.Add("texture " + image.name + " at " + position);
        }

        /// <summary>
        /// True in the frame in which a click lands in its rect.
        /// </summary>
        public static bool Button(Rect position, Texture image, GUIStyle style) {
            DrawTexture(position, image);
            return Event.current.type == EventType.MouseDown && position.Contains(Event.current.mousePosition);
        }
    }
}
