// Stands in for UnityEngine.PlayerPrefs: stores in memory and, where the host names a file, in that plain file,
// so a second run sees what the first saved.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every pref as a string in one dictionary and, once UseFile names a file, rewrites that
    /// whole file as escaped key, tab, value lines after each change.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        /// <summary>Keeps the prefs in this file from now on, reading what it holds (one "key\tvalue" a line).</summary>
        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");

        static string Unescape(string s) => s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");

        public static void Save()
        {
            if (file != null) File.WriteAllLines(file, values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
        }

        static void Set(string key, string value)
        {
            values[key] = value;
            // Unity writes prefs to disk on Save or on quit, while this stub rewrites the file on
            // every set.
            Save();
        }

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            if (values.Remove(key)) Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));

        public static void SetString(string key, string value) => Set(key, value ?? "");

        public static int GetInt(string key, int defaultValue = 0) =>
            values.TryGetValue(key, out string s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0f) =>
            values.TryGetValue(key, out string s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : defaultValue;

        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out string s) ? s : defaultValue;
    }
}
