// Stand-in for UnityEngine.PlayerPrefs (Unity 4 engine): typed key/values kept in one JSON file at Engine.PlayerPrefsFile (only in memory while that is null); Save writes the file.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values = new Dictionary<string, object>();

        // Called by the engine when Engine.PlayerPrefsFile is set: drops what was held and reads that file.
        internal static void Load()
        {
            values = new Dictionary<string, object>();
            string path = Engine.PlayerPrefsFile;
            if (path == null || !File.Exists(path))
            {
                return;
            }
            JsonSerializerSettings settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };
            foreach (KeyValuePair<string, object> pair in JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(path), settings))
            {
                // JSON integers come back as long and reals as double.
                object value = pair.Value;
                if (value is long)
                {
                    value = (int)(long)value;
                }
                else if (value is double)
                {
                    value = (float)(double)value;
                }
                values[pair.Key] = value;
            }
        }

        public static void Save()
        {
            if (Engine.PlayerPrefsFile != null)
            {
                File.WriteAllText(Engine.PlayerPrefsFile, JsonConvert.SerializeObject(values, Formatting.Indented));
            }
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            values.Remove(key);
        }

        // A key holds one type; reading it as another type gives the default, as the engine does.
        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object value;
            return values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object value;
            return values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }
    }
}
