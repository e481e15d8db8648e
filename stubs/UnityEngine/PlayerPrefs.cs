// Part of the Unity engine stand-in: UnityEngine.PlayerPrefs, kept in <Host.DataPath>/playerprefs.json
// as { "key": { "int": 5 }, "name": { "string": "x" }, "volume": { "float": 0.5 } }, written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityHost;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;

        static string FilePath => Path.Combine(Host.DataPath, "playerprefs.json");

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var e in JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, JsonElement>>>(File.ReadAllText(FilePath)))
                        foreach (var v in e.Value)
                            prefs[e.Key] = v.Key == "int" ? v.Value.GetInt32() : v.Key == "float" ? v.Value.GetSingle() : v.Value.GetString();
                return prefs;
            }
        }

        // Makes the next access read the file again (Host.Reset).
        internal static void Unload() { prefs = null; }

        static T Get<T>(string key, T defaultValue) => Prefs.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        /// <summary>
        /// Each Set writes the file at once, whereas Unity keeps changes in memory until Save or
        /// quit.
        /// </summary>
        static void Set(string key, object value) { Prefs[key] = value; Save(); }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static void Save()
        {
            var file = new Dictionary<string, Dictionary<string, object>>();
            foreach (var e in Prefs)
                file[e.Key] = new Dictionary<string, object> { [e.Value is int ? "int" : e.Value is float ? "float" : "string"] = e.Value };
            Directory.CreateDirectory(Host.DataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(file, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
