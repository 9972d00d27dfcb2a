// Stand-in for the Unity engine (not Unity's code): the player loop. One call of Frame is one
// frame: Start for new behaviours, Update, coroutines (null and WaitForSeconds), OnGUI,
// WaitForEndOfFrame, then deferred destroys and a pending scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Player
    {
        /// <summary>Game time of one frame, in seconds.</summary>
        public const float frameTime = 1f / 60f;

        /// <summary>Set by Application.Quit: the host stops stepping frames.</summary>
        public static bool quit;

        internal static List<GameObject> objects = new List<GameObject>();
        /// <summary>Counts the changes to which objects and components are live and active.</summary>
        internal static int changes;
        internal static bool building;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Empties the world: every object is destroyed, time and settings start again.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) Remove(go);
            coroutines.Clear();
            toDestroy.Clear();
            quit = false;
            Time.Reset();
            AudioListener.pause = false;
            SceneManager.Reset();
            Resources.Reset();
        }

        /// <summary>Builds objects as a scene or prefab file would hold them; Awake runs once all are built.</summary>
        public static void Build(Action build)
        {
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) go.AwakeInHierarchy();
        }

        /// <summary>One frame; true if a scene was loaded at its end.</summary>
        public static bool Frame()
        {
            Time.Advance();
            bool again = true;
            while (again)
            {
                again = false;
                foreach (MonoBehaviour b in Behaviours())
                    if (!b.started && b.isActiveAndEnabled)
                    {
                        b.started = true;
                        again = true;
                        Send(b, "Start");
                    }
            }
            // Only Update runs here; Unity also sends FixedUpdate and LateUpdate.
            SendAll("Update");
            // A routine that yields any other value, such as a number, a Coroutine or an
            // AsyncOperation, is never resumed here; Unity resumes it after a frame or once that
            // work ends.
            Resume(wait => wait == null || wait is WaitForSeconds w && Time.time >= w.until);
            GUI.drawn.Clear();
            // Sent once per frame here; Unity sends OnGUI at least for layout and repaint, and
            // again per input event.
            SendAll("OnGUI");
            Resume(wait => wait is WaitForEndOfFrame);
            foreach (Object o in toDestroy.ToArray()) Remove(o);
            toDestroy.Clear();
            return SceneManager.LoadPending();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        static void SendAll(string message)
        {
            foreach (MonoBehaviour b in Behaviours()) if (b.started && b.isActiveAndEnabled) Send(b, message);
        }

        internal static void Awake(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            if (c is MonoBehaviour b) Send(b, "Awake");
            else if (c is AudioSource a && a.playOnAwake && a.clip != null) a.Play();
        }

        /// <summary>Calls a message method the way the engine does: private ones and base classes' ones too.</summary>
        static void Send(MonoBehaviour b, string message)
        {
            MethodInfo method = Message(b.GetType(), message);
            if (method == null) return;
            try
            {
                object result = method.Invoke(b, null);
                if (result is IEnumerator routine) b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static MethodInfo Message(Type type, string message)
        {
            if (messages.TryGetValue((type, message), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return messages[(type, message)] = found;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            if (Step(c)) coroutines.Add(c);
            return c;
        }

        /// <summary>Runs the routine to its next yield; false once it has ended.</summary>
        static bool Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
            c.wait = c.routine.Current;
            if (c.wait is WaitForSeconds w) w.until = Time.time + w.seconds;
            return true;
        }

        static void Resume(Func<object, bool> due)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (due(c.wait) && !Step(c)) coroutines.Remove(c);
            }
        }

        internal static void Destroy(Object o)
        {
            if (o != null && !toDestroy.Contains(o)) toDestroy.Add(o);
        }

        /// <summary>
        /// Sends no OnDisable or OnDestroy here; Unity sends both to a destroyed object's
        /// behaviours.
        /// </summary>
        internal static void Remove(Object o)
        {
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
                go.transform.SetParent(null);
                objects.Remove(go);
                changes++;
                foreach (Component c in go.components) c.destroyed = true;
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        internal float until;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public static class Time
    {
        static float scale = 1;

        public static float timeScale { get { return scale; } set { scale = value; } }
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float realtimeSinceStartup { get; private set; }

        internal static void Advance()
        {
            // Each frame lasts exactly frameTime here; Unity measures the real time between
            // frames.
            deltaTime = Player.frameTime * scale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
            realtimeSinceStartup += Player.frameTime;
        }

        internal static void Reset()
        {
            scale = 1;
            deltaTime = time = timeSinceLevelLoad = realtimeSinceStartup = 0;
        }
    }
}
