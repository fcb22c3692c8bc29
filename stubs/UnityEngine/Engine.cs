// Stand-in for the Unity engine (not Unity's code): the frame loop, time, input, console, layers and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    //the loaded scene and the frame the host runs
    public static class Frame
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        public static int count;
        public static string scene;
        public static Action<string> build;
        static GameObject hovered;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public int frame;
            public float until;

            public void Advance()
            {
                frame = count;
                bool more = false;
                try
                {
                    more = routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
                if (!more)
                {
                    routines.Remove(this);
                }
                until = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            }
        }

        static bool Live(MonoBehaviour m) => !m.destroyed && m.enabled && m.gameObject.activeInHierarchy;
        static List<MonoBehaviour> Behaviours() => objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        internal static void Send(GameObject g, string message, object arg = null)
        {
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList().Where(Live))
            {
                m.Call(message, arg);
            }
        }

        //starts, fixed update and physics, mouse, update, coroutines, then a scene load that was asked for
        public static void Run()
        {
            count++;
            Time.time = count * Time.deltaTime;
            Behaviours().Where(m => !m.started).ToList().ForEach(m => { if (Live(m)) { m.started = true; m.Call("Start"); } });
            // FixedUpdate runs exactly once per frame in this stub, unlike Unity, which may run it
            // zero or several times per frame.
            Behaviours().Where(m => m.started && Live(m)).ToList().ForEach(m => { if (Live(m)) m.Call("FixedUpdate"); });
            Physics.Step();
            if (Input.pointer != hovered)
            {
                if (hovered != null)
                {
                    Send(hovered, "OnMouseExit");
                }
                hovered = Input.pointer;
                if (hovered != null)
                {
                    Send(hovered, "OnMouseEnter");
                }
            }
            if (hovered != null && hovered.activeInHierarchy)
            {
                Send(hovered, "OnMouseOver");
                if (Input.GetMouseButtonDown(0))
                {
                    Send(hovered, "OnMouseDown");
                    hovered.GetComponent<UIElements.Button>()?.clicked?.Invoke();
                }
            }
            Behaviours().Where(m => m.started && Live(m)).ToList().ForEach(m => { if (Live(m)) m.Call("Update"); });
            foreach (Routine r in routines.ToList())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                }
                else if (r.frame < count && Time.time >= r.until)
                {
                    r.Advance();
                }
            }
            Input.down.Clear();
            if (SceneManager.pending != null)
            {
                Load(SceneManager.pending);
            }
        }

        //destroy the scene's objects, then the host builds the named scene
        public static void Load(string name)
        {
            SceneManager.pending = null;
            objects.Where(g => g.transform.parent == null).ToList().ForEach(Object.Destroy);
            routines.Clear();
            Physics.touching.Clear();
            Input.pointer = hovered = null;
            scene = name;
            build(name);
        }
    }

    public static class Time
    {
        /// <summary>
        /// deltaTime is fixed at 0.02 here and time advances by exactly that each frame, unlike
        /// Unity, where frame time varies.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
        public static float time;
    }

    //answers what the host set for this frame
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<string> down = new HashSet<string>();
        public static GameObject pointer;

        /// <summary>
        /// There is no smoothing: GetAxis gives the set value at once and GetAxisRaw is the same
        /// call, unlike Unity, which eases keyboard axes toward their target.
        /// </summary>
        public static float GetAxis(string axis) => axes.TryGetValue(axis, out float v) ? v : 0;
        public static float GetAxisRaw(string axis) => GetAxis(axis);
        public static bool GetButtonDown(string button) => down.Contains(button);
        public static bool GetKeyDown(string key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => down.Contains("mouse " + button);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        public static bool hasQuit;

        /// <summary>
        /// Only prints the address instead of opening it, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

        /// <summary>
        /// Prints a line and sets a flag the host loop checks, instead of closing the player as
        /// Unity does.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("Quit");
            hasQuit = true;
        }
    }

    //layer indices from the project's ProjectSettings/TagManager.asset
    public static class LayerMask
    {
        static List<string> layers;

        public static int NameToLayer(string name)
        {
            layers ??= File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"))
                .SkipWhile(l => l.Trim() != "layers:").Skip(1).TakeWhile(l => l.Trim().StartsWith("-"))
                .Select(l => l.Trim().Substring(1).Trim()).ToList();
            return name == "" ? -1 : layers.IndexOf(name);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static string pending;

        //loaded at the frame's end
        public static void LoadScene(string name) => pending = name;
    }
}
