// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): keyboard input set by
// the host, PlayerPrefs kept in a plain file, and scene loading by build index.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Space,
        A,
        D
    }

    /// <summary>Keys pressed or released by the host count from the next frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static HashSet<KeyCode> nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();

        public static void SetKey(KeyCode key, bool pressed)
        {
            (pressed ? nextDown : nextUp).Add(key);
        }

        internal static void BeginFrame()
        {
            down = nextDown;
            up = nextUp;
            nextDown = new HashSet<KeyCode>();
            nextUp = new HashSet<KeyCode>();
            held.UnionWith(down);
            held.ExceptWith(up);
        }

        internal static void Clear()
        {
            held.Clear();
            down.Clear();
            up.Clear();
            nextDown.Clear();
            nextUp.Clear();
        }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        /// <summary>
        /// Only the name "Jump" is known here, bound to Space, and any other name gives false,
        /// whereas Unity reads buttons from the Input Manager and throws for a name it does not
        /// define.
        /// </summary>
        public static bool GetButtonDown(string button) { return button == "Jump" && GetKeyDown(KeyCode.Space); }
        public static bool GetButtonUp(string button) { return button == "Jump" && GetKeyUp(KeyCode.Space); }

        public static float GetAxis(string axis)
        {
            // Gives exactly -1, 0 or 1 from the held A and D keys with no smoothing, and 0 for any
            // axis but "Horizontal", unlike Unity, which eases keyboard axes over time and throws
            // for an undefined axis.
            return axis != "Horizontal" ? 0 : (held.Contains(KeyCode.D) ? 1 : 0) - (held.Contains(KeyCode.A) ? 1 : 0);
        }
    }

    /// <summary>Kept in memory; Save writes a plain file (one "type key value" line each) that the next start reads.</summary>
    public static class PlayerPrefs
    {
        /// <summary>The file; UNITY_PLAYERPREFS names another.</summary>
        public static string path = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "playerprefs.txt";
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
                    {
                        string[] p = line.Split('\t');
                        values[p[1]] = p[0] == "i" ? int.Parse(p[2]) : p[0] == "f" ? float.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture) : (object)p[2];
                    }
                }
                return values;
            }
        }

        /// <summary>
        /// Unity's PlayerPrefs cannot list its keys; this and Show exist only in the stub.
        /// </summary>
        public static IEnumerable<string> Keys
        {
            get { return Values.Keys.OrderBy(k => k, StringComparer.Ordinal).ToArray(); }
        }

        public static string Show(string key)
        {
            return Convert.ToString(Values[key], System.Globalization.CultureInfo.InvariantCulture);
        }

        static T Get<T>(string key, T defaultValue)
        {
            return Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }

        /// <summary>Clears every key in memory (the file stays until the next Save).</summary>
        public static void DeleteAll()
        {
            values = new Dictionary<string, object>();
        }

        public static void Save()
        {
            File.WriteAllLines(path, Values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + kv.Key + "\t" + Show(kv.Key)));
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public float progress;
        public bool isDone;
        internal int scene;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }

        public Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }
    }

    /// <summary>A load happens at the end of the frame; an asynchronous one a few frames later.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingLoad = sceneBuildIndex;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation op = new AsyncOperation { scene = sceneBuildIndex };
            Engine.loads.Add(op);
            return op;
        }

        public static Scene GetActiveScene()
        {
            return Engine.activeScene;
        }
    }
}
