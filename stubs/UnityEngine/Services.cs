// Stand-in for Unity's static services: Time, Application, Debug, Input, PlayerPrefs, Resources,
// Screen and GUI. Only the members that the game calls; they behave as Unity's do where the game
// depends on it, and draw nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// This gives the raw deltaTime unsmoothed, unlike Unity, which averages it over recent
        /// frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float time { get { return (float)Engine.time; } }
        public static float timeScale = 1f;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static int targetFrameRate;
        public static string persistentDataPath { get { return Engine.DataPath.Replace('\\', '/') + "/files"; } }
        /// <summary>
        /// This always reports a local network, whatever the machine's real connection, unlike
        /// Unity, which reports the actual state.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static void LoadLevel(string name) { Request(name, null); }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            return Request(name, op) ? op : null;
        }

        static bool Request(string name, AsyncOperation op)
        {
            if (!Engine.HasScene(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return false;
            }
            Engine.RequestScene(name, op);
            return true;
        }

        /// <summary>
        /// The URL is only written to the log, whereas Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// This is always false here, while Unity gives true in the editor and in development
        /// builds.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }
        public static void Log(object message) { Write(message); }
        public static void LogWarning(object message) { Write("Warning: " + message); }
        public static void LogError(object message) { Write("Error: " + message); }
        public static void LogException(Exception e) { Write("Exception: " + e); }

        static StreamWriter file;
        static string filePath;

        static void Write(object message)
        {
            string line = message == null ? "Null" : message.ToString();
            Engine.Log.Add(line);
            if (Engine.DataPath == null) return;
            string path = Path.Combine(Engine.DataPath, "Player.log");
            if (path != filePath)
            {
                file?.Dispose();
                file = new StreamWriter(path, false) { AutoFlush = true };
                filePath = path;
            }
            file.WriteLine(line);
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public int fingerId;
    }

    public enum KeyCode { None, Escape, K, Space, Return }

    public static class Input
    {
        static Touch[] current = new Touch[0];
        static HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>The player's `tap`: a touch that begins in the next frame.</summary>
        public static void QueueTap() { Engine.pendingTouches++; }
        /// <summary>The player's `key NAME`: the key goes down in the next frame.</summary>
        public static void QueueKey(KeyCode key) { Engine.pendingKeys.Add(key); }

        internal static void BeginFrame()
        {
            current = Enumerable.Range(0, Engine.pendingTouches).Select(i => new Touch { phase = TouchPhase.Began, fingerId = i }).ToArray();
            down = new HashSet<KeyCode>(Engine.pendingKeys);
            Engine.pendingTouches = 0;
            Engine.pendingKeys.Clear();
        }

        public static Touch[] touches { get { return current; } }
        public static int touchCount { get { return current.Length; } }
        public static Touch GetTouch(int index) { return current[index]; }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// The mouse position is always the origin here, unlike Unity, which reports the pointer's
        /// position.
        /// </summary>
        public static Vector3 mousePosition { get { return Vector3.zero; } }
    }

    /// <summary>Kept in a file in the data folder, written on every change.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string FilePath { get { return Path.Combine(Engine.DataPath, "PlayerPrefs.txt"); } }

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        }

        static void Save() { File.WriteAllLines(FilePath, values.Select(p => p.Key + "\t" + p.Value)); }

        public static void SetString(string key, string value) { values[key] = value; Save(); }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out string v) ? v : defaultValue; }
        /// <summary>
        /// Values are stored as strings, so a key set with SetString("5") reads back as 5 here.
        /// Unity keeps ints and strings apart and would return the default in that case.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public TextAsset(byte[] bytes) { this.bytes = bytes; }
        /// <summary>A table file beside the program, given to a script's TextAsset field.</summary>
        public static TextAsset FromFile(string relativePath)
        {
            return new TextAsset(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, relativePath))) { name = Path.GetFileNameWithoutExtension(relativePath) };
        }
    }

    public static class Resources
    {
        /// <summary>The file Resources/PATH.* beside the program, as a TextAsset.</summary>
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
            return file == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 720 by 1280 here, unlike Unity, which reports the real
        /// display.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight }

    public class GUIStyleState { public Color textColor; }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) { }
    }
}
