// Stand-in for Unity's UnityEngine.PlayerPrefs: kept in memory, saved to persistentDataPath/playerprefs.txt (key<TAB>type<TAB>value, escaped).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string IntType = "int";
        private const string FloatType = "float";
        private const string StringType = "string";

        private static readonly Dictionary<string, KeyValuePair<string, string>> entries = new Dictionary<string, KeyValuePair<string, string>>();
        private static bool loaded;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); }
        }

        // Dropped from memory: the next access reads the file again.
        internal static void Unload()
        {
            entries.Clear();
            loaded = false;
        }

        private static void Load()
        {
            if (loaded) return;
            loaded = true;
            entries.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                entries[Unescape(parts[0])] = new KeyValuePair<string, string>(parts[1], Unescape(parts[2]));
            }
        }

        private static void Write()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, KeyValuePair<string, string>> e in entries)
            {
                lines.Add(Escape(e.Key) + "\t" + e.Value.Key + "\t" + Escape(e.Value.Value));
            }
            File.WriteAllLines(FilePath, lines, new UTF8Encoding(false));
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        private static void Set(string key, string type, string value)
        {
            Load();
            entries[key] = new KeyValuePair<string, string>(type, value);
            Write();
        }

        private static string Get(string key, string type)
        {
            Load();
            KeyValuePair<string, string> e;
            if (entries.TryGetValue(key, out e) && e.Key == type) return e.Value;
            return null;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, IntType, value.ToString(CultureInfo.InvariantCulture));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v = Get(key, IntType);
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, FloatType, value.ToString("R", CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string v = Get(key, FloatType);
            return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
        }

        public static void SetString(string key, string value)
        {
            Set(key, StringType, value);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string v = Get(key, StringType);
            return v ?? defaultValue;
        }

        public static void Save()
        {
            Load();
            Write();
        }
    }
}
