// Stand-in for the Unity 4 engine: time, input, scene loading, resources, PlayerPrefs and the
// Android bridge (there is no Android runtime here: calls are written out).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; internal set; }

        // A frame is 1/60 s.
        public static float deltaTime => timeScale / 60f;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    // The host sets the pointer, one button and the keys held.
    public static class Input
    {
        internal static bool held, wasHeld, down, up;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Only button 0 can answer here, so buttons 1 and 2 always give false, unlike Unity, which
        /// reads the right and middle buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !keysBefore.Contains(key);
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        // Takes effect at the end of the frame.
        public static void LoadLevel(int index) => Host.pendingLevel = index;
        public static void LoadLevel(string name) => LoadLevel(Host.SceneIndex(name));

        public static void Quit() => Host.quit = true;
    }

    public static class RenderSettings
    {
        public static bool fog = true;
    }

    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance) =>
            Host.resources.TryGetValue(path, out Object found) && systemTypeInstance.IsInstanceOfType(found) ? found : null;
    }

    // Kept in playerprefs.txt in the current folder: read at first use, written by Save.
    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FileName))
                        foreach (string line in File.ReadAllLines(FileName))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                }
                return values;
            }
        }

        /// <summary>
        /// Every value is kept as text, so a key written with SetString is parsed here, and text
        /// that is not a number makes int.Parse throw, whereas Unity keeps each type apart and
        /// gives the default for a key of another type.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value.ToString();
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetString(string key, string value) => Values[key] = value;
        public static void DeleteAll() => values = new Dictionary<string, string>();

        public static void Save()
        {
            var lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Values) lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(FileName, lines);
        }
    }

    public class AndroidJavaObject
    {
        public readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }
    }

    public class AndroidJavaClass
    {
        readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        /// <summary>
        /// Only the class and method names are written out; the arguments are ignored and no Java
        /// code runs, unlike Unity, which calls the static Java method with them.
        /// </summary>
        public void CallStatic(string methodName, params object[] args) => Console.WriteLine("android: " + className + "." + methodName);

        // Stands for the static field; there is no Java object behind it.
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject => (T)new AndroidJavaObject(className + "." + fieldName);
    }
}
