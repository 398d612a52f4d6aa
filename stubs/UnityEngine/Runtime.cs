// Stand-in for the Unity engine (UnityEngine): time, input, logging, PlayerPrefs and the inspector
// attributes. Only the members that the game's scripts call; the host sets the input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public static class Time
    {
        /// <summary>
        /// The fixed step in FixedUpdate and physics messages, the frame's length in Update.
        /// </summary>
        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }
    }

    public static class Application
    {
        /// <summary>
        /// Frames last 1/targetFrameRate s; 60 frames a second when unset.
        /// </summary>
        public static int targetFrameRate = -1;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    public enum TouchPhase
    {
        Began,
        Stationary,
        Ended
    }

    public struct Touch
    {
        public int fingerId;
        public TouchPhase phase;
    }

    /// <summary>
    /// The host holds mouse button 0 or one finger down; the release shows for one frame.
    /// </summary>
    public static class Input
    {
        public static bool mouseHeld;
        public static bool fingerDown;
        static bool mouseWasHeld;
        static bool fingerWasDown;

        public static int touchCount
        {
            get { return fingerDown || fingerWasDown ? 1 : 0; }
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseHeld;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseWasHeld && !mouseHeld;
        }

        public static Touch GetTouch(int index)
        {
            return new Touch { phase = !fingerDown ? TouchPhase.Ended : fingerWasDown ? TouchPhase.Stationary : TouchPhase.Began };
        }

        internal static void EndFrame()
        {
            mouseWasHeld = mouseHeld;
            fingerWasDown = fingerDown;
        }
    }

    /// <summary>
    /// Kept in a plain text file of "key=value" lines that the host names, written at each change;
    /// in memory when none is named.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        public static void Open(string path)
        {
            values.Clear();
            file = path;
            if (path != null && File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int split = line.IndexOf('=');
                    if (split > 0)
                    {
                        values[line.Substring(0, split)] = line.Substring(split + 1);
                    }
                }
            }
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out string value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int number) ? number : 0;
        }

        public static float GetFloat(string key)
        {
            return values.TryGetValue(key, out string value) && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float number) ? number : 0f;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        static void Set(string key, string value)
        {
            values[key] = value;
            if (file != null)
            {
                File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
            }
        }
    }
}
