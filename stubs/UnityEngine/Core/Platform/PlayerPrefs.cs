// Stand-in for UnityEngine.PlayerPrefs: a key-value store kept in prefs.json under persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            /// <summary>
            /// There is no SetFloat or GetFloat here, unlike Unity, though floats read from
            /// prefs.json are kept and counted by HasKey.
            /// </summary>
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;

        static string FilePath => Path.Combine(Application.persistentDataPath, "prefs.json");

        static Store Data
        {
            get
            {
                if (store == null)
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                return store;
            }
        }

        static void Remove(string key)
        {
            Data.ints.Remove(key); Data.floats.Remove(key); Data.strings.Remove(key);
        }

        public static void SetInt(string key, int value) { Remove(key); Data.ints[key] = value; }
        public static void SetString(string key, string value) { Remove(key); Data.strings[key] = value; }
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Data.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Data.strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);
        public static void DeleteKey(string key) => Remove(key);
        public static void DeleteAll() => store = new Store();

        /// <summary>
        /// Only this call writes prefs.json, unlike Unity, which also saves on application quit.
        /// </summary>
        public static void Save()
        {
            if (store != null) File.WriteAllText(FilePath, JsonSerializer.Serialize(store));
        }

        internal static void ClearCache() => store = null;

        internal static IEnumerable<KeyValuePair<string, object>> All()
        {
            foreach (var p in Data.ints) yield return new KeyValuePair<string, object>(p.Key, p.Value);
            foreach (var p in Data.floats) yield return new KeyValuePair<string, object>(p.Key, p.Value);
            foreach (var p in Data.strings) yield return new KeyValuePair<string, object>(p.Key, p.Value);
        }
    }
}
