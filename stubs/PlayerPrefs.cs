// Stand-in for Unity's PlayerPrefs: a plain text file, one "key:type=value" a line, written
// through on every set. Its path is the host's setting.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string _path = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        public static string path { get { return _path; } set { _path = value; values = null; } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(_path))
                    foreach (string line in File.ReadAllLines(_path))
                    {
                        int eq = line.IndexOf('=');
                        if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
                    }
                return values;
            }
        }

        static string Get(string key, string type)
        {
            string v;
            return Values.TryGetValue(key + ":" + type, out v) ? v : null;
        }

        static void Set(string key, string type, string value)
        {
            // An int and a string can both be kept under one key, told apart by the type in the
            // stored key; in Unity a key holds one value, which a set of either type replaces.
            Values[key + ":" + type] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in Values) lines.Add(kv.Key + "=" + kv.Value);
            File.WriteAllLines(_path, lines);
        }

        public static bool HasKey(string key) { return Get(key, "int") != null || Get(key, "string") != null; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            int v;
            return int.TryParse(Get(key, "int"), out v) ? v : defaultValue;
        }
        public static string GetString(string key) { return Get(key, "string") ?? ""; }
        public static void SetInt(string key, int value) { Set(key, "int", value.ToString()); }
        public static void SetString(string key, string value) { Set(key, "string", value); }
    }
}
