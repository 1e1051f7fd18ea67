// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in memory and written to
// <persistentDataPath>/PlayerPrefs.json (on Save, and on every Set so a run that ends keeps them).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly object s_Lock = new object();
        private static Dictionary<string, object> s_Values;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Reload()
        {
            lock (s_Lock) s_Values = null;
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                s_Values = new Dictionary<string, object>();
                string path = FilePath;
                if (File.Exists(path))
                {
                    try
                    {
                        Dictionary<string, KeyValuePair<string, string>> stored = JsonConvert.DeserializeObject<Dictionary<string, KeyValuePair<string, string>>>(File.ReadAllText(path));
                        foreach (KeyValuePair<string, KeyValuePair<string, string>> e in stored)
                        {
                            string kind = e.Value.Key, text = e.Value.Value;
                            if (kind == "int") s_Values[e.Key] = int.Parse(text, CultureInfo.InvariantCulture);
                            else if (kind == "float") s_Values[e.Key] = float.Parse(text, CultureInfo.InvariantCulture);
                            else s_Values[e.Key] = text;
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogWarning("PlayerPrefs file unreadable: " + e.Message);
                    }
                }
                return s_Values;
            }
        }

        private static void Set(string key, object value)
        {
            lock (s_Lock)
            {
                Values[key] = value;
                // Each change is written to the file at once in this stub, whereas Unity writes
                // PlayerPrefs to disk only on Save or when the application quits.
                Write();
            }
        }

        private static T Get<T>(string key, T defaultValue)
        {
            lock (s_Lock)
            {
                object v;
                if (Values.TryGetValue(key, out v) && v is T) return (T)v;
                return defaultValue;
            }
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

        public static bool HasKey(string key)
        {
            lock (s_Lock) return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            lock (s_Lock)
            {
                Values.Remove(key);
                Write();
            }
        }

        public static void DeleteAll()
        {
            lock (s_Lock)
            {
                Values.Clear();
                Write();
            }
        }

        public static void Save()
        {
            lock (s_Lock) Write();
        }

        private static void Write()
        {
            Dictionary<string, KeyValuePair<string, string>> stored = new Dictionary<string, KeyValuePair<string, string>>();
            foreach (KeyValuePair<string, object> e in Values)
            {
                string kind = e.Value is int ? "int" : (e.Value is float ? "float" : "string");
                string text = e.Value is float ? ((float)e.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(e.Value, CultureInfo.InvariantCulture);
                stored[e.Key] = new KeyValuePair<string, string>(kind, text);
            }
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(stored, Formatting.Indented));
        }
    }
}
