// Stand-in for the Unity engine's player loop, not the engine: holds the loaded scene and runs it one
// fixed step a frame, as the engine runs scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The loaded scene and its frames; the host loads scenes through loadScene and runs the frames.
    /// </summary>
    public static class PlayerLoop
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static Action<int> loadScene;
        public static bool quit;
        internal static int sceneToLoad = -1;
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static readonly List<Routine> coroutines = new List<Routine>();
        private static readonly HashSet<Behaviour> started = new HashSet<Behaviour>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        private static int frame;

        /// <summary>
        /// Seconds of game time.
        /// </summary>
        internal static double time
        {
            get { return frame * (double)Time.deltaTime; }
        }

        /// <summary>
        /// A coroutine and when it goes on.
        /// </summary>
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wake;
            public bool stopped;

            /// <summary>
            /// Runs to the next yield.
            /// </summary>
            public void Step()
            {
                if (body.MoveNext())
                {
                    wake = time + ((body.Current as WaitForSeconds)?.seconds ?? 0);
                }
                else
                {
                    stopped = true;
                }
            }
        }

        /// <summary>
        /// One frame: a pending scene load, Start, FixedUpdate, triggers, Update, coroutines, then
        /// the frame's Destroys.
        /// </summary>
        public static void RunFrame()
        {
            if (sceneToLoad >= 0)
            {
                int index = sceneToLoad;
                sceneToLoad = -1;
                objects.Clear();
                coroutines.Clear();
                started.Clear();
                touching.Clear();
                destroyed.Clear();
                loadScene(index);
            }
            frame++;
            Send(objects, "Start", started.Add);
            Send(objects, "FixedUpdate", started.Contains);
            Touch();
            Send(objects, "Update", started.Contains);
            foreach (Routine routine in coroutines.ToArray())
            {
                if (!routine.stopped && time >= routine.wake - 1e-6)
                {
                    routine.Step();
                }
            }
            foreach (GameObject gameObject in destroyed)
            {
                gameObject.transform.parent = null;
                Remove(gameObject);
            }
            destroyed.Clear();
            coroutines.RemoveAll(r => r.stopped);
            Input.Clear();
        }

        /// <summary>
        /// Stops the coroutines that match.
        /// </summary>
        internal static void StopCoroutines(Func<Routine, bool> match)
        {
            foreach (Routine routine in coroutines.Where(match))
            {
                routine.stopped = true;
            }
        }

        /// <summary>
        /// Calls the message on each active, enabled behaviour of the objects that passes the filter.
        /// </summary>
        private static void Send(IEnumerable<GameObject> targets, string message, Func<Behaviour, bool> filter, params object[] args)
        {
            foreach (MonoBehaviour behaviour in targets.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray())
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy && filter(behaviour))
                {
                    behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
                }
            }
        }

        /// <summary>
        /// Sends OnTriggerEnter to both objects of each pair of colliders that begin to overlap.
        /// </summary>
        private static void Touch()
        {
            Collider[] colliders = objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Collider>()).Where(c => c != null).ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius)
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        Send(new[] { a.gameObject }, "OnTriggerEnter", started.Contains, b);
                        Send(new[] { b.gameObject }, "OnTriggerEnter", started.Contains, a);
                    }
                }
            }
            touching = now;
        }

        /// <summary>
        /// Takes the object and its children out of the scene and stops their coroutines.
        /// </summary>
        private static void Remove(GameObject gameObject)
        {
            objects.Remove(gameObject);
            StopCoroutines(r => r.owner.gameObject == gameObject);
            foreach (Transform child in gameObject.transform)
            {
                Remove(child.gameObject);
            }
        }
    }
}
