// Plain stand-in for the Unity engine (not Unity's code): time, input fed by the host, logging,
// the application, prefs saved to a file, resources read from Resources folders, assets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = EngineHost.FrameTime;
            deltaTime = EngineHost.FrameTime * timeScale;
            time += deltaTime;
            unscaledTime += unscaledDeltaTime;
            realtimeSinceStartup += unscaledDeltaTime;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public int tapCount;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> holding = new HashSet<KeyCode>();
        static readonly List<Touch> queuedTouches = new List<Touch>();
        static Touch[] touchList = new Touch[0];
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;

        internal static void Press(KeyCode key) { queued.Add(key); }
        internal static void AddTouch(Vector2 position, TouchPhase phase)
        {
            queuedTouches.Add(new Touch { position = position, phase = phase, tapCount = 1 });
            mousePosition = position;
        }
        internal static void Clear() { holding.Clear(); queued.Clear(); down.Clear(); held.Clear(); up.Clear(); queuedTouches.Clear(); axes.Clear(); touchList = new Touch[0]; }

        internal static void BeginFrame()
        {
            foreach (KeyCode k in queued) { down.Add(k); held.Add(k); }
            foreach (KeyCode k in holding) held.Add(k);
            queued.Clear();
            touchList = queuedTouches.ToArray();
            queuedTouches.Clear();
        }
        internal static void EndFrame()
        {
            up.Clear();
            foreach (KeyCode k in held) if (!holding.Contains(k)) up.Add(k);
            held.Clear();
            down.Clear();
        }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        static KeyCode Parse(string key)
        {
            KeyCode k;
            return Enum.TryParse(key, true, out k) ? k : KeyCode.None;
        }
        public static int touchCount { get { return touchList.Length; } }
        public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
        public static Touch GetTouch(int index) { return touchList[index]; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2,
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        /// <summary>Where logs go; the host may redirect them.</summary>
        public static Action<LogType, string> Sink = (type, text) => Console.WriteLine(type == LogType.Log ? text : "[" + type + "] " + text);

        public static void Log(object message) { Sink(LogType.Log, Text(message)); }
        public static void LogWarning(object message) { Sink(LogType.Warning, Text(message)); }
        public static void LogError(object message) { Sink(LogType.Error, Text(message)); }
        public static void LogException(Exception ex) { Sink(LogType.Exception, ex.ToString()); }
        /// <summary>
        /// Does nothing in this stub, while Unity's Debug.Break pauses the editor.
        /// </summary>
        public static void Break() { }
        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        public static RuntimePlatform platform { get { return EngineHost.Platform; } }
        /// <summary>
        /// Always false here, while Unity gives true when running inside the editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        /// <summary>
        /// Always true here, while Unity gives false in edit mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static string loadedLevelName { get { return Engine.loadedScene; } }

        /// <summary>The folder searched for Resources folders: beside the program.</summary>
        public static string dataPath = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>Where the prefs file lives; GAME_DATA_DIR sets it, else a folder in the user's home.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "snowboard");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static void LoadLevel(string name) { Engine.sceneToLoad = name; }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadAsync(name); }
        public static void Quit()
        {
            PlayerPrefs.Save();
            EngineHost.OnQuit();
        }
    }

    /// <summary>A scene load that takes EngineHost.LoadFrames frames.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        internal int framesLeft;
        public bool isDone { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 unless code assigns them. Unity reports the real display size
        /// through read-only properties.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    /// <summary>A real store of preferences, saved to a file in Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null) Load();
                return values;
            }
        }

        /// <summary>Reads the prefs file again, dropping what was not saved.</summary>
        public static void Load()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
            {
                string[] parts = line.Split(new[] { '\t' }, 3);
                if (parts.Length < 3) continue;
                string key = Unescape(parts[1]), val = Unescape(parts[2]);
                if (parts[0] == "i") values[key] = int.Parse(val, CultureInfo.InvariantCulture);
                else if (parts[0] == "f") values[key] = float.Parse(val, CultureInfo.InvariantCulture);
                else values[key] = val;
            }
        }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string val = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(val)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
    }

    /// <summary>Reads files under every folder named Resources below Application.dataPath.</summary>
    public static class Resources
    {
        static List<string> roots;
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly string[] textExtensions = { ".txt", ".xml", ".bytes", ".json", ".csv", ".html", ".htm", ".yaml" };

        static List<string> Roots
        {
            get
            {
                if (roots == null)
                {
                    roots = new List<string>();
                    if (Directory.Exists(Application.dataPath))
                        foreach (string dir in Directory.GetDirectories(Application.dataPath, "Resources", SearchOption.AllDirectories))
                            roots.Add(dir);
                }
                return roots;
            }
        }

        static string FindFile(string path)
        {
            foreach (string root in Roots)
            {
                string full = Path.Combine(root, path.Replace('/', Path.DirectorySeparatorChar));
                string dir = Path.GetDirectoryName(full);
                if (!Directory.Exists(dir)) continue;
                foreach (string file in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
                    if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(full)) return file;
            }
            return null;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            Object o;
            string key = type.Name + ":" + path;
            if (loaded.TryGetValue(key, out o) && o) return o;
            string file = FindFile(path);
            if (file != null && Array.IndexOf(textExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0 && type.IsAssignableFrom(typeof(TextAsset)))
                o = new TextAsset(File.ReadAllText(file, Encoding.UTF8)) { name = Path.GetFileName(path) };
            else if (type == typeof(Object) || type == typeof(GameObject))
            {
                // A prefab with no file is a blank placeholder (missing art).
                o = EngineHost.CreatePrefab(Path.GetFileName(path));
                EngineHost.DressResource(path, (GameObject)o);
            }
            else if (!type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
            {
                o = (Object)Activator.CreateInstance(type);
                o.name = Path.GetFileName(path);
            }
            loaded[key] = o;
            return o;
        }
        /// <summary>
        /// Gives at most the single object that Load finds at the path, while Unity's LoadAll
        /// returns every matching asset in the folder at that path.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object { T o = Load<T>(path); return o == null ? new T[0] : new[] { o }; }
    }

    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset() : this("") { }
        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
        public override string ToString() { return content; }
    }

    public class Texture : Object
    {
        /// <summary>
        /// Returns the object's instance id rather than a graphics handle, unlike Unity, which
        /// returns the native texture id.
        /// </summary>
        public int GetNativeTextureID() { return instanceId; }
    }
    public class Texture2D : Texture
    {
        public Texture2D() { }
        /// <summary>
        /// The width and height are ignored, while Unity creates a texture of that size.
        /// </summary>
        public Texture2D(int width, int height) { }
    }
    public class Sprite : Object { }
    public class Shader : Object
    {
        /// <summary>
        /// Always returns a new shader with the given name, while Unity's Shader.Find returns null
        /// for a shader it does not have.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }
    public class Material : Object
    {
        public Texture mainTexture;
        public Material() { }
        /// <summary>
        /// The shader argument is ignored, while Unity builds the material from it.
        /// </summary>
        public Material(Shader shader) { }
    }
}
