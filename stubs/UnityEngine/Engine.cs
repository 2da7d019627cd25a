// Stand-in for the Unity engine's player loop (not Unity): runs the frames, messages, coroutines,
// invokes and level loads that the game's scripts rest on, and prints as text what a player would
// hear and what leaves the game (sound, open, load lines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>One frame: 0.02 s, scaled by Time.timeScale.</summary>
        public const float Step = 0.02f;

        /// <summary>The builders of the levels that Application.LoadLevel loads, by name.</summary>
        public static readonly Dictionary<string, Action> Levels = new Dictionary<string, Action>();
        /// <summary>Every line printed since the last Reset.</summary>
        public static readonly List<string> Lines = new List<string>();
        /// <summary>The last frame's GUI drawing, a line a texture or button.</summary>
        public static List<string> Drawing = new List<string>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static double time;
        internal static string pendingLevel;
        static List<string> drawing = new List<string>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public double at; }
        internal class Timer { public MonoBehaviour owner; public string method; public double at; public float rate; }

        internal static IEnumerable<GameObject> Live => objects.Where(o => o.activeInHierarchy);
        static List<MonoBehaviour> Scripts() => Live.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>An empty world at time 0, for a new run.</summary>
        public static void Reset()
        {
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            timers.Clear();
            Levels.Clear();
            Lines.Clear();
            Drawing = new List<string>();
            time = 0;
            pendingLevel = null;
            Time.timeScale = 1;
            AudioListener.volume = 1;
            Random.source = new System.Random(1);
            Physics.touching.Clear();
            Input.Clear();
            Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        }

        public static void Say(string line)
        {
            Lines.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>Runs the given seconds of frames, 50 a second.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Step); i > 0; i--) Frame();
        }

        public static void Frame()
        {
            Time.deltaTime = Step * Time.timeScale;
            time += Time.deltaTime;
            foreach (MonoBehaviour script in Scripts().Where(s => !s.loaded))
            {
                script.loaded = true;
                Call(script, "Awake", null);
                Call(script, "Main", null);
            }
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start", null);
            }
            if (Time.timeScale != 0)
            {
                Broadcast("FixedUpdate");
                foreach (Rigidbody body in Live.SelectMany(o => o.components.OfType<Rigidbody>()).Where(b => !b.isKinematic))
                    body.transform.position += body.velocity * Time.deltaTime;
                Physics.Triggers();
            }
            Broadcast("Update");
            foreach (Timer timer in timers.ToList())
            {
                if (!timer.owner.gameObject.activeInHierarchy) timers.Remove(timer);
                else if (time + 1e-6 >= timer.at)
                {
                    if (timer.rate > 0) timer.at += timer.rate;
                    else timers.Remove(timer);
                    Call(timer.owner, timer.method, null);
                }
            }
            foreach (Routine routine in routines.ToList())
            {
                if (!routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
                else if (time + 1e-6 >= routine.at) Resume(routine);
            }
            Broadcast("LateUpdate");
            drawing = new List<string>();
            Broadcast("OnGUI");
            Drawing = drawing;

            foreach (GameObject o in doomed) o.destroyed = true;
            doomed.Clear();
            objects.RemoveAll(o => o.gone);
            if (pendingLevel != null) Load(pendingLevel);
            Input.Clear();
        }

        static void Load(string level)
        {
            pendingLevel = null;
            Say("load " + level);
            foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.persistent)) o.destroyed = true;
            objects.RemoveAll(o => o.gone);
            if (Levels.TryGetValue(level, out Action build)) build();
            else Console.Error.WriteLine("no level " + level);
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour script in Scripts().Where(s => s.started))
                if (script.gameObject.activeInHierarchy) Call(script, message, null);
        }

        /// <summary>Runs a coroutine to its next yield.</summary>
        internal static void Resume(Routine routine)
        {
            if (!routine.steps.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.at = time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
            if (!routines.Contains(routine)) routines.Add(routine);
        }

        /// <summary>Sends a message to every script of the object; true when one has the method.</summary>
        internal static bool Message(GameObject target, string method, object argument)
        {
            bool found = false;
            foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList())
                found |= Call(script, method, argument);
            return found;
        }

        /// <summary>Calls the script's method of that name, public or not, with 0 or 1 argument; an IEnumerator runs as a coroutine.</summary>
        static bool Call(MonoBehaviour script, string method, object argument)
        {
            Type type = script.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo info))
                methods[(type, method)] = info = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= 1);
            if (info == null) return false;
            object result = info.Invoke(script, BindingFlags.DoNotWrapExceptions, null,
                info.GetParameters().Length == 1 ? new[] { argument } : null, null);
            if (result is IEnumerator steps) script.StartCoroutine(steps);
            return true;
        }

        // The host's input, for the next frame.
        public static void Press(KeyCode key) => Input.keys.Add(key);
        public static void Click(float x, float y) => Input.click = new Vector2(x, y);
        public static void AddTouch(TouchPhase phase, float x, float y) =>
            Input.touchList.Add(new Touch { phase = phase, position = new Vector2(x, y) });
        public static void Point(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);

        internal static void Draw(string line) => drawing.Add(line);
    }

    public static class Time
    {
        /// <summary>Scaled seconds since the start.</summary>
        public static float time => (float)Engine.time;
        /// <summary>The frame's step; 0 while paused.</summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>The level loads at the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.pendingLevel = name;
        public static void OpenURL(string url) => Engine.Say("open " + url);
    }

    /// <summary>The editor's drawing: nothing to draw here.</summary>
    public static class Debug
    {
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
