// Stand-in for Unity's static services: Time, Input, PlayerPrefs (kept in a file under
// persistentDataPath), Application (persistentDataPath and version are settings), Screen,
// QualitySettings, Debug (standard error), Resources (blank placeholder assets) and the Inspector
// attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine.Host;

namespace UnityEngine
{
    public static class Time
    {
        internal const float frame_length = 0.02f;

        public static float timeScale { get; set; } = 1.0f;
        /// <summary>
        /// A fixed 0.02 s frame times timeScale, unlike Unity, where deltaTime is the measured
        /// length of the last frame, scaled.
        /// </summary>
        public static float deltaTime { get { return frame_length * timeScale; } }
        public static int frameCount { get { return Engine.Frame; } }
    }

    public static class Input
    {
        internal static int touches;
        internal static readonly HashSet<string> keys_down = new HashSet<string>();

        public static int touchCount { get { return touches; } }

        /// <summary>
        /// An unknown key name gives false in this stub, unlike Unity, which throws an
        /// ArgumentException.
        /// </summary>
        public static bool GetKeyDown(string name)
        {
            return keys_down.Contains(name);
        }
    }

    public static class PlayerPrefs
    {
        static string loaded_from;
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        static void Load()
        {
            if (loaded_from == FilePath)
                return;
            loaded_from = FilePath;
            values.Clear();
            if (!File.Exists(FilePath))
                return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0)
                    values[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        }

        /// <summary>
        /// Writes the whole file on every Set, unlike Unity, which writes PlayerPrefs to disk on
        /// PlayerPrefs.Save or when the application quits.
        /// </summary>
        static void Set(string key, string value)
        {
            Load();
            values[key] = value;
            var lines = new List<string>();
            foreach (var pair in values)
                lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }

        internal static void Forget()
        {
            loaded_from = null;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            Load();
            return values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key, float defaultValue = 0.0f)
        {
            Load();
            return values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value.ToString("R", CultureInfo.InvariantCulture));
        }
    }

    public static class Application
    {
        /// <summary>The setting UNITY_PERSISTENT_DATA_PATH, else a folder under the user's home.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "unity-standin");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>The setting UNITY_APP_VERSION, else "1.0".</summary>
        public static string version
        {
            get
            {
                string v = Environment.GetEnvironmentVariable("UNITY_APP_VERSION");
                return string.IsNullOrEmpty(v) ? "1.0" : v;
            }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine("log: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("error: " + message);
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Every path gives a blank placeholder asset named by the path.</summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            string key = typeof(T).Name + ":" + path;
            if (!assets.TryGetValue(key, out Object asset))
                assets[key] = asset = new T { name = path };
            return (T)asset;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public readonly float min, max;

        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }
}
