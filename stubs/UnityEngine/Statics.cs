// Stand-in for the Unity engine's static services (UnityEngine): time, maths, random numbers, logging,
// input, application, screen, PlayerPrefs, Resources, camera maths. Only what the scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's static services, with fixed values or values taken from Engine state set by
    /// the host.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get { return Engine.FrameTime; } }
        /// <summary>
        /// Returns the frame step, while Unity keeps a separate fixed physics step.
        /// </summary>
        public static float fixedDeltaTime { get { return Engine.FrameTime; } }
        public static float time { get { return (float)Engine.time; } }
    }

    public static class Mathf
    {
        /// <summary>Halves round to the even neighbour, as in Unity.</summary>
        public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
        public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        /// <summary>The maximum is exclusive.</summary>
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>The maximum is inclusive.</summary>
        public static float Range(float min, float max) { return min + (max - min) * (rng.Next(0, 16777217) / 16777216f); }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }

        internal static void Write(LogType type, object message, string stackTrace = "")
        {
            string text = message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture);
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.Report(text, stackTrace ?? "", type);
        }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        /// <summary>True during the frame after the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
    }

    public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        /// <summary>
        /// Platform and version are fixed here, while Unity reports the real player and build.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string version { get { return "1.0"; } }
        /// <summary>The save folder; the host and tests set it.</summary>
        public static string persistentDataPath { get; set; } = Path.GetFullPath("save");

        internal static void Report(string condition, string stackTrace, LogType type) { logMessageReceived?.Invoke(condition, stackTrace, type); }
        /// <summary>
        /// Only logs the address, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("open url: " + url); }
        public static void Quit() { Engine.quitRequested = true; }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            var op = new AsyncOperation { scene = levelName };
            if (Engine.HasScene(levelName)) Engine.asyncOps.Add(op);
            else Engine.RequestScene(levelName);
            return op;
        }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        /// <summary>
        /// The screen size is fixed at 1080x1920, while Unity reports the real display.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    /// <summary>Kept in &lt;persistentDataPath&gt;/playerprefs.json, written on every change.</summary>
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, JsonElement> values;

        static Dictionary<string, JsonElement> Values()
        {
            string file = Path.Combine(Application.persistentDataPath, "playerprefs.json");
            if (values == null || loadedFrom != file)
            {
                loadedFrom = file;
                values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new Dictionary<string, JsonElement>();
            }
            return values;
        }

        static void Set(string key, object value)
        {
            Values()[key] = JsonSerializer.SerializeToElement(value);
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(loadedFrom, JsonSerializer.Serialize(values));
        }

        public static bool HasKey(string key) { return Values().ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return Values().TryGetValue(key, out JsonElement v) ? v.GetInt32() : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value); }
    }

    public static class Resources
    {
        /// <summary>Reads &lt;app folder&gt;/Resources/&lt;path&gt;.json or .txt as a TextAsset; null when
        /// there is none.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            foreach (string ext in new[] { ".json", ".txt" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file) && systemTypeInstance == typeof(TextAsset))
                    return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }
    }

    /// <summary>An orthographic camera over the 1080x1920 screen.</summary>
    public class Camera : Behaviour
    {
        static readonly List<Camera> cameras = new List<Camera>();
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public Camera() { cameras.Add(this); }

        public static Camera main
        {
            get { cameras.RemoveAll(c => c == null); return cameras.Count > 0 ? cameras[0] : null; }
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float pixelsPerUnit = Screen.height / (2f * orthographicSize);
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) * pixelsPerUnit + Screen.width / 2f, (p.y - c.y) * pixelsPerUnit + Screen.height / 2f, p.z - c.z);
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>The canvas covers the screen with its centre as origin.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Ignores the rectangle and the camera and always returns true, while Unity maps the
            // point through both.
            localPoint = new Vector2(screenPoint.x - Screen.width / 2f, screenPoint.y - Screen.height / 2f);
            return true;
        }
    }
}
