// Stand-in for the Unity engine, not Unity's code: the player loop that runs the scripts, the
// device and the player's services. Engine, Input.PressMouse / ReleaseMouse, Resources.Add,
// SceneManager.AddScene and Button.Click are the host's own small API: what the Unity player, the
// scene files and the device do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static float frameTime = 0.02f;
        // Set by Application.Quit: the player has ended.
        public static bool quit { get; internal set; }
        internal static bool loading, inFrame;
        internal static string sceneToLoad;
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // One frame: Start for scripts that have not started, FixedUpdate and a physics step,
        // Update, then the coroutines. Time.deltaTime is the frame scaled by Time.timeScale.
        // Scripts made during the frame have not started, so they wait for the next one; those
        // destroyed before their first frame, as a singleton's later copy in Awake, never start.
        public static void Frame()
        {
            inFrame = true;
            Time.deltaTime = frameTime * Time.timeScale;
            List<MonoBehaviour> scripts = Scripts();
            foreach (MonoBehaviour script in scripts)
            {
                if (!script.started && Runs(script) && !script.gameObject.doomed)
                {
                    script.started = true;
                    Send(script, "Start", null);
                }
            }
            Call(scripts, "FixedUpdate");
            Physics2D.Step(Time.deltaTime);
            EndStep();
            Call(scripts, "Update");
            foreach (KeyValuePair<MonoBehaviour, IEnumerator> coroutine in coroutines.ToArray())
            {
                if (coroutine.Key.destroyed || !coroutine.Key.gameObject.activeInHierarchy || !coroutine.Value.MoveNext())
                {
                    coroutines.Remove(coroutine);
                }
            }
            EndStep();
            Input.EndFrame();
            inFrame = false;
            if (sceneToLoad != null)
            {
                SceneManager.LoadScene(sceneToLoad);
            }
        }

        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Round(seconds / frameTime); frames > 0; frames--)
            {
                Frame();
            }
        }

        // Ends every object, kept ones too, and forgets what the device and services recorded.
        public static void Reset()
        {
            foreach (GameObject gameObject in GameObject.live.ToArray())
            {
                gameObject.DestroyNow();
            }
            doomed.Clear();
            coroutines.Clear();
            sceneToLoad = null;
            quit = false;
            Time.timeScale = 1f;
            Input.ReleaseMouse();
            Random.InitState(0);
            PlayerPrefs.DeleteAll();
            Analytics.Analytics.events.Clear();
            Social.achievements.Clear();
            Social.scores.Clear();
        }

        private static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject gameObject in GameObject.live)
            {
                scripts.AddRange(gameObject.GetComponents<MonoBehaviour>());
            }
            return scripts;
        }

        private static bool Runs(MonoBehaviour script)
        {
            return !script.destroyed && script.enabled && script.gameObject.activeInHierarchy;
        }

        private static void Call(List<MonoBehaviour> scripts, string methodName)
        {
            foreach (MonoBehaviour script in scripts)
            {
                if (script.started && Runs(script))
                {
                    Send(script, methodName, null);
                }
            }
        }

        private static void EndStep()
        {
            while (doomed.Count > 0)
            {
                GameObject gameObject = doomed[0];
                doomed.RemoveAt(0);
                gameObject.DestroyNow();
            }
        }

        // A message reaches the method of that name, private ones and those of base classes too.
        internal static void Send(Component component, string methodName, object value)
        {
            Type type = component.GetType();
            if (!methods.TryGetValue((type, methodName), out MethodInfo method))
            {
                for (Type declaring = type; method == null && declaring != typeof(object); declaring = declaring.BaseType)
                {
                    method = Array.Find(declaring.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), m => m.Name == methodName);
                }
                methods[(type, methodName)] = method;
            }
            if (method != null)
            {
                object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random(0);

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
        }
    }

    // The device: the host presses and releases the mouse or sets the touches.
    public static class Input
    {
        private static bool held, pressed;

        public static Touch[] touches { get; set; } = new Touch[0];
        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && held;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && pressed;
        }

        public static void PressMouse(Vector2 position)
        {
            held = pressed = true;
            mousePosition = position;
        }

        public static void ReleaseMouse()
        {
            held = pressed = false;
        }

        internal static void EndFrame()
        {
            pressed = false;
        }
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public float deltaTime;
        public Vector2 deltaPosition;
        public TouchPhase phase;
        public int tapCount;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    // Screen and world coordinates are the same.
    public class Camera : Behaviour
    {
        public static Camera main { get; } = new Camera();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return position;
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public enum SystemLanguage { English, Hungarian }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        // From the LANG variable: hu... is Hungarian, anything else English.
        public static SystemLanguage systemLanguage
        {
            get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("hu") ? SystemLanguage.Hungarian : SystemLanguage.English; }
        }

        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            prefs[key] = value;
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }

        public static int GetInt(string key)
        {
            return prefs.TryGetValue(key, out object value) && value is int i ? i : 0;
        }

        public static float GetFloat(string key)
        {
            return prefs.TryGetValue(key, out object value) && value is float f ? f : 0f;
        }

        public static string GetString(string key)
        {
            return prefs.TryGetValue(key, out object value) && value is string s ? s : "";
        }

        public static bool HasKey(string key)
        {
            return prefs.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();

        public static Object Load(string path, Type systemTypeInstance)
        {
            return assets.TryGetValue(path, out GameObject asset) ? asset : null;
        }

        // Host: the object becomes a prefab asset under the path. None of its scripts run.
        public static void Add(string path, GameObject prefab)
        {
            prefab.asset = true;
            GameObject.live.Remove(prefab);
            assets[path] = prefab;
        }
    }

    // The Google Play Games service: what is reported is recorded, and always taken. Its views are
    // printed with the screen: each achievement with its progress, each leaderboard's best score.
    public static class Social
    {
        public static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        public static readonly List<KeyValuePair<string, long>> scores = new List<KeyValuePair<string, long>>();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            callback(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores.Add(new KeyValuePair<string, long>(board, score));
            callback(true);
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("  achievements: " + string.Join(", ", achievements.Select(a => a.Key + " " + a.Value + "%")));
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("  leaderboards: " + string.Join(", ", scores.GroupBy(s => s.Key).Select(board => board.Key + " " + board.Max(s => s.Value))));
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> events = new List<KeyValuePair<string, IDictionary<string, object>>>();

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
            Debug.Log("Analytics " + customEventName + ": " + string.Join(", ", eventData.Select(value => value.Key + " " + value.Value)));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static string activeScene;

        // Host: the code that builds the named scene, as its scene file would be read.
        public static void AddScene(string name, Action build)
        {
            builders[name] = build;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeScene };
        }

        // Every object not kept with DontDestroyOnLoad goes, and the scene is built whole before
        // any of its objects wakes. Asked for during a frame, the load comes at the frame's end.
        public static void LoadScene(string sceneName)
        {
            Engine.sceneToLoad = Engine.inFrame ? sceneName : null;
            if (Engine.inFrame)
            {
                return;
            }
            foreach (GameObject gameObject in GameObject.live.ToArray())
            {
                Transform root = gameObject.transform;
                while (root.parent != null)
                {
                    root = root.parent;
                }
                if (!root.gameObject.persistent)
                {
                    gameObject.DestroyNow();
                }
            }
            activeScene = sceneName;
            Engine.loading = true;
            builders[sceneName]();
            Engine.loading = false;
            foreach (GameObject gameObject in GameObject.live.ToArray())
            {
                gameObject.Wake();
            }
        }
    }
}
