// Stand-in for Unity's player loop and platform (Time, SceneManager, Application, Input,
// PlayerPrefs, Debug): 30 frames a second; what a player would see or hear is written to standard
// output, a line each. Only what the game's scripts and the example call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
            internal float repeat;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static (int index, AsyncOperation operation)? pendingScene;
        internal static double time;
        internal static long frame;
        internal static bool building;

        internal static void Write(string line) => Console.Out.WriteLine(line);

        internal static object Call(MonoBehaviour behaviour, string method)
        {
            var info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try
            {
                return info?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                // As Unity does, an exception in a script is written out and the game goes on.
                Write("error in " + behaviour.GetType().Name + "." + method + ": " + e.InnerException);
                return null;
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours(IEnumerable<GameObject> list)
        {
            return list.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        // Awake, once, then OnEnable, for the behaviours on these objects that are now active.
        internal static void Wake(IEnumerable<GameObject> list)
        {
            var behaviours = Behaviours(list);
            foreach (var b in behaviours.Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (var b in behaviours.Where(b => b.enabled && b.gameObject.activeInHierarchy))
            {
                Call(b, "OnEnable");
            }
        }

        // The objects turned off: OnDisable, and their coroutines stop.
        internal static void Sleep(List<GameObject> list)
        {
            foreach (var b in list.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken && b.enabled))
            {
                Call(b, "OnDisable");
            }
            coroutines.RemoveAll(co => list.Contains(co.owner.gameObject));
        }

        internal static void Frame()
        {
            frame++;
            time += Time.deltaTime;
            if (pendingScene is (int loadIndex, null))
            {
                // As in Unity, a scene asked for with LoadScene is swapped in before any script of the old scene runs again.
                Load(loadIndex);
                return;
            }
            Input.current = Input.next;
            Input.next = new HashSet<KeyCode>();
            foreach (var b in Behaviours(objects).Where(b => b.enabled && b.awoken && !b.started))
            {
                if (b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    if (Call(b, "Start") is System.Collections.IEnumerator routine)
                    {
                        b.StartCoroutine(routine);
                    }
                }
            }
            // Only Start and Update are called. FixedUpdate, LateUpdate and OnDestroy, which Unity
            // also calls, never run.
            foreach (var b in Behaviours(objects).Where(b => b.enabled && b.started))
            {
                if (b.enabled && b.gameObject.activeInHierarchy)
                {
                    Call(b, "Update");
                }
            }
            foreach (var co in coroutines.ToList())
            {
                if (coroutines.Contains(co) && co.Ready)
                {
                    co.Step();
                }
            }
            foreach (var call in invokes.ToList().Where(call => call.due <= time + 1e-9))
            {
                Call(call.owner, call.method);
                call.due += call.repeat;
                if (call.repeat < 0)
                {
                    invokes.Remove(call);
                }
            }
            // Bodies and agents move once per frame, after every script's Update. Unity steps
            // physics in fixed steps before Update.
            foreach (var g in objects.Where(g => g.activeInHierarchy).ToList())
            {
                g.GetComponent<Rigidbody>()?.Move();
                g.GetComponent<AI.NavMeshAgent>()?.Move();
            }
            foreach (var g in destroying.SelectMany(g => g.Tree()).ToList())
            {
                Remove(g);
            }
            destroying.Clear();
            if (pendingScene is (int index, AsyncOperation operation))
            {
                if (operation.progress < 0.9f)
                {
                    operation.progress = Math.Min(0.9f, operation.progress + 0.3f);
                }
                else
                {
                    Load(index);
                    operation.isDone = true;
                }
            }
        }

        static void Remove(GameObject g)
        {
            g.destroyed = true;
            g.transform.parent = null;
            objects.Remove(g);
            coroutines.RemoveAll(co => co.owner.gameObject == g);
            invokes.RemoveAll(call => call.owner.gameObject == g);
        }

        static void Load(int index)
        {
            pendingScene = null;
            foreach (var g in objects.ToList())
            {
                Remove(g);
            }
            building = true;
            scenes[index].build();
            building = false;
            Application.isPlaying = true;
            Write("scene " + scenes[index].name);
            Wake(objects.ToList());
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Every frame lasts exactly a thirtieth of a second times timeScale. In Unity, deltaTime
        /// follows the real frame time.
        /// </summary>
        public static float deltaTime => timeScale / 30f;

        // Stand-in only: runs frames for that many seconds, at least one, while the game plays.
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Max(1, Math.Round(seconds * 30)) && (Application.isPlaying || Engine.pendingScene != null); i++)
            {
                Engine.Frame();
            }
        }
    }

    public class AsyncOperation
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Write(message?.ToString());

        /// <summary>
        /// Draws nothing; Unity draws the ray in the editor's Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public static class Application
    {
        // True from the first scene load until Quit.
        public static bool isPlaying { get; internal set; }

        public static void OpenURL(string url) => Engine.Write("url " + url);

        public static void Quit()
        {
            foreach (var b in Engine.objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
            {
                Engine.Call(b, "OnApplicationQuit");
            }
            Engine.Write("quit");
            foreach (var g in Engine.objects.ToList())
            {
                g.destroyed = true;
            }
            Engine.objects.Clear();
            Engine.coroutines.Clear();
            Engine.invokes.Clear();
            Engine.pendingScene = null;
            isPlaying = false;
        }
    }

    public enum KeyCode
    {
        Escape,
        Menu,
    }

    public static class Input
    {
        internal static HashSet<KeyCode> current = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();

        // Stand-in only: the key is down during the next frame.
        public static void Press(KeyCode key) => next.Add(key);

        public static bool GetKeyDown(KeyCode key) => current.Contains(key);
        /// <summary>
        /// This gives the same answer as GetKeyDown, so a key is held for one frame only. Unity's
        /// GetKey stays true for as long as the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => current.Contains(key);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Preferences live in memory only and are lost when the program ends. Unity saves them to
        /// disk.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Stand-in only: registers a scene at the next build index, once; build makes its objects.
        public static void AddScene(string name, Action build)
        {
            if (IndexOf(name) < 0)
            {
                Engine.scenes.Add((name, build));
            }
        }

        // The load happens at the start of the next frame; that frame runs no script.
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = (sceneBuildIndex, null);
        public static void LoadScene(string sceneName) => LoadScene(IndexOf(sceneName));

        // The progress rises over a few frames to 0.9; then the scene switches and isDone is true.
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var operation = new AsyncOperation();
            Engine.pendingScene = (sceneBuildIndex, operation);
            return operation;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(IndexOf(sceneName));

        static int IndexOf(string sceneName) => Engine.scenes.FindIndex(s => s.name == sceneName);
    }
}
