// Stand-ins for Unity's small engine services: Debug, Resources (what the host registered under a
// path), PlayerPrefs (kept in a file, as on a device), Screen, Application, SystemInfo, Input
// (touches and axes the host sets), Sprite, Canvas and the audio classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    public static class Debug
    {
        private class Logger : ILogger
        {
            public bool logEnabled { get; set; } = true;
        }

        public static readonly ILogger unityLogger = new Logger();

        /// <summary>Where Log writes; the host points it at standard output.</summary>
        public static Action<string> sink = s => Console.WriteLine(s);

        public static void Log(object message) { if (unityLogger.logEnabled) sink("[log] " + message); }
        /// <summary>
        /// This writes even when unityLogger.logEnabled is false, unlike Unity, where a disabled
        /// logger drops exceptions as well as plain logs.
        /// </summary>
        public static void LogException(Exception e) { sink("[exception] " + e); }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Makes an object loadable under a path, as a file under Resources/ would be.</summary>
        public static void Register(string path, Object asset) { assets[path] = asset; }

        public static Object Load(string path)
        {
            Object asset;
            return assets.TryGetValue(path, out asset) ? asset : null;
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        /// <summary>The device's file: $UNITY_PLAYERPREFS, else playerprefs.json in the user's data folder.</summary>
        public static string FilePath
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
                if (!string.IsNullOrEmpty(env)) return env;
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GameHall", "playerprefs.json");
            }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        /// <summary>Drops what is held in memory, so the next read comes from the file again.</summary>
        public static void Reload() { values = null; }

        public static void Save()
        {
            string dir = Path.GetDirectoryName(FilePath);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        private static void Set(string key, string value) { Values[key] = value; Save(); }

        public static void DeleteAll() { Values.Clear(); Save(); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Set(key, value); }
        /// <summary>
        /// All values are kept as text, so a key set with SetString reads back through GetInt when
        /// it parses; Unity keeps ints and strings apart and gives the default here.
        /// </summary>
        public static int GetInt(string key, int defaultValue) { int i; return int.TryParse(GetString(key, null), out i) ? i : defaultValue; }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;

        static Screen()
        {
            PlayerLoop.onReset += () => { sleepTimeout = SleepTimeout.SystemSetting; orientation = ScreenOrientation.Portrait; };
        }
    }

    public static class Application
    {
        public static string version = "1.0.0";
        public static bool runInBackground;

        static Application() { PlayerLoop.onReset += () => runInBackground = false; }

    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier = "device-0001";
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public enum KeyCode { None, Space = 32, Escape = 27, Return = 13, Mouse0 = 323 }

    public static class Input
    {
        private static Touch[] current = new Touch[0];
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static bool multiTouchEnabled;
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
        public static int touchCount { get { return current.Length; } }
        /// <summary>
        /// An axis the host has not set reads 0 here, while Unity throws an ArgumentException for
        /// an axis the Input Manager does not define.
        /// </summary>
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
        /// <summary>
        /// This stays true until the next Set call, unlike Unity, where GetKeyUp is true only in
        /// the frame the key was released.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

        /// <summary>The host's part: the touches, axes and released keys of the next frames.</summary>
        public static void Set(Touch[] touchList, Dictionary<string, float> axisValues, params KeyCode[] released)
        {
            current = touchList ?? new Touch[0];
            axes.Clear();
            if (axisValues != null) foreach (KeyValuePair<string, float> p in axisValues) axes[p.Key] = p.Value;
            keysUp.Clear();
            foreach (KeyCode k in released) keysUp.Add(k);
        }
    }

    /// <summary>A picture; the host makes blank ones named after what the code looks up.</summary>
    public class Sprite : Object
    {
        public Sprite() { }
        public Sprite(string name) { this.name = name; }

        public Texture2D texture { get; private set; }

        /// <summary>
        /// rect and pivot are ignored in this stub, unlike Unity, which cuts the sprite out of the
        /// texture at rect.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor = 1f;
    }

    /// <summary>A sound; the host makes silent ones named after what the code looks up.</summary>
    public class AudioClip : Object
    {
        [SerializeField] private float m_Length = 1f;

        public float length { get { return m_Length; } }

        public static AudioClip Create(string name, float length)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.m_Length = length;
            return clip;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool loop;
        [NonSerialized] private float endsAt = -1;

        public static Action<AudioSource, AudioClip> onPlay;

        public bool isPlaying { get { return endsAt >= 0 && (loop || Time.time < endsAt); } }

        public void Play()
        {
            if (clip == null) return;
            endsAt = Time.time + clip.length;
            onPlay?.Invoke(this, clip);
        }

        public void Stop() { endsAt = -1; }
    }
}
