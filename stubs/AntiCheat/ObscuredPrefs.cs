// Stands in for CodeStage AntiCheat's ObscuredPrefs: stores through PlayerPrefs, without encryption.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// Nothing here checks stored values for tampering, whereas the real class detects altered or
    /// foreign saved data and can report it through an event.
    /// </summary>
    public static class ObscuredPrefs
    {
        public static bool HasKey(string key) => PlayerPrefs.HasKey(key);

        public static void DeleteAll() => PlayerPrefs.DeleteAll();

        public static void Save() => PlayerPrefs.Save();

        public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);

        public static int GetInt(string key, int defaultValue = 0) => PlayerPrefs.GetInt(key, defaultValue);

        public static void SetUInt(string key, uint value) => PlayerPrefs.SetString(key, value.ToString());

        public static uint GetUInt(string key, uint defaultValue = 0) => uint.TryParse(PlayerPrefs.GetString(key), out uint v) ? v : defaultValue;

        public static void SetBool(string key, bool value) => PlayerPrefs.SetInt(key, value ? 1 : 0);

        public static bool GetBool(string key, bool defaultValue = false) => HasKey(key) ? PlayerPrefs.GetInt(key) != 0 : defaultValue;

        public static void SetString(string key, string value) => PlayerPrefs.SetString(key, value);

        public static string GetString(string key, string defaultValue = "") => PlayerPrefs.GetString(key, defaultValue);

        public static void SetFloat(string key, float value) => PlayerPrefs.SetFloat(key, value);

        public static float GetFloat(string key, float defaultValue = 0f) => PlayerPrefs.GetFloat(key, defaultValue);

        public static void SetLong(string key, long value) => PlayerPrefs.SetString(key, value.ToString());

        public static long GetLong(string key, long defaultValue = 0) => long.TryParse(PlayerPrefs.GetString(key), out long v) ? v : defaultValue;

    }
}
