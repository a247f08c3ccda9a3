// Stand-in for the Unity engine: the frame loop that the start drives (the engine's own player
// loop is not here). Start once before a behaviour's first FixedUpdate or Update, fixed steps of
// 0.02 s with the trigger check, Update, then destroyed objects leave the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static double fixedClock;

        /// <summary>Empties the scene and forgets input, time and the loaded prefs.</summary>
        public static void Reset()
        {
            objects.Clear();
            toDestroy.Clear();
            touching.Clear();
            fixedClock = 0;
            Time.deltaTime = 0;
            Input.Reset();
            PlayerPrefs.Reload();
        }

        /// <summary>Keeps the object and its children out of the scene, as a prefab.</summary>
        public static GameObject Prefab(GameObject gameObject)
        {
            gameObject.prefab = true;
            return gameObject;
        }

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Step()
        {
            Time.deltaTime = 1f / 60;
            foreach (MonoBehaviour b in Behaviours())
                EnsureStarted(b);

            fixedClock += 1.0 / 60;
            while (fixedClock >= 0.02 - 1e-9)
            {
                fixedClock -= 0.02;
                Time.deltaTime = 0.02f;
                Send("FixedUpdate");
                CheckTriggers();
            }

            Time.deltaTime = 1f / 60;
            Send("Update");

            foreach (GameObject gameObject in toDestroy)
            {
                foreach (GameObject g in Hierarchy(gameObject).ToList())
                {
                    g.destroyed = true;
                    g.components.ForEach(c => c.destroyed = true);
                    objects.Remove(g);
                }
            }
            toDestroy.Clear();
            Input.EndFrame();
        }

        internal static IEnumerable<GameObject> Hierarchy(GameObject root)
        {
            return objects.Where(g => Within(g.transform, root.transform));
        }

        static bool Within(Transform t, Transform root)
        {
            for (; t != null; t = t.parent)
                if (t == root)
                    return true;
            return false;
        }

        static bool InScene(GameObject g)
        {
            Transform t = g.transform;
            while (t.parent != null)
                t = t.parent;
            return !t.gameObject.prefab;
        }

        /// <summary>Live game objects in the scene that are active in the hierarchy.</summary>
        internal static IEnumerable<GameObject> Live()
        {
            return objects.Where(g => g && InScene(g) && g.activeInHierarchy);
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static void EnsureStarted(MonoBehaviour b)
        {
            if (!b.started && b.gameObject.activeInHierarchy)
            {
                b.started = true;
                Invoke(b, "Start");
            }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b || !b.gameObject.activeInHierarchy)
                    continue;
                EnsureStarted(b);
                Invoke(b, message);
            }
        }

        static void Invoke(MonoBehaviour b, string message, params object[] args)
        {
            Type type = b.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(type, message)] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                // As under the engine, an exception in a script is logged and the frame goes on.
                Console.Error.WriteLine(e.InnerException);
            }
        }

        /// <summary>Sends OnTriggerEnter to both objects of every pair of colliders that starts to overlap.</summary>
        static void CheckTriggers()
        {
            List<Collider> colliders = Live().SelectMany(g => g.components.OfType<Collider>()).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !a.Overlaps(b))
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                        Invoke(m, "OnTriggerEnter", b);
                    foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList())
                        Invoke(m, "OnTriggerEnter", a);
                }
            }
            touching.Clear();
            touching.UnionWith(now);
        }
    }
}
