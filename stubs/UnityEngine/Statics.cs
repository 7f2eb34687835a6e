// Stand-in for the Unity engine (UnityEngine): time, screen, levels, resources, saved values, logging
// and attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime, fixedDeltaTime = 0.02f;
        public static int frameCount;
        internal static void Reset() { time = deltaTime = 0; fixedDeltaTime = 0.02f; frameCount = 0; }
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
        static Screen() { SetResolution(1280, 720, true); }
    }

    public static class Application
    {
        /// <summary>The scene loaded last; a load takes effect at the end of the frame (Host.LevelLoading builds it).</summary>
        public static string loadedLevelName = "";
        public static void LoadLevel(string name) { Host.pendingLevel = name; }
    }

    public static class Resources
    {
        /// <summary>A registered asset, else a blank placeholder of the asked type named after the path.</summary>
        public static Object Load(string path) { return Load(path, typeof(GameObject)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            Object asset;
            if (Host.assets.TryGetValue(path, out asset) && type.IsInstanceOfType(asset)) return asset;
            if (type == typeof(GameObject) || type == typeof(Object)) asset = Host.Prefab(path, null);
            else { asset = (Object)Activator.CreateInstance(type, true); asset.name = path.Substring(path.LastIndexOf('/') + 1); }
            Host.assets[path] = asset;
            return asset;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public static void SetString(string key, string value) { values[key] = value; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { string v; return values.TryGetValue(key, out v) && v != null ? v : defaultValue; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Stand-in: only so that the scripts' `using UnityEngine.EventSystems;` compiles.</summary>
    public class EventSystem { }
}
