// Stand-in for the Unity engine (not the real engine): PlayerPrefs (in memory, saved as JSON) and Application paths.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        /// <summary>
        /// Stored as a JSON file under persistentDataPath, where Unity keeps PlayerPrefs in a
        /// platform store such as the registry or a plist file.
        /// </summary>
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        // Read back from the file on first use.
        static Dictionary<string, object> V
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                {
                    var saved = JsonSerializer.Deserialize<Saved>(File.ReadAllText(FilePath));
                    foreach (var p in saved.ints) values[p.Key] = p.Value;
                    foreach (var p in saved.floats) values[p.Key] = p.Value;
                    foreach (var p in saved.strings) values[p.Key] = p.Value;
                }
                return values;
            }
        }
        internal static void Forget() => values = null;

        sealed class Saved
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => V.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => V.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => V.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => V[key] = value;
        public static void SetFloat(string key, float value) => V[key] = value;
        public static void SetString(string key, string value) => V[key] = value;
        public static bool HasKey(string key) => V.ContainsKey(key);
        public static void DeleteKey(string key) => V.Remove(key);
        public static void DeleteAll() => V.Clear();
        public static void Save()
        {
            var saved = new Saved();
            foreach (var p in V)
            {
                if (p.Value is int i) saved.ints[p.Key] = i;
                else if (p.Value is float f) saved.floats[p.Key] = f;
                else saved.strings[p.Key] = (string)p.Value;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(saved));
        }
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Path.GetTempPath(), "UnityStandIn", "persistent");

        // Settable by the host or a test; PlayerPrefs are read again from the new folder.
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            // Unity's persistentDataPath is read-only; this setter moves the folder and makes
            // PlayerPrefs reload from it.
            set { dataPath = value; PlayerPrefs.Forget(); }
        }
        public static string temporaryCachePath
        {
            get { var p = Path.Combine(Path.GetTempPath(), "UnityStandIn", "cache"); Directory.CreateDirectory(p); return p; }
        }
    }
}
