// Stand-in for Mad Level Manager's MadLevelProfile: per-level flags (locked, completed, ...) kept as one PlayerPrefs entry.
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace MadLevelManager
{
    public static class MadLevelProfile
    {
        const string Key = "__mlm_profile";

        public static bool IsLocked(string levelName)
        {
            return GetLevelBoolean(levelName, "locked", MadLevel.activeConfiguration.FindLevelByName(levelName).lockedByDefault);
        }

        public static void SetLocked(string levelName, bool locked)
        {
            SetLevelBoolean(levelName, "locked", locked);
        }

        public static bool IsCompleted(string levelName)
        {
            return GetLevelBoolean(levelName, "completed");
        }

        public static void SetCompleted(string levelName, bool done)
        {
            SetLevelBoolean(levelName, "completed", done);
        }

        public static bool GetLevelBoolean(string levelName, string property, bool defaultValue = false)
        {
            bool value;
            return Read().TryGetValue(levelName + "/" + property, out value) ? value : defaultValue;
        }

        public static void SetLevelBoolean(string levelName, string property, bool value)
        {
            Dictionary<string, bool> values = Read();
            values[levelName + "/" + property] = value;
            PlayerPrefs.SetString(Key, JsonConvert.SerializeObject(values));
        }

        public static void Save()
        {
            PlayerPrefs.Save();
        }

        public static void Reset()
        {
            PlayerPrefs.DeleteKey(Key);
        }

        static Dictionary<string, bool> Read()
        {
            return JsonConvert.DeserializeObject<Dictionary<string, bool>>(PlayerPrefs.GetString(Key, "{}"));
        }
    }
}
