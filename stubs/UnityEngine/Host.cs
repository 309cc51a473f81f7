// Stands in for Unity: the host's part (the scene and its frame step), time, input, screen,
// application, immediate-mode GUI and log, as far as the scripts and the start need them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Scene
    {
        public static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly Dictionary<GameObject, float> dying = new Dictionary<GameObject, float>();
        static readonly List<(IEnumerator body, float at)> routines = new List<(IEnumerator, float)>();

        // A prefab lives outside the scene: it gets no calls, only copies of it do.
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            roots.Remove(prefab);
            return prefab;
        }

        public static IEnumerable<GameObject> Objects() => roots.ToArray().SelectMany(root => root.Tree());

        public static void Clear()
        {
            roots.Clear();
            dying.Clear();
            routines.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            GUI.box = null;
            Application.levels.Clear();
        }

        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            List<GameObject> all = Objects().ToList();
            // Bodies move only by velocity times the scaled step, once per frame, with no gravity
            // or collisions, unlike a default Rigidbody in Unity.
            foreach (Rigidbody body in all.Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null))
                body.position += body.velocity * Time.deltaTime;
            List<MonoBehaviour> scripts = all.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start", null);
            }
            foreach (MonoBehaviour script in scripts)
                Call(script, "Update", null);
            foreach (var routine in routines.ToArray())
                if (Time.time >= routine.at)
                {
                    routines.Remove(routine);
                    Run(routine.body);
                }
            // OnGUI runs exactly once per frame here, whereas Unity may call it several times a
            // frame, once per GUI event.
            foreach (MonoBehaviour script in scripts)
                Call(script, "OnGUI", null);
            foreach (var death in dying.Where(d => Time.time >= d.Value).ToArray())
            {
                dying.Remove(death.Key);
                Transform parent = death.Key.transform.parent;
                if (parent != null)
                    parent.children.Remove(death.Key.transform);
                else
                    roots.Remove(death.Key);
            }
            Input.keyDown = KeyCode.None;
        }

        internal static bool Holds(GameObject o)
        {
            Transform t = o.transform;
            while (t.parent != null)
                t = t.parent;
            return roots.Contains(t.gameObject);
        }

        // Calls a script's method by name, with the value where it takes one, and starts it as a
        // coroutine where it returns IEnumerator.
        internal static void Call(MonoBehaviour script, string method, object value)
        {
            MethodInfo m = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(c => c.Name == method && c.GetParameters().Length <= 1);
            if (m == null)
                return;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            if (m.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator routine)
                Run(routine);
        }

        static void Run(IEnumerator body)
        {
            // Only a WaitForSeconds delays the resume. A routine started from Start or Update that
            // yields anything else runs again in the same Step, whereas Unity waits for the next
            // frame.
            if (body.MoveNext())
                routines.Add((body, Time.time + ((body.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public enum KeyCode { None, Escape }

    public enum TouchPhase { Began, Moved }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    // Set by the host: a key pressed lasts the one frame that the host steps next.
    public static class Input
    {
        public static bool mouseHeld;
        public static Vector3 mousePosition;
        public static KeyCode keyDown;
        public static List<Touch> touches = new List<Touch>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetKeyDown(KeyCode key) => key == keyDown;
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
    }

    public static class Screen
    {
        public static int width = 1024, height = 768;
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static List<int> levels = new List<int>();
        public static bool quit;

        public static int loadedLevel => levels.Last();
        /// <summary>
        /// This only records the index; unlike Unity, no scene is loaded and the current objects
        /// stay.
        /// </summary>
        public static void LoadLevel(int index) => levels.Add(index);
        public static void Quit() => quit = true;
    }

    // Set by the host: a Button whose label it clicks answers true, once.
    public static class GUI
    {
        public static GUISkin skin;
        public static string box, click;

        public static void Box(Rect position, string text) => box = text;

        public static bool Button(Rect position, string text)
        {
            if (text != click)
                return false;
            click = null;
            return true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => System.Diagnostics.Trace.WriteLine(message);
    }
}
