// Stand-in for the Unity engine, written from this project's calls: the application, the log,
// game time, player preferences saved to a file, quality and audio settings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static LogCallback logCallback;
        internal static bool quitRequested;

        public static string loadedLevelName { get; internal set; }

        /// <summary>
        /// The scene is loaded at the end of the frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Engine.levelToLoad = name;
        }

        public static void Quit()
        {
            quitRequested = true;
        }

        /// <summary>
        /// Only one callback is kept; null removes it.
        /// </summary>
        public static void RegisterLogCallback(LogCallback handler)
        {
            logCallback = handler;
        }
    }

    public static class Debug
    {
        internal static void Write(string message, string stackTrace, LogType type)
        {
            Console.WriteLine(type + ": " + message);
            if (Application.logCallback != null)
                Application.logCallback(message, stackTrace, type);
        }

        public static void Log(object message)
        {
            // Unity logs "Null" for a null message; this stub calls ToString on it and throws
            // NullReferenceException.
            Write(message.ToString(), Environment.StackTrace, LogType.Log);
        }

        public static void LogError(object message)
        {
            Write(message.ToString(), Environment.StackTrace, LogType.Error);
        }
    }

    /// <summary>
    /// Each frame lasts 0.02 seconds of game time, scaled by timeScale.
    /// </summary>
    public static class Time
    {
        private static double _time;

        public static float time { get { return (float)_time; } }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// Unity keeps fixedDeltaTime as its own settable step, 0.02 by default and not changed by
        /// timeScale; here it is read-only and equals the scaled deltaTime.
        /// </summary>
        public static float fixedDeltaTime { get { return deltaTime; } }
        public static float timeScale { get; set; }

        static Time()
        {
            timeScale = 1f;
        }

        internal static void Advance()
        {
            // Unity measures deltaTime from the real time a frame took; this stub always uses the
            // fixed step.
            deltaTime = 0.02f * timeScale;
            _time += deltaTime;
        }
    }

    /// <summary>
    /// Kept in the file named by the environment variable PLAYERPREFS_FILE, else PlayerPrefs.txt
    /// in the working folder; read on first use, written by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> _prefs;

        private static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; }
        }

        private static Dictionary<string, object> Prefs
        {
            get
            {
                if (_prefs != null)
                    return _prefs;
                _prefs = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                {
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] parts = line.Split(new char[] { '\t' }, 3);
                        if (parts.Length < 3)
                            continue;
                        if (parts[0] == "int")
                            _prefs[parts[1]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                        else if (parts[0] == "float")
                            _prefs[parts[1]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
                        else
                            _prefs[parts[1]] = parts[2];
                    }
                }
                return _prefs;
            }
        }

        private static T Get<T>(string key, T defaultValue)
        {
            object value;
            return Prefs.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Prefs[key] = value; }
        public static void SetFloat(string key, float value) { Prefs[key] = value; }
        public static void SetString(string key, string value) { Prefs[key] = value; }

        /// <summary>
        /// Only this call writes the file; Unity also saves preferences when the application quits.
        /// </summary>
        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pref in Prefs)
            {
                string kind = pref.Value is int ? "int" : pref.Value is float ? "float" : "string";
                lines.Add(kind + "\t" + pref.Key + "\t" + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(FilePath, lines);
        }
    }

    public enum QualityLevel
    {
        Fastest,
        Fast,
        Simple,
        Good,
        Beautiful,
        Fantastic
    }

    public static class QualitySettings
    {
        public static QualityLevel currentLevel { get; set; }
    }

    public static class AudioListener
    {
        public static float volume { get; set; }

        static AudioListener()
        {
            volume = 1f;
        }
    }
}
