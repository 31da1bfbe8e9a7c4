// Stand-in for Unity's engine, written from this project's calls (see the README's "Unity stand-in"); not Unity's code.
// Input, time, screen, application, scenes, saved settings, layers and resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        /// <summary>
        /// Members are numbered from zero, not with Unity's KeyCode values, so a cast to int gives
        /// other numbers.
        /// </summary>
        A, D, K, O, Q, S, W, X, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5,
        UpArrow, DownArrow, LeftArrow, RightArrow, Plus, Minus, Escape, Delete
    }

    public static class Input
    {
        internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        // A KeyCode and its lower-case name are the same key; mouse buttons are "mouse 0".."mouse 2".
        internal static string Key(KeyCode key) => Key(key.ToString());
        /// <summary>
        /// Names are lower-cased enum names, so KeyCode.Alpha2 is "alpha2" where Unity calls it
        /// "2", and an unknown name gives false where Unity throws an ArgumentException.
        /// </summary>
        internal static string Key(string name) => name.ToLowerInvariant();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKey(KeyCode key) => held.Contains(Key(key));
        public static bool GetKey(string name) => held.Contains(Key(name));
        public static bool GetKeyDown(KeyCode key) => down.Contains(Key(key));
        public static bool GetKeyDown(string name) => down.Contains(Key(name));
        public static bool GetKeyUp(KeyCode key) => up.Contains(Key(key));
        public static bool GetMouseButton(int button) => held.Contains("mouse " + button);
        public static bool GetMouseButtonDown(int button) => down.Contains("mouse " + button);
        /// <summary>
        /// An axis never set reads 0 and a set one takes its value at once, where Unity throws for
        /// an axis its Input settings do not define.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Application
    {
        public static void Quit() => Host.Quit();
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        internal static string FilePath => Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        // Read from the key=value file at first use, written back at each Set.
        static Dictionary<string, string> Values => values ??= !File.Exists(FilePath) ? new Dictionary<string, string>()
            : File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);

        internal static void Forget() => values = null;

        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
        }

        public static void SetString(string key, string value) => Set(key, value);
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string value) ? value : defaultValue;
        public static int GetInt(string key) => int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : 0;
        public static float GetFloat(string key) => float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : 0f;
    }

    public struct LayerMask
    {
        static string[] layers;

        // The layer list of ProjectSettings/TagManager.asset: "layers:", then one "- Name" line per index.
        public static int NameToLayer(string layerName)
        {
            layers ??= File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"))
                .SkipWhile(l => l.Trim() != "layers:").Skip(1).TakeWhile(l => l.Trim().StartsWith("-"))
                .Select(l => l.Trim().Substring(1).Trim()).ToArray();
            return Array.IndexOf(layers, layerName);
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

        // A prefab built from Resources/<path>.txt beside the program: one component type name a line.
        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out GameObject prefab)) return prefab;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (!File.Exists(file)) return null;
            prefab = Host.Prefab(Path.GetFileName(path));
            foreach (string typeName in File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0))
                prefab.AddComponent(AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .First(t => t.Name == typeName && typeof(Component).IsAssignableFrom(t)));
            return loaded[path] = prefab;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        /// <summary>
        /// The mode is ignored and any index is accepted: at the end of the frame the scene is only
        /// emptied, with no objects of the loaded scene built.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => Host.pendingScene = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.activeScene };
    }
}
