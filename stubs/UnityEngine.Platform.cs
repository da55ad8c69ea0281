// Stand-in for the Unity engine's platform layer: Input (fed by the start), Screen, Application,
// Debug, PlayerPrefs (a plain text file in Application.persistentDataPath), scene loading, and the
// Android bridge (AndroidJavaClass, AndroidJavaObject), which prints what would reach the share sheet.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's input, screen, application, logging, saved-preference, Android bridge and
    /// scene-loading APIs for a console run that is driven frame by frame.
    /// </summary>
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None, Space, Escape }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly List<Touch> frameTouches = new List<Touch>();
        static readonly HashSet<string> keysDown = new HashSet<string>(), keysHeld = new HashSet<string>();
        public static Gyroscope gyro { get; } = new Gyroscope();
        public static Vector3 mousePosition { get; private set; }

        /// <summary>The start's input for the next frame: one finger, and keys pressed (down for one frame, held until released).</summary>
        public static void SetTouch(Vector2 position, TouchPhase phase)
        {
            frameTouches.Clear();
            frameTouches.Add(new Touch { position = position, phase = phase });
            mousePosition = position;
        }
        public static void PressKey(string key) { keysDown.Add(key); keysHeld.Add(key); }
        public static void ReleaseKeys() => keysHeld.Clear();
        internal static void EndFrame()
        {
            keysDown.Clear();
            if (frameTouches.Count > 0 && (frameTouches[0].phase == TouchPhase.Ended)) frameTouches.Clear();
            else if (frameTouches.Count > 0) frameTouches[0] = new Touch { position = frameTouches[0].position, phase = TouchPhase.Stationary };
        }
        internal static void Clear() { frameTouches.Clear(); keysDown.Clear(); keysHeld.Clear(); gyro.rotationRateUnbiased = Vector3.zero; }

        public static int touchCount => frameTouches.Count;
        public static Touch[] touches => frameTouches.ToArray();
        public static Touch GetTouch(int index) => frameTouches[index];
        public static bool GetMouseButton(int button) => button == 0 && frameTouches.Count > 0;
        public static bool GetKeyDown(string name) => keysDown.Contains(name);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key.ToString().ToLowerInvariant());
        public static bool GetKey(KeyCode key) => keysHeld.Contains(key.ToString().ToLowerInvariant());
        /// <summary>
        /// Only "Jump" is mapped here, to the space key; any other name gives false in this stub,
        /// unlike Unity, which throws for a button not set up in the Input Manager.
        /// </summary>
        public static bool GetButtonDown(string button) => button == "Jump" && keysDown.Contains("space");
    }

    public static class Screen
    {
        /// <summary>
        /// Plain writable fields fixed at 1280 by 720 in this stub, unlike Unity, where both are
        /// read-only and give the real resolution.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public static class Application
    {
        public static string persistentDataPath = ".";
        /// <summary>
        /// Quit and OpenURL only print a line in this stub, unlike Unity, which closes the player
        /// or opens the link.
        /// </summary>
        public static void Quit() => Console.WriteLine("[Application] Quit");
        public static void OpenURL(string url) => Console.WriteLine("[Application] OpenURL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("[Debug] " + message);
    }

    /// <summary>Saved progress: one key a line, "key&lt;TAB&gt;type&lt;TAB&gt;value", in playerprefs.txt.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, (char type, string value)> values;
        static string File => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        internal static void Reload() => values = null;

        static Dictionary<string, (char type, string value)> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, (char type, string value)>();
                if (System.IO.File.Exists(File))
                    foreach (string line in System.IO.File.ReadAllLines(File))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length == 3) values[p[0]] = (p[1][0], p[2]);
                    }
                return values;
            }
        }

        static void Set(string key, char type, string value)
        {
            Values[key] = (type, value);
            Directory.CreateDirectory(Application.persistentDataPath);
            // Every set rewrites the whole file at once in this stub, unlike Unity, which writes
            // preferences to disk on Save or on quit.
            System.IO.File.WriteAllLines(File, values.Select(kv => kv.Key + "\t" + kv.Value.type + "\t" + kv.Value.value));
        }
        static string Get(string key, char type) => Values.TryGetValue(key, out var v) && v.type == type ? v.value : null;

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, 's', value);
        public static int GetInt(string key) => int.TryParse(Get(key, 'i'), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0;
        public static float GetFloat(string key) => float.TryParse(Get(key, 'f'), NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0;
        public static string GetString(string key) => Get(key, 's') ?? "";
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
    }

    /// <summary>Android bridge stand-in: records the intent that is built and prints it when an activity starts it.</summary>
    public class AndroidJavaObject
    {
        internal readonly string className;
        internal readonly Dictionary<string, string> extras = new Dictionary<string, string>();
        internal string action, type;
        public AndroidJavaObject(string className) { this.className = className; }

        public T Call<T>(string method, params object[] args)
        {
            if (method == "setAction") action = (string)args[0];
            else if (method == "setType") type = (string)args[0];
            else if (method == "putExtra") extras[(string)args[0]] = (string)args[1];
            return (T)(object)this;
        }

        public void Call(string method, params object[] args)
        {
            if (method == "startActivity" && args[0] is AndroidJavaObject intent)
                Console.WriteLine($"[Share sheet] {intent.action} {intent.type}: " + string.Join(" | ", intent.extras.Select(e => e.Key + "=" + e.Value)));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string field)
        {
            if (typeof(T) == typeof(string))
            {
                string prefix = className == "android.content.Intent" && field.StartsWith("ACTION_") ? "android.intent.action." : "android.intent.extra.";
                return (T)(object)(prefix + field.Substring(field.IndexOf('_') + 1));
            }
            return (T)(object)new AndroidJavaObject(className + "." + field);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    internal class AsyncOperationLoad : AsyncOperation
    {
        internal string scene;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
        /// <summary>Replaces the scene at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        /// <summary>Loads in the background; the scene opens at the end of the first frame that allows activation.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperationLoad op = new AsyncOperationLoad { scene = sceneName };
            Engine.pendingAsync = op;
            return op;
        }
    }
}
