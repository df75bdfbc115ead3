// Stand-in for the game engine: Application, Time, Input, Screen, PlayerPrefs, Debug, Resources and small settings types.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

    public enum SystemLanguage { ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }

    public static class Application
    {
        /// <summary>
        /// Always reports Android whatever the host is, unlike Unity, which gives the platform the
        /// player runs on, so code that branches on platform only takes its Android path here.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static int targetFrameRate { get; set; } = -1;

        public static SystemLanguage systemLanguage
        {
            get
            {
                var c = CultureInfo.CurrentUICulture;
                if (c.TwoLetterISOLanguageName != "zh") return SystemLanguage.Unknown;
                string n = c.Name;
                return n.Contains("Hant") || n.EndsWith("TW") || n.EndsWith("HK") || n.EndsWith("MO") || n == "zh-CHT"
                    ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
            }
        }

        /// <summary>
        /// Writes the address to the console instead of asking the system to open it, as Unity
        /// does.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine(url);
        public static void Quit() => Engine.QuitRequested = true;

        // a blank 1x1 image
        public static void CaptureScreenshot(string filename) => File.WriteAllBytes(filename, Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
    }

    public static class Time
    {
        static float scale = 1f;
        internal static double timeD, realD;
        internal static int frameCount;
        internal static bool inFixed;
        static float delta;
        public static float deltaTime { get => inFixed ? fixedDeltaTime : delta; private set => delta = value; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time => (float)timeD;
        public static float timeScale
        {
            get => scale;
            set { if (value < 0) throw new ArgumentException("timeScale can't be negative"); scale = value; }
        }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * scale;
            timeD += deltaTime;
            realD += dt;
        }
    }

    public static class Input
    {
        internal static bool pending;
        static bool down, wasDown;
        internal static void Advance() { wasDown = down; down = pending; }
        /// <summary>
        /// Only button 0 is modelled, driven by the single pending flag, so any other button index
        /// is always false and touchCount never exceeds one, while Unity reports the other mouse
        /// buttons and several touches.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && down;
        public static bool GetMouseButtonDown(int button) => button == 0 && down && !wasDown;
        public static int touchCount => down ? 1 : 0; // one pointer only
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public static class Physics
    {
        public static int defaultSolverIterations { get; set; } = 6;
    }

    public static class LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }, { "Block", 8 }
        };
        public static int NameToLayer(string layerName) => layers.TryGetValue(layerName, out var l) ? l : -1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message == null ? "Null" : message.ToString());
    }

    public static class Resources
    {
        /// <summary>
        /// Ignores the requested type and never returns null: it builds a new AudioClip named after
        /// the last path segment even when no such resource exists, where Unity returns null for a
        /// missing asset.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance) => new AudioClip { name = Path.GetFileName(path) };
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is string f && f.Length > 0 ? f : "playerprefs.txt";

        static Dictionary<string, object> Values
        {
            get { if (values == null) Reload(); return values; }
        }

        // one key a line: type (i, f, s), tab, key, tab, value; tabs, newlines and backslashes escaped
        internal static void Reload()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            foreach (var line in File.ReadAllLines(FilePath))
            {
                var p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Unescape(p[1]), v = Unescape(p[2]);
                if (p[0] == "i" && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i)) values[key] = i;
                else if (p[0] == "f" && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f)) values[key] = f;
                else if (p[0] == "s") values[key] = v;
            }
        }

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in Values)
            {
                string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(t).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            var dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, sb.ToString());
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void DeleteAll() => Values.Clear();
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value ?? "";
    }

    public class AsyncOperation
    {
        readonly string scene;
        internal AsyncOperation(string scene) { this.scene = scene; }
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; private set; }
        public float progress { get; private set; }

        // once a frame: loaded (0.9) at the first frame, activated at a later frame once allowed
        internal void Tick()
        {
            if (isDone) return;
            if (progress < 0.9f) { progress = 0.9f; return; }
            if (!allowSceneActivation) return;
            Engine.loads.Remove(this);
            Engine.LoadScene(scene);
            progress = 1f;
            isDone = true;
        }
    }

    public enum TextAnchor { UpperLeft = 0 }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
    }

    public static class GUI
    {
        /// <summary>
        /// Draws nothing, unlike Unity, where this renders the text during OnGUI.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation(sceneName);
            Engine.loads.Add(op);
            return op;
        }
    }
}
