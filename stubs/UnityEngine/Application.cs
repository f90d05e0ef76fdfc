// Stand-in for the Unity engine (UnityEngine.Application, Debug, PlayerPrefs): player settings set by the host,
// logging to standard error, and PlayerPrefs kept in a JSON file (PlayerPrefs.FilePath) written on every change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// In Unity, productName, identifier, version and dataPath are read-only and come from the
        /// build; this stub gives them setters and fixed defaults so the host can set them.
        /// </summary>
        public static string productName { get; set; } = "Galnevio";
        public static string identifier { get; set; } = "com.Galnevio.Galnevio";
        public static string version { get; set; } = "1.0";
        public static string dataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Galnevio_Data");
        public static bool runInBackground { get; set; }

        /// <summary>Sends OnApplicationQuit to every behaviour, then sets Engine.QuitRequested.</summary>
        public static void Quit()
        {
            foreach (var b in Engine.behaviours.ToArray())
                if (!b.m_Destroyed) Engine.Send(b, "OnApplicationQuit");
            Engine.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }

    public static class PlayerPrefs
    {
        /// <summary>Host API: the file the preferences live in (default: $GALNEVIO_PREFS, else ~/.galnevio-prefs.json).</summary>
        public static string FilePath { get; set; } = Environment.GetEnvironmentVariable("GALNEVIO_PREFS")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".galnevio-prefs.json");

        static Dictionary<string, JsonElement> values;
        static string loadedFrom;

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values is object && loadedFrom == FilePath) return values;
                loadedFrom = FilePath;
                values = File.Exists(FilePath)
                    ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                    : new Dictionary<string, JsonElement>();
                return values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            Save();
        }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static int GetInt(string key) =>
            Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : 0;

        public static string GetString(string key) =>
            Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : "";

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            var dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }
}
