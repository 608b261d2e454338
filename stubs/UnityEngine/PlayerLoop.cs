// Stand-in for the Unity engine (UnityEngine), not the engine itself: the player loop, the one call
// that the stand-in adds (the host runs the scene a frame at a time), with coroutines and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string name;
            public int resumeFrame;
            public double resumeTime;
        }

        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Runs one frame of the given seconds, scaled by Time.timeScale: Awake and OnEnable for the
        /// components not yet awake (all of them before any Start), Start before a component's first
        /// Update, then Update, the coroutines and LateUpdate, each in creation order.
        /// </summary>
        public static void RunFrame(float seconds)
        {
            Time.Advance(seconds);
            foreach (MonoBehaviour behaviour in Running(b => !b.awoken))
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
                if (behaviour.enabled)
                {
                    Send(behaviour, "OnEnable");
                }
            }
            foreach (MonoBehaviour behaviour in Running(b => b.awoken && b.enabled && !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Running(b => b.started && b.enabled))
            {
                Send(behaviour, "Update");
            }
            foreach (Routine routine in routines.ToList())
            {
                if (Time.frameCount >= routine.resumeFrame && Time.elapsed + 1e-5 >= routine.resumeTime && routine.owner && !Step(routine))
                {
                    routines.Remove(routine);
                }
            }
            foreach (MonoBehaviour behaviour in Running(b => b.started && b.enabled))
            {
                Send(behaviour, "LateUpdate");
            }
        }

        /// <summary>
        /// The components on active objects that meet the condition when their turn comes.
        /// </summary>
        static IEnumerable<MonoBehaviour> Running(Func<MonoBehaviour, bool> condition)
        {
            return behaviours.ToList().Where(b => b && b.gameObject.activeSelf && condition(b));
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body, string name = null)
        {
            Routine routine = new Routine { owner = owner, body = body, name = name };
            if (Step(routine))
            {
                routines.Add(routine);
            }
        }

        /// <summary>
        /// Runs the routine to its next yield: WaitForSeconds waits on scaled time, anything else a
        /// frame. False once it has ended.
        /// </summary>
        static bool Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                return false;
            }
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.resumeFrame = Time.frameCount + 1;
            routine.resumeTime = Time.elapsed + (wait == null ? 0 : wait.seconds);
            return true;
        }

        /// <summary>
        /// Ends the owner's coroutines started by this method name.
        /// </summary>
        internal static void StopCoroutine(MonoBehaviour owner, string name)
        {
            routines.RemoveAll(routine => routine.owner == owner && routine.name == name);
        }

        internal static void StopCoroutines(GameObject gameObject)
        {
            routines.RemoveAll(routine => routine.owner.gameObject == gameObject);
        }

        /// <summary>
        /// Calls the named method, public or not, declared on the component's class or a base of it,
        /// with the value when it takes a parameter; an IEnumerator result runs as a coroutine.
        /// </summary>
        internal static void Send(MonoBehaviour behaviour, string methodName, object value = null)
        {
            MethodInfo method = Find(behaviour.GetType(), methodName);
            if (method == null)
            {
                return;
            }
            object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
            if (method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null) is IEnumerator routine)
            {
                StartCoroutine(behaviour, routine, methodName);
            }
        }

        static MethodInfo Find(Type type, string methodName)
        {
            if (!methods.TryGetValue((type, methodName), out MethodInfo method))
            {
                for (Type declaring = type; method == null && declaring != typeof(MonoBehaviour); declaring = declaring.BaseType)
                {
                    method = declaring.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
                }
                methods[(type, methodName)] = method;
            }
            return method;
        }

        /// <summary>
        /// Empties the scene, as a level load does.
        /// </summary>
        internal static void Clear()
        {
            foreach (GameObject gameObject in GameObject.scene.ToList())
            {
                Object.Destroy(gameObject);
            }
            routines.Clear();
        }
    }

    public static class Time
    {
        internal static double elapsed;

        public static float timeScale = 1;

        public static float deltaTime { get; private set; }

        public static float time => (float)elapsed;

        public static int frameCount { get; private set; }

        internal static void Advance(float seconds)
        {
            deltaTime = seconds * timeScale;
            elapsed += deltaTime;
            frameCount++;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
