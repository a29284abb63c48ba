// Stand-in for the Unity engine: MonoBehaviour with Unity's messages, coroutines and Invoke, and
// Host, this stand-in's own API (not Unity's) with which a program plays the engine's part: it runs
// frames of game time, clicks objects and lists the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        private readonly List<IEnumerator> routines = new List<IEnumerator>();
        private readonly Dictionary<IEnumerator, (int frame, double time)> resumeAt = new Dictionary<IEnumerator, (int, double)>();
        private readonly List<(double time, string method)> invokes = new List<(double, string)>();

        internal override void OnWake() => Host.Send(this, "Awake");

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            routines.Add(routine);
            Resume(routine);
            return new Coroutine();
        }

        public void StopCoroutine(IEnumerator routine) => routines.Remove(routine);

        public void Invoke(string methodName, float time) => invokes.Add((Host.now + time, methodName));

        private void Resume(IEnumerator routine)
        {
            if (!routine.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            double wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            resumeAt[routine] = (Host.frame + 1, Host.now + wait);
        }

        /// Runs the invokes and coroutines that are due at this frame.
        internal void RunDue()
        {
            foreach (var call in invokes.Where(i => i.time <= Host.now + Host.Epsilon).ToList())
            {
                invokes.Remove(call);
                Host.Send(this, call.method);
            }
            if (!gameObject.activeInHierarchy)
                routines.Clear();
            foreach (IEnumerator routine in routines.ToList())
            {
                var due = resumeAt[routine];
                if (routines.Contains(routine) && Host.frame >= due.frame && Host.now + Host.Epsilon >= due.time)
                    Resume(routine);
            }
        }
    }

    public sealed class Coroutine { }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float deltaTime => Host.delta;
        public static float time => (float)Host.now;
        public static int frameCount => Host.frame;
    }

    /// <summary>
    /// The host's side of the stand-in: what Unity's player loop and input do.
    /// </summary>
    public static class Host
    {
        internal const double Epsilon = 1e-5;
        private static readonly List<GameObject> scene = new List<GameObject>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static int frame;
        internal static double now;
        internal static float delta;

        /// Length of one frame in game time.
        public static float FrameTime = 1f / 60f;

        /// Where Debug.Log and the speaker write; the console unless a program sets another.
        public static TextWriter Output = Console.Out;

        /// Every object of the scene, children included, in the order they were made.
        public static IReadOnlyList<GameObject> Objects => scene.ToArray();

        /// Clears the scene and game time, as loading a new scene does.
        public static void Reset()
        {
            foreach (GameObject go in scene.ToArray())
                go.DestroyTree();
            scene.Clear();
            frame = 0;
            now = 0;
            delta = 0;
        }

        /// A GameObject held out of the running scene, as a prefab asset is: only its copies run.
        public static GameObject Prefab(string name) => new GameObject(name, false) { isPrefab = true };

        /// Runs frames for the given span of game time.
        public static void Run(float seconds)
        {
            for (double end = now + seconds - Epsilon; now < end;)
                Frame();
        }

        /// One frame: Start for behaviours that have not started, then Update, then due invokes and
        /// coroutines.
        public static void Frame()
        {
            frame++;
            delta = FrameTime;
            now += FrameTime;
            List<MonoBehaviour> live = Behaviours().ToList();
            foreach (MonoBehaviour b in live.Where(b => !b.started && Runs(b)))
            {
                b.started = true;
                if (Send(b, "Start") is IEnumerator routine)
                    b.StartCoroutine(routine);
            }
            foreach (MonoBehaviour b in live.Where(b => b.started && Runs(b)))
                Send(b, "Update");
            foreach (MonoBehaviour b in live.Where(b => !b.destroyed))
                b.RunDue();
        }

        /// A press and release of the pointer on the object, as a tap on a touch screen.
        public static void Click(GameObject target)
        {
            SendMouse(target, "OnMouseDown");
            SendMouse(target, "OnMouseUp");
            SendMouse(target, "OnMouseUpAsButton");
        }

        /// The pointer moves onto the object.
        public static void PointerEnter(GameObject target) => SendMouse(target, "OnMouseEnter");

        /// The pointer leaves the object.
        public static void PointerExit(GameObject target) => SendMouse(target, "OnMouseExit");

        private static void SendMouse(GameObject target, string message)
        {
            if (!target.activeInHierarchy)
                return;
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().Where(Runs).ToList())
                Send(b, message);
        }

        internal static void Add(GameObject go)
        {
            scene.Add(go);
            foreach (Transform child in go.transform.children)
                Add(child.gameObject);
        }

        internal static void Remove(GameObject go) => scene.Remove(go);

        internal static void Log(string text) => Output.WriteLine(text);

        private static IEnumerable<MonoBehaviour> Behaviours() =>
            scene.ToArray().SelectMany(go => go.components.OfType<MonoBehaviour>());

        private static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        /// Calls a Unity message on the behaviour: a method without parameters of that name, found
        /// on the behaviour's class or a base class, private or public.
        internal static object Send(MonoBehaviour target, string message)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(type, message)] = method;
            }
            try
            {
                return method?.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
