// Stand-in for the Unity engine's device side (Unity 4 API): time, input fed by the example, the
// screen, the application (levels, URLs, save folder), PlayerPrefs kept in a file, Resources read
// from the XML copied beside the program, vibration, and the Android activity, which prints the
// calls it gets (ads are not rebuilt). Written for this project; not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float timeScale = 1f;
        public static float time { get { return (float)now; } }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { Escape, F12 }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static Touch? held;

        /// <summary>The tilt, set by the example as the device's sensor would.</summary>
        public static Vector3 acceleration { get; set; }

        public static int touchCount { get { return held.HasValue ? 1 : 0; } }

        public static Touch GetTouch(int index)
        {
            return held.Value;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key);
        }

        /// <summary>A key goes down in the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        /// <summary>A finger held at that screen point until released with null.</summary>
        public static void Hold(Vector2? position)
        {
            held = position.HasValue ? new Touch { position = position.Value } : (Touch?)null;
        }

        internal static void EndFrame()
        {
            pressed.Clear();
        }
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 480;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum RuntimePlatform { Android }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int targetFrameRate;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        /// <summary>Set once Quit is called; the example stops then.</summary>
        public static bool hasQuit { get; private set; }

        /// <summary>The folder in the setting PERSISTENT_DATA_PATH, else "saves" under the current directory.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                path = string.IsNullOrEmpty(path) ? Path.Combine(Directory.GetCurrentDirectory(), "saves") : path;
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>The scene changes at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            PlayerLoop.pending = name;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("[url] " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("[quit]");
            hasQuit = true;
        }
    }

    /// <summary>Kept as JSON in PlayerPrefs.json in persistentDataPath, read and written on each call.</summary>
    public static class PlayerPrefs
    {
        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Dictionary<string, string> Read()
        {
            return File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
        }

        private static void Write(string key, string value)
        {
            Dictionary<string, string> prefs = Read();
            if (value == null) prefs.Remove(key);
            else prefs[key] = value;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }

        public static bool HasKey(string key) { return Read().ContainsKey(key); }
        public static void DeleteKey(string key) { Write(key, null); }
        public static void SetString(string key, string value) { Write(key, value); }
        public static void SetInt(string key, int value) { Write(key, value.ToString()); }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Read().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return int.Parse(GetString(key, defaultValue.ToString()));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/&lt;path&gt;.xml beside the program; null when there is none.</summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = path } : null;
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Console.WriteLine("[vibrate]");
        }
    }

    /// <summary>The game's Android activity: prints each call; answers GetLanguage from LANG.</summary>
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("[android] " + methodName + (args.Length > 0 ? " " + string.Join(" ", args) : ""));
        }

        public T Call<T>(string methodName, params object[] args)
        {
            string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
            return methodName == "GetLanguage" ? (T)(object)lang.Substring(0, Math.Min(2, lang.Length)) : default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new()
        {
            return new T();
        }
    }
}
