// Stand-in for the rest of the UnityEngine API the game calls: Time, Input, Screen, Debug,
// Resources (tables read from Resources/ beside the build; sprites and clips are blank
// placeholders, there is no renderer and no art), PlayerPrefs (kept in a file), Physics2D's point
// test, audio (no sound), the Android bridge (logs each call), attributes, WaitForSeconds and
// SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { None, Space, Escape, Home }

    /// <summary>What the host set for the current frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        /// <summary>Mouse button 0 held this frame (the host sets it).</summary>
        public static bool mouseHeld;
        static bool lastHeld;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static void PressKey(KeyCode key) => keys.Add(key);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseHeld && !lastHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && !mouseHeld && lastHeld;
        internal static void EndFrame() { keys.Clear(); lastHeld = mouseHeld; }
    }

    public static class Screen
    {
        public static int width = 720;
        public static int height = 1280;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("ERROR " + message);
        public static void Break() { }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object
    {
        public Rect rect = new Rect(0, 0, 100, 100);
    }

    public class AudioClip : Object { }

    public static class Resources
    {
        /// <summary>The folder that holds Resources/ (beside the build).</summary>
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(TextAsset))
            {
                foreach (string ext in new[] { ".json", ".txt" })
                {
                    string file = Path.Combine(root, path + ext);
                    if (File.Exists(file)) return (T)(Object)new TextAsset { name = path, text = File.ReadAllText(file) };
                }
                return null;
            }
            var placeholder = (T)Activator.CreateInstance(typeof(T));
            placeholder.name = path;
            return placeholder;
        }
    }

    /// <summary>Kept in a JSON file, so that a second start finds the values.</summary>
    public static class PlayerPrefs
    {
        /// <summary>The file: PLAYERPREFS_FILE, else game.prefs.json in the working folder.</summary>
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "game.prefs.json";
        static string loadedFrom;
        static Dictionary<string, JsonElement> values;

        static Dictionary<string, JsonElement> Values()
        {
            if (loadedFrom != path)
            {
                loadedFrom = path;
                values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) : new Dictionary<string, JsonElement>();
            }
            return values;
        }

        static void Set(string key, object value)
        {
            Values()[key] = JsonSerializer.SerializeToElement(value);
            File.WriteAllText(path, JsonSerializer.Serialize(values));
        }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue) => Values().TryGetValue(key, out var v) ? v.GetInt32() : defaultValue;
        public static float GetFloat(string key, float defaultValue) => Values().TryGetValue(key, out var v) ? v.GetSingle() : defaultValue;
        public static string GetString(string key, string defaultValue) => Values().TryGetValue(key, out var v) ? v.GetString() : defaultValue;
        public static void DeleteAll()
        {
            Values().Clear();
            File.WriteAllText(path, "{}");
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(100, 100);
    }

    public static class Physics2D
    {
        /// <summary>The active collider whose box holds the point; the last one in hierarchy order is on top.</summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            Collider2D hit = null;
            foreach (var go in Engine.roots.ToList())
                foreach (var box in go.GetComponentsInChildren<BoxCollider2D>())
                {
                    Vector3 c = box.transform.position, s = box.transform.lossyScale;
                    if (box.enabled && Math.Abs(point.x - c.x) <= box.size.x * Math.Abs(s.x) / 2 && Math.Abs(point.y - c.y) <= box.size.y * Math.Abs(s.y) / 2)
                        hit = box;
                }
            return hit;
        }
    }

    /// <summary>No sound here: a source keeps its clip and volume; playing makes no sound.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public void Play() { }
        public void Stop() { }
    }

    /// <summary>The Android device: there is none here, so each call is logged.</summary>
    public class AndroidJavaObject
    {
        protected readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        public void Call(string method, params object[] args) => Debug.Log("Android " + className + "." + method + "(" + string.Join(", ", args) + ")");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        public T GetStatic<T>(string field) where T : AndroidJavaObject => (T)Activator.CreateInstance(typeof(T), className + "." + field);
    }

    public abstract class PropertyAttribute : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame the old scene goes and the host builds the named one.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
