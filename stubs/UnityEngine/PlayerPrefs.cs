// Stand-in for Unity's PlayerPrefs (UnityEngine), written for this project: one JSON file at $PLAYERPREFS_FILE, read on first use, written on Save() and at quit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    // The file: {"int": {key: value}, "float": {...}, "string": {...}}.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints;
        static Dictionary<string, float> floats;
        static Dictionary<string, string> strings;

        internal static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                if (!string.IsNullOrEmpty(path)) return path;
                // Unity keeps these values in the registry on Windows and in a plist on macOS;
                // here, with PLAYERPREFS_FILE unset or empty, they go to a JSON file in the user
                // profile folder, or in the temp folder when no profile path is known.
                string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                return Path.Combine(string.IsNullOrEmpty(home) ? Path.GetTempPath() : home, ".stockcar-playerprefs.json");
            }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { Load(); int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static float GetFloat(string key) { Load(); float v; return floats.TryGetValue(key, out v) ? v : 0f; }
        public static string GetString(string key) { Load(); string v; return strings.TryGetValue(key, out v) ? v : ""; }
        public static void SetInt(string key, int value) { Load(); Remove(key); ints[key] = value; }
        public static void SetFloat(string key, float value) { Load(); Remove(key); floats[key] = value; }
        public static void SetString(string key, string value) { Load(); Remove(key); strings[key] = value ?? ""; }
        public static bool HasKey(string key) { Load(); return ints.ContainsKey(key) || floats.ContainsKey(key) || strings.ContainsKey(key); }

        public static void Save()
        {
            Load();
            using (MemoryStream ms = new MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = true }))
                {
                    w.WriteStartObject();
                    w.WriteStartObject("int"); foreach (var kv in ints) w.WriteNumber(kv.Key, kv.Value); w.WriteEndObject();
                    w.WriteStartObject("float"); foreach (var kv in floats) w.WriteNumber(kv.Key, kv.Value); w.WriteEndObject();
                    w.WriteStartObject("string"); foreach (var kv in strings) w.WriteString(kv.Key, kv.Value); w.WriteEndObject();
                    w.WriteEndObject();
                }
                try
                {
                    string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
                    if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                    File.WriteAllBytes(FilePath, ms.ToArray());
                }
                catch (Exception e) { Debug.LogWarning("PlayerPrefs could not be saved to " + FilePath + ": " + e.Message); }
            }
        }

        static void Remove(string key) { ints.Remove(key); floats.Remove(key); strings.Remove(key); }

        static void Load()
        {
            if (ints != null) return;
            ints = new Dictionary<string, int>(); floats = new Dictionary<string, float>(); strings = new Dictionary<string, string>();
            if (!File.Exists(FilePath)) return;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath, Encoding.UTF8)))
                {
                    JsonElement section;
                    if (doc.RootElement.TryGetProperty("int", out section))
                        foreach (JsonProperty p in section.EnumerateObject()) ints[p.Name] = (int)p.Value.GetDouble();
                    if (doc.RootElement.TryGetProperty("float", out section))
                        foreach (JsonProperty p in section.EnumerateObject()) floats[p.Name] = (float)p.Value.GetDouble();
                    if (doc.RootElement.TryGetProperty("string", out section))
                        foreach (JsonProperty p in section.EnumerateObject()) strings[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
                }
            }
            catch (Exception e) { Debug.LogWarning("PlayerPrefs file " + FilePath + " could not be read: " + e.Message); }
        }
    }
}
