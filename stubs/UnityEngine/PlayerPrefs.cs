// Stand-in for UnityEngine.PlayerPrefs: values kept in <Folder>/playerprefs.json, written on every change.
using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string folder;
        static JObject data;

        public static string Folder
        {
            get => folder ??= Path.Combine(AppContext.BaseDirectory, "PlayerPrefs");
            set
            {
                folder = value;
                data = null;
            }
        }

        static string FilePath => Path.Combine(Folder, "playerprefs.json");
        static JObject Data => data ??= File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();

        static T Get<T>(string key, JTokenType type, T defaultValue) => Data[key] is JToken v && v.Type == type ? v.ToObject<T>() : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => Get(key, JTokenType.Integer, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, JTokenType.String, defaultValue);
        public static bool HasKey(string key) => Data[key] != null;

        static void Set(string key, JToken value)
        {
            Data[key] = value;
            // This writes to disk on every change, whereas Unity writes only on Save or on quit.
            Save();
        }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteKey(string key)
        {
            Data.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            data = new JObject();
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(FilePath, Data.ToString());
        }
    }
}
