// Stand-in for PreviewLabs.PlayerPrefs (a free Unity script): values kept in memory, written to one file by Flush, read back on the next start.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace PreviewLabs
{
    /// <summary>
    /// Offers no DeleteKey or DeleteAll, which the PreviewLabs script has.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";

        // Null until first access, and again after Unload.
        private static Dictionary<string, object> values;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, FileName); }
        }

        // Drops the values in memory: the next access reads the file again.
        internal static void Unload()
        {
            values = null;
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null) values = Load();
                return values;
            }
        }

        // The file: a JSON object, each key → [type, text in invariant culture].
        private static Dictionary<string, object> Load()
        {
            Dictionary<string, object> loaded = new Dictionary<string, object>();
            string path = FilePath;
            if (!File.Exists(path)) return loaded;
            Dictionary<string, string[]> entries = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path));
            if (entries == null) return loaded;
            foreach (KeyValuePair<string, string[]> entry in entries)
            {
                string type = entry.Value[0];
                string text = entry.Value[1];
                if (type == "int") loaded[entry.Key] = int.Parse(text, CultureInfo.InvariantCulture);
                else if (type == "float") loaded[entry.Key] = float.Parse(text, CultureInfo.InvariantCulture);
                else if (type == "bool") loaded[entry.Key] = bool.Parse(text);
                else loaded[entry.Key] = text;
            }
            return loaded;
        }

        public static void Flush()
        {
            Dictionary<string, string[]> entries = new Dictionary<string, string[]>();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                object v = pair.Value;
                if (v is int) entries[pair.Key] = new[] { "int", ((int)v).ToString(CultureInfo.InvariantCulture) };
                else if (v is float) entries[pair.Key] = new[] { "float", ((float)v).ToString("R", CultureInfo.InvariantCulture) };
                else if (v is bool) entries[pair.Key] = new[] { "bool", (bool)v ? "true" : "false" };
                else entries[pair.Key] = new[] { "string", (string)v };
            }
            string path = FilePath;
            string folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);
            // The file is JSON in this stub, not the format the PreviewLabs script writes, so
            // neither can read the other's file.
            File.WriteAllText(path, JsonSerializer.Serialize(entries));
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        private static T Get<T>(string key, T defaultValue)
        {
            object v;
            if (Values.TryGetValue(key, out v) && v is T) return (T)v;
            return defaultValue;
        }

        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Values[key] = value; }

        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static void SetFloat(string key, float value) { Values[key] = value; }

        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }

        public static bool GetBool(string key) { return Get(key, false); }
        public static bool GetBool(string key, bool defaultValue) { return Get(key, defaultValue); }
        public static void SetBool(string key, bool value) { Values[key] = value; }
    }
}
