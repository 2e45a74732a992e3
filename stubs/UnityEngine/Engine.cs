// Stand-in for the Unity engine: the frame loop that a host drives, with time, input, logging and
// player preferences. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine. Each Step is one frame of one fixed physics step: new scripts
    /// get Awake and OnEnable, live ones Start, then FixedUpdate, physics messages, Update, due
    /// Invokes and LateUpdate.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour script, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();

        internal static IEnumerable<MonoBehaviour> Scripts(GameObject go) => go.components.OfType<MonoBehaviour>().ToArray();
        static MonoBehaviour[] SceneScripts() => objects.Where(go => go.inScene).SelectMany(Scripts).ToArray();
        internal static GameObject FindActive(Func<GameObject, bool> match) => objects.FirstOrDefault(go => go.inScene && go.activeInHierarchy && match(go));

        /// <summary>Keeps an object and its children out of the scene, to be instantiated.</summary>
        public static void MakePrefab(GameObject go) => go.isPrefab = true;

        internal static void Refresh(GameObject go)
        {
            foreach (MonoBehaviour mb in Scripts(go)) mb.Refresh();
            for (int i = 0; i < go.transform.childCount; i++) Refresh(go.transform.GetChild(i).gameObject);
        }

        public static void Step()
        {
            foreach (MonoBehaviour mb in SceneScripts())
            {
                mb.ready = true;
                mb.Refresh();
            }
            foreach (MonoBehaviour mb in SceneScripts().Where(mb => mb.live && !mb.started))
            {
                mb.started = true;
                mb.Call("Start");
            }
            Message("FixedUpdate");
            Physics.Step();
            Message("Update");
            foreach (var due in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToArray())
            {
                invokes.Remove(due);
                due.script.Call(due.method);
            }
            Message("LateUpdate");
            Time.time += Time.deltaTime;
            Input.EndFrame();
        }

        static void Message(string method)
        {
            foreach (MonoBehaviour mb in SceneScripts())
                if (mb.live && mb.started) mb.Call(method);
        }

        /// <summary>Steps as many frames as fit in the given seconds.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Step();
        }

        public static void Quit()
        {
            foreach (MonoBehaviour mb in SceneScripts()) mb.Call("OnApplicationQuit");
        }

        /// <summary>Empties the scene and starts time, input and preferences afresh.</summary>
        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            Physics.Clear();
            Time.time = 0;
            Input.Clear();
            PlayerPrefs.DeleteAll();
        }
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static bool held, wasHeld;

        /// <summary>Where the pointer is; the host sets it.</summary>
        public static Vector3 mousePosition;
        /// <summary>The host presses or releases the pointer's button.</summary>
        public static void SetMouseButton(bool down) => held = down;
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static bool GetMouseButton(int button) => held;
        public static bool GetMouseButtonDown(int button) => held && !wasHeld;
        public static bool GetMouseButtonUp(int button) => !held && wasHeld;
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;

        internal static void EndFrame() => wasHeld = held;
        internal static void Clear()
        {
            axes.Clear();
            held = wasHeld = false;
            mousePosition = Vector3.zero;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }
}
