// Stands in for the Unity engine: time, input, screen, prefs, application, resources, random and the console.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        internal static float time { get; set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static Touch[] current = new Touch[0];
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
        public static int touchCount { get { return current.Length; } }
        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= current.Length) throw new ArgumentException("Index out of bounds.");
            return current[index];
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
    }

    // Lives in memory for the run.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
    }

    public static class Application
    {
        internal static string dataPath;
        internal static bool quitRequested;
        public static string persistentDataPath
        {
            // Here the folder is the data path set by a test, or a fixed folder under the system
            // temp folder, created on each read; Unity uses a per-platform folder.
            get { return Directory.CreateDirectory(dataPath ?? Path.Combine(Path.GetTempPath(), "MadConvictEscape")).FullName; }
        }
        /// <summary>
        /// Only records the request for tests to read; Unity closes the player.
        /// </summary>
        public static void Quit() { quitRequested = true; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        public static Object Load(string path) { return prefabs.TryGetValue(path, out Object o) ? o : null; }
    }

    public static class Random
    {
        internal static System.Random generator = new System.Random();
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
    }

    public static class Debug
    {
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
