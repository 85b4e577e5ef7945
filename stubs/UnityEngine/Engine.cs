// Stand-in for the Unity engine (UnityEngine): the player loop that the host steps (Engine), script messages and
// coroutines, Time, Input, Random, Debug, Application and the attributes that src/ uses. The host (example/, tests)
// builds a scene, presses keys through Input and calls Engine.Step once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// The frame loop. Each Step is one frame: Start for new scripts, one 0.02 s fixed step while timeScale > 0
    /// (FixedUpdate, then the 2D physics with its trigger messages), Update, coroutines, the animators, LateUpdate,
    /// then the deferred destroys, the UI layout and a requested scene load. Destroys asked for between frames (while
    /// the host builds a scene or sends a drag) take effect before the next frame starts.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Takes an object out of the scene as an asset to copy: it gets no calls and is not found, but Instantiate
        /// copies it into the scene. Mark the root before adding scripts to it or its children.
        /// </summary>
        public static void Prefab(GameObject root)
        {
            roots.Remove(root);
            root.prefab = true;
        }

        /// <summary>
        /// Empties the scene and the engine's state (time, input, scene, physics settings), for a new run.
        /// </summary>
        public static void Reset()
        {
            foreach (var root in roots.ToArray())
            {
                DestroyNow(root);
            }
            destroys.Clear();
            behaviours.Clear();
            coroutines.Clear();
            Time.Reset();
            Input.keys.Clear();
            Input.axes.Clear();
            Input.EndFrame();
            SceneManager.Reset();
            Physics2D.Reset();
            Application.quitting = null;
        }

        public static void Step()
        {
            Flush();
            Time.Advance();
            for (int i = 0; i < behaviours.Count; i++)
            {
                var b = behaviours[i];
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics2D.Simulate();
            }
            Each("Update");
            RunCoroutines();
            foreach (var animator in Object.FindObjectsOfType<Animator>())
            {
                animator.Apply();
            }
            Each("LateUpdate");
            Flush();
            foreach (var grid in Object.FindObjectsOfType<GridLayoutGroup>())
            {
                grid.Layout();
            }
            SceneManager.LoadPending();
            Input.EndFrame();
            behaviours.RemoveAll(b => b.destroyed);
        }

        static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.go.activeInHierarchy;

        static void Each(string message)
        {
            for (int i = 0; i < behaviours.Count; i++)
            {
                var b = behaviours[i];
                if (b.started && Live(b))
                {
                    Send(b, message);
                }
            }
        }

        /// <summary>
        /// Calls a message by name as the engine does: the most derived declaration, private ones included.
        /// An exception is logged and the frame goes on.
        /// </summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            var key = (target.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = target.GetType(); t != null && method == null; t = t.BaseType)
                {
                    method = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                methods[key] = method;
            }
            try
            {
                method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(target.GetType().Name + "." + message + ": " + e.InnerException);
            }
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                behaviours.Add(b);
                Send(b, "Awake");
            }
        }

        /// <summary>
        /// Awakes the scripts under g that have just come alive.
        /// </summary>
        internal static void Wake(GameObject g)
        {
            foreach (var b in g.GetComponentsInChildren<MonoBehaviour>())
            {
                Awake(b);
            }
        }

        internal static void Disable(MonoBehaviour b)
        {
            if (b.awoken && b.enabled && !b.destroyed)
            {
                Send(b, "OnDisable");
            }
        }

        /// <summary>
        /// g and its descendants, depth first; activeOnly skips inactive objects and what lies under them.
        /// </summary>
        internal static IEnumerable<GameObject> Tree(GameObject g, bool activeOnly)
        {
            if (activeOnly && !g.active)
            {
                yield break;
            }
            yield return g;
            foreach (var child in g.transform.children.ToArray())
            {
                foreach (var x in Tree(child.gameObject, activeOnly))
                {
                    yield return x;
                }
            }
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (var root in roots.ToArray())
            {
                foreach (var g in Tree(root, true))
                {
                    yield return g;
                }
            }
        }

        static void Flush()
        {
            for (int i = 0; i < destroys.Count; i++)
            {
                if (destroys[i].at <= Time.now + 1e-6)
                {
                    var obj = destroys[i].obj;
                    destroys.RemoveAt(i--);
                    DestroyNow(obj);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is GameObject g)
            {
                foreach (var b in g.GetComponentsInChildren<MonoBehaviour>())
                {
                    Disable(b);
                }
                foreach (var x in Tree(g, false))
                {
                    x.destroyed = true;
                    x.components.ForEach(c => c.destroyed = true);
                }
                if (g.transform.parentT != null)
                {
                    g.transform.parentT.children.Remove(g.transform);
                }
                roots.Remove(g);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b && c.go.activeInHierarchy)
                {
                    Disable(b);
                }
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            if (Advance(c))
            {
                coroutines.Add(c);
            }
            return c;
        }

        static bool Advance(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                return false;
            }
            c.frame = Time.frameCount;
            c.realtime = c.routine.Current is WaitForSecondsRealtime;
            c.until = c.routine.Current is WaitForSeconds w ? Time.now + w.seconds
                : c.routine.Current is WaitForSecondsRealtime r ? Time.realNow + r.seconds : 0;
            return true;
        }

        static void RunCoroutines()
        {
            for (int i = 0; i < coroutines.Count; i++)
            {
                var c = coroutines[i];
                bool live = !c.owner.destroyed && c.owner.go.activeInHierarchy;
                if (live && (c.frame == Time.frameCount || (c.realtime ? Time.realNow : Time.now) < c.until - 1e-6))
                {
                    continue;
                }
                if (!live || !Advance(c))
                {
                    coroutines.Remove(c);
                    i--;
                }
            }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal bool realtime;
        internal double until;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    /// <summary>
    /// Frames are 0.02 s long: scaled time moves by 0.02 x timeScale, unscaled time by 0.02.
    /// </summary>
    public static class Time
    {
        internal static double now;
        internal static double realNow;
        public static float timeScale = 1f;
        public static int frameCount { get; private set; }

        public static float time => (float)now;
        public static float deltaTime => 0.02f * timeScale;
        public static float unscaledDeltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;

        internal static void Advance()
        {
            frameCount++;
            now += deltaTime;
            realNow += unscaledDeltaTime;
        }

        internal static void Reset()
        {
            now = realNow = 0;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Space = 32,
        A = 97,
        D = 100,
        E = 101,
        F = 102,
        J = 106,
        S = 115,
        W = 119
    }

    /// <summary>
    /// The host holds keys in keys, sets axes and the mouse position; a key is "down" in the frame it was first held.
    /// </summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKey(string name) => GetKey((KeyCode)Enum.Parse(typeof(KeyCode), name, true));
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !held.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0f;

        internal static void EndFrame()
        {
            held.Clear();
            held.UnionWith(keys);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive > minInclusive ? random.Next(minInclusive, maxExclusive) : minInclusive;
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    /// <summary>
    /// The log goes to standard error.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    public static class Gizmos
    {
        public static Color color;

        /// <summary>
        /// Draws nothing: there is no renderer.
        /// </summary>
        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class TextAreaAttribute : Attribute
    {
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class ExecuteAlways : Attribute
    {
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
