// Stand-in for part of the Unity engine: UnityEngine.PlayerPrefs, kept in a file
// (playerprefs.json) under Application.persistentDataPath and written on each change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Keeps prefs in one lock-guarded dictionary, which is loaded lazily from a JSON file and
    /// reloaded whenever Application.persistentDataPath points somewhere else. Each value is stored
    /// as a string tagged with its kind and parsed back with the invariant culture, so a getter of
    /// the wrong kind returns its default.
    /// </summary>
    public class PlayerPrefsException : Exception
    {
        public PlayerPrefsException(string error) : base(error) { }
    }

    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.json";

        // Each value is kept with its kind: "i" int, "f" float, "s" string.
        sealed class Entry
        {
            public string Kind { get; set; }
            public string Value { get; set; }
        }

        static readonly object s_lock = new object();
        static Dictionary<string, Entry> s_values;
        static string s_loadedFrom;

        public static string FilePath { get { return Path.Combine(Application.persistentDataPath, FileName); } }

        // Reads the file again when the data folder changed (e.g. another player's folder).
        static Dictionary<string, Entry> Values()
        {
            string path = FilePath;
            if (s_values != null && s_loadedFrom == path) return s_values;
            s_values = new Dictionary<string, Entry>();
            s_loadedFrom = path;
            if (File.Exists(path))
            {
                try
                {
                    Dictionary<string, Entry> read = JsonSerializer.Deserialize<Dictionary<string, Entry>>(File.ReadAllText(path));
                    if (read != null) s_values = read;
                }
                catch (Exception e) { Debug.LogWarning("PlayerPrefs: cannot read " + path + ": " + e.Message); }
            }
            return s_values;
        }

        static void Write()
        {
            string path = FilePath;
            string tmp = path + ".tmp";
            File.WriteAllText(tmp, JsonSerializer.Serialize(s_values, new JsonSerializerOptions { WriteIndented = true }));
            File.Move(tmp, path, true);
        }

        /// <summary>
        /// Unlike Unity, which keeps changes in memory until Save or quit, every Set here rewrites
        /// the whole file through a temporary file.
        /// </summary>
        static void Set(string key, string kind, string value)
        {
            if (key == null) throw new ArgumentNullException("key");
            lock (s_lock)
            {
                Values()[key] = new Entry { Kind = kind, Value = value };
                Write();
            }
        }

        static Entry Get(string key)
        {
            if (key == null) return null;
            lock (s_lock)
            {
                Entry e;
                return Values().TryGetValue(key, out e) ? e : null;
            }
        }

        public static void SetInt(string key, int value) { Set(key, "i", value.ToString(CultureInfo.InvariantCulture)); }

        public static void SetFloat(string key, float value) { Set(key, "f", value.ToString("R", CultureInfo.InvariantCulture)); }

        public static void SetString(string key, string value) { Set(key, "s", value ?? string.Empty); }

        // As Unity: a key of another kind reads as the default value.
        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            Entry e = Get(key);
            int v;
            return e != null && e.Kind == "i" && int.TryParse(e.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }

        public static float GetFloat(string key, float defaultValue)
        {
            Entry e = Get(key);
            float v;
            return e != null && e.Kind == "f" && float.TryParse(e.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, string.Empty); }

        public static string GetString(string key, string defaultValue)
        {
            Entry e = Get(key);
            return e != null && e.Kind == "s" ? e.Value : defaultValue;
        }

        public static bool HasKey(string key) { return Get(key) != null; }

        public static void DeleteKey(string key)
        {
            if (key == null) return;
            lock (s_lock)
            {
                if (Values().Remove(key)) Write();
            }
        }

        public static void DeleteAll()
        {
            lock (s_lock)
            {
                Values().Clear();
                Write();
            }
        }

        // Every change is already on disk.
        public static void Save()
        {
            lock (s_lock)
            {
                Values();
                Write();
            }
        }
    }
}
