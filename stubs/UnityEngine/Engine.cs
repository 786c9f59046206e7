// Stand-in for Unity's engine (not Unity's code): the host's side of it, which Unity keeps to itself.
// The scene, the levels the host registers, and one frame: Start, FixedUpdate, the physics step, Update,
// coroutines, visibility, destroys, then a pending level load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<(string name, Action build)> levels = new List<(string, Action)>();
        public static readonly List<string> sounds = new List<string>();
        public static bool quit;
        public static int loads;
        internal static int frame;

        internal static readonly HashSet<GameObject> destroying = new HashSet<GameObject>();
        internal static int? pendingLevel;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<GameObject> visible = new HashSet<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int wakeFrame;
        }

        public static void Frame()
        {
            StartPending();
            // Exactly one FixedUpdate per frame here, each frame being one 0.02 s step. Unity can
            // run it zero or several times in a frame.
            Call("FixedUpdate");
            Physics2D.Step();
            StartPending();
            // This stub never sends LateUpdate, unlike Unity, which calls it after Update every
            // frame.
            Call("Update");
            foreach (var routine in routines.ToList())
            {
                routines.Remove(routine);
                if (routine.owner && routine.owner.gameObject.activeInHierarchy)
                    if (routine.wakeFrame > frame) routines.Add(routine);
                    else Resume(routine);
            }
            var camera = Camera.main;
            foreach (var g in objects.Where(g => g.GetComponent<Renderer>() != null).ToList())
            {
                var point = camera ? camera.WorldToViewportPoint(g.transform.position) : default;
                bool inView = camera && g.activeInHierarchy && point.x >= 0 && point.x <= 1 && point.y >= 0 && point.y <= 1;
                if (inView != visible.Contains(g))
                {
                    if (inView) visible.Add(g); else visible.Remove(g);
                    Send(g, inView ? "OnBecameVisible" : "OnBecameInvisible");
                }
            }
            foreach (var g in destroying.ToList().SelectMany(g => g.Tree()).ToList()) Remove(g);
            frame++;
            Input.keysDown.Clear();
            if (pendingLevel is int level)
            {
                foreach (var g in objects.ToList()) Remove(g);
                routines.Clear();
                Physics2D.touching.Clear();
                pendingLevel = null;
                Application.loadedLevel = level;
                loads++;
                levels[level].build();
            }
            destroying.Clear();
        }

        static void Remove(GameObject g)
        {
            if (visible.Remove(g)) Send(g, "OnBecameInvisible");
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            g.transform.parent?.children.Remove(g.transform);
            objects.Remove(g);
        }

        static void StartPending()
        {
            foreach (var behaviour in Behaviours().Where(b => !b.started).ToList())
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Invoke(behaviour, "Start", null);
                }
        }

        static void Call(string method)
        {
            foreach (var behaviour in Behaviours().ToList())
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy && behaviour)
                    Invoke(behaviour, method, null);
        }

        static IEnumerable<MonoBehaviour> Behaviours() => objects.SelectMany(g => g.components.OfType<MonoBehaviour>());

        // Messages go by name, private methods too, to every script of the object, as Unity sends them.
        internal static void Send(GameObject g, string method, object argument = null)
        {
            if (!g) return;
            foreach (var behaviour in g.components.OfType<MonoBehaviour>().ToList())
                Invoke(behaviour, method, argument);
        }

        static void Invoke(MonoBehaviour behaviour, string name, object argument)
        {
            var key = (behaviour.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            try
            {
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null,
                    method.GetParameters().Length == 0 ? null : new[] { argument }, null);
            }
            catch (Exception e)
            {
                Debug.Log(e); // as Unity does: the error goes to the log and the frame goes on
            }
        }

        // Runs a coroutine up to its next yield: null waits a frame, WaitForSeconds waits game time.
        internal static void Resume(Routine routine)
        {
            try
            {
                if (!routine.steps.MoveNext()) return;
            }
            catch (Exception e)
            {
                Debug.Log(e);
                return;
            }
            var seconds = routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0;
            // Waits are rounded up to whole 0.02 s frames, at least one: 0.3 s gives 15 frames and
            // 0.01 s gives 1. Unity instead compares against elapsed game time each frame.
            routine.wakeFrame = frame + Math.Max(1, (int)Math.Ceiling(seconds / Time.fixedDeltaTime - 1e-4));
            routines.Add(routine);
        }
    }
}
