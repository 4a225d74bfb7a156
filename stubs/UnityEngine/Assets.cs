// Part of the stand-in for the Unity engine: Resources (text files and registered prefabs) and PlayerPrefs (a text file).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Resources.Load caches one asset per path, building a prefab registered with Engine only
    /// once, or else reading a text file found under Host.ResourcesPath one path part at a time,
    /// ignoring case. PlayerPrefs keeps a dictionary read from the tab-separated, escaped file at
    /// Host.PlayerPrefsPath, and reloads it when that path changes.
    /// </summary>
    public class TextAsset : Object
    {
        internal TextAsset(string name, string text)
        {
            this.name = name;
            this.text = text;
        }

        public string text { get; private set; }
    }

    /// <summary>
    /// Prefabs come from the builders registered with Host.RegisterPrefab, built once and kept as
    /// assets (outside the scene, never awake); text files from Host.ResourcesPath.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        public static Object Load(string path)
        {
            Object asset;
            if (loaded.TryGetValue(path, out asset) && !Object.IsNull(asset))
                return asset;
            Func<GameObject> build;
            if (Engine.prefabs.TryGetValue(path, out build))
                asset = Engine.Build(build, true);
            else
                asset = LoadText(path);
            if (!Object.IsNull(asset))
                loaded[path] = asset;
            return asset;
        }

        /// <summary>
        /// As Load; a component type gives the component on the prefab, and without a builder a
        /// fresh prefab named after the path's last part carrying it.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (!typeof(Component).IsAssignableFrom(typeof(T)))
                return Load(path) as T;
            GameObject prefab = null;
            Object asset;
            if (loaded.TryGetValue(path, out asset) || Engine.prefabs.ContainsKey(path))
                prefab = Load(path) as GameObject;
            if (Object.IsNull(prefab))
            {
                string last = path.Substring(path.LastIndexOf('/') + 1);
                // With no builder, a component type gets a new prefab named after the path's last
                // part and carrying that component, where Unity gives null for a path with no
                // asset.
                prefab = Engine.Build(() => new GameObject(last, typeof(T)), true);
                loaded[path] = prefab;
            }
            return prefab == null ? null : prefab.GetComponent<T>();
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (KeyValuePair<string, Object> pair in new List<KeyValuePair<string, Object>>(loaded))
            {
                if (pair.Value == (object)assetToUnload)
                    loaded.Remove(pair.Key);
            }
        }

        /// <summary>The file Resources/path.* (any extension), names matched ignoring case as Unity does.</summary>
        private static TextAsset LoadText(string path)
        {
            string dir = Host.ResourcesPath;
            string[] parts = path.Split('/');
            for (int i = 0; i < parts.Length && dir != null; i++)
            {
                string found = null;
                if (Directory.Exists(dir))
                {
                    foreach (string entry in i < parts.Length - 1 ? Directory.GetDirectories(dir) : Directory.GetFiles(dir))
                    {
                        string entryName = i < parts.Length - 1 ? Path.GetFileName(entry) : Path.GetFileNameWithoutExtension(entry);
                        if (string.Equals(entryName, parts[i], StringComparison.OrdinalIgnoreCase) && !entry.EndsWith(".meta"))
                        {
                            found = entry;
                            break;
                        }
                    }
                }
                dir = found;
            }
            return dir == null ? null : new TextAsset(parts[parts.Length - 1], File.ReadAllText(dir));
        }
    }

    /// <summary>
    /// Saved in the text file Host.PlayerPrefsPath (one "type key value" line each, escaped),
    /// read on first use and written on every change.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> prefs;
        private static string loadedFrom;

        private static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs == null || loadedFrom != Host.PlayerPrefsPath)
                {
                    prefs = new Dictionary<string, object>();
                    loadedFrom = Host.PlayerPrefsPath;
                    if (File.Exists(loadedFrom))
                    {
                        foreach (string line in File.ReadAllLines(loadedFrom))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length != 3)
                                continue;
                            string key = Unescape(parts[1]), value = Unescape(parts[2]);
                            if (parts[0] == "int")
                                prefs[key] = int.Parse(value, CultureInfo.InvariantCulture);
                            else
                                prefs[key] = value;
                        }
                    }
                }
                return prefs;
            }
        }

        private static T Get<T>(string key, T defaultValue)
        {
            object value;
            return Prefs.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        private static void Set(string key, object value)
        {
            Prefs[key] = value;
            // Every change rewrites the file at once, where Unity writes preferences to disk on
            // Save or when the application quits.
            Save();
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Get(key, defaultValue);
        }

        public static int GetInt(string key)
        {
            return Get(key, 0);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static string GetString(string key, string defaultValue)
        {
            return Get(key, defaultValue);
        }

        public static string GetString(string key)
        {
            return Get(key, "");
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }

        public static void DeleteKey(string key)
        {
            if (Prefs.Remove(key))
                Save();
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        public static void Save()
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in Prefs)
            {
                string type = pair.Value is int ? "int" : "string";
                string value = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                text.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(loadedFrom));
            Directory.CreateDirectory(dir);
            File.WriteAllText(loadedFrom, text.ToString());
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
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }
    }
}
