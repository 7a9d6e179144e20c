// Stand-in for the Unity engine (not Unity itself): time, input, logging, saved preferences, scene loading
// and the attributes the scripts carry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's static services: Engine advances Time, the host fills Input, and
    /// PlayerPrefs keeps its values in a JSON file.
    /// </summary>
    public static class Time
    {
        internal static double currentTime;

        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// LogError writes to the console just as Log does, unlike Unity, which logs it as an
        /// error.
        /// </summary>
        public static void LogError(object message) { Console.WriteLine(message); }
    }

    /// <summary>
    /// Kept in a file, so the next run finds them: the PLAYERPREFS_FILE environment variable names it,
    /// player.prefs in the working folder by default.
    /// </summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;

        static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "player.prefs"; } }

        static Store Data
        {
            get
            {
                if (store == null)
                {
                    store = File.Exists(Path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(Path)) : new Store();
                }
                return store;
            }
        }

        static T Get<T>(Dictionary<string, T> values, string key, T defaultValue)
        {
            T value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        static void Set<T>(Dictionary<string, T> values, string key, T value)
        {
            values[key] = value;
            // Each set rewrites the whole file at once, unlike Unity, which writes preferences on
            // quit or on Save.
            File.WriteAllText(Path, JsonSerializer.Serialize(store));
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(Data.ints, key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(Data.floats, key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(Data.strings, key, defaultValue); }
        public static void SetInt(string key, int value) { Set(Data.ints, key, value); }
        public static void SetFloat(string key, float value) { Set(Data.floats, key, value); }
        public static void SetString(string key, string value) { Set(Data.strings, key, value); }

        public static void DeleteAll()
        {
            store = new Store();
            File.Delete(Path);
        }
    }

    public static class JsonUtility
    {
        static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// This serializes public properties as well as fields, unlike Unity's JsonUtility, which
        /// takes fields only.
        /// </summary>
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static int loadedLevel { get { return Engine.loadedScene; } }
    }

    /// <summary>
    /// Set by the host.
    /// </summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;

        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public static class Screen
    {
        public static int width = 1080;
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class PropertyAttribute : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.LoadScene(sceneBuildIndex); }
    }
}

// Empty: declared so the scripts' "using UnityEngine.Events;" compile.
namespace UnityEngine.Events
{
}
