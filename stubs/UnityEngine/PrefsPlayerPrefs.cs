// Stand-in for UnityEngine.PlayerPrefs: typed key/value pairs kept in "<persistentDataPath>/PlayerPrefs.json"
// (a JSON object per type), written on every change so the values survive a restart of the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static partial class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
        }

        static readonly object s_Lock = new object();
        static Store s_Store;
        static string s_LoadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        // The store of the current persistent folder (read again when the folder changed).
        static Store Current
        {
            get
            {
                string path = FilePath;
                if (s_Store != null && s_LoadedFrom == path) return s_Store;
                s_LoadedFrom = path;
                s_Store = new Store();
                if (File.Exists(path))
                {
                    try { s_Store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) ?? new Store(); }
                    catch (Exception e) { Debug.LogError("PlayerPrefs: cannot read " + path + ": " + e.Message); }
                }
                return s_Store;
            }
        }

        static void Remove(Store s, string key)
        {
            s.strings.Remove(key);
            s.ints.Remove(key);
        }

        public static void SetString(string key, string value)
        {
            // Every setter rewrites the whole file at once. Unity only writes preferences to disk
            // on Save or when the application quits.
            lock (s_Lock) { Store s = Current; Remove(s, key); s.strings[key] = value ?? string.Empty; Write(); }
        }

        public static void SetInt(string key, int value)
        {
            lock (s_Lock) { Store s = Current; Remove(s, key); s.ints[key] = value; Write(); }
        }

        public static string GetString(string key) { return GetString(key, string.Empty); }

        // A key stored with another type reads as the default, as with the engine.
        public static string GetString(string key, string defaultValue)
        {
            lock (s_Lock) { string v; return Current.strings.TryGetValue(key, out v) ? v : defaultValue; }
        }

        public static int GetInt(string key, int defaultValue)
        {
            lock (s_Lock) { int v; return Current.ints.TryGetValue(key, out v) ? v : defaultValue; }
        }

        public static bool HasKey(string key)
        {
            lock (s_Lock)
            {
                Store s = Current;
                return s.strings.ContainsKey(key) || s.ints.ContainsKey(key);
            }
        }

        public static void Save()
        {
            lock (s_Lock) { if (Current != null) Write(); }
        }

        static void Write()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(s_LoadedFrom));
                string tmp = s_LoadedFrom + ".tmp";
                File.WriteAllText(tmp, JsonSerializer.Serialize(s_Store, new JsonSerializerOptions { WriteIndented = true }));
                File.Move(tmp, s_LoadedFrom, true);
            }
            catch (Exception e)
            {
                Debug.LogError("PlayerPrefs: cannot write " + s_LoadedFrom + ": " + e.Message);
            }
        }
    }
}
