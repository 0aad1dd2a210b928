// Stand-in for the Unity engine's player loop: messages by name, coroutines, physics steps, destruction and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// <summary>
        /// Every frame here lasts exactly 1/60 s of unscaled time, unlike Unity, where deltaTime is
        /// measured from real time; 0.02 matches Unity's default fixed timestep.
        /// </summary>
        public const float FrameTime = 1f / 60, FixedStep = 0.02f;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wait;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new();
        static readonly List<MonoBehaviour> behaviours = new();
        static readonly List<Routine> routines = new();
        static readonly List<GameObject> destroyQueue = new();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new();
        static HashSet<(Collider, Collider)> contacts = new();
        static float physicsTime;
        static int frame;
        static bool placing;

        public static IEnumerable<GameObject> allObjects => objects;

        /// <summary>Sends a message to a method of this name, private ones included; an exception is logged, as the engine does.</summary>
        internal static void Send(MonoBehaviour target, string message, params object[] args)
        {
            var key = (target.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        static bool Live(MonoBehaviour b) => b && b.awoken && b.gameObject.activeInHierarchy;

        static void Awake(MonoBehaviour b)
        {
            b.awoken = true;
            Send(b, "Awake");
        }

        static void AwakeActive()
        {
            foreach (var b in behaviours.ToArray())
                if (b && !b.awoken && b.gameObject.activeInHierarchy)
                    Awake(b);
        }

        internal static void Added(Component component)
        {
            if (component is not MonoBehaviour b)
                return;
            behaviours.Add(b);
            if (!placing && b.gameObject.activeInHierarchy)
                Awake(b);
        }

        /// <summary>Objects coming active are woken; coroutines on objects gone inactive stop.</summary>
        internal static void ActiveChanged()
        {
            routines.RemoveAll(r => r.owner != null && !r.owner.gameObject.activeInHierarchy);
            if (!placing)
                AwakeActive();
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body, frame = frame };
            routines.Add(routine);
            Resume(routine);
        }

        static void Resume(Routine routine)
        {
            try
            {
                // Any yielded value other than WaitForSeconds, such as a nested IEnumerator or
                // WaitForEndOfFrame, just waits one frame here, unlike Unity, which runs a nested
                // routine to its end before resuming.
                if (routine.body.MoveNext())
                    routine.wait = (routine.body.Current as WaitForSeconds)?.seconds ?? 0;
                else
                    routines.Remove(routine);
            }
            catch (Exception e)
            {
                routines.Remove(routine);
                Debug.Log(e);
            }
        }

        internal static IEnumerator Later(float seconds, Action action)
        {
            yield return new WaitForSeconds(seconds);
            action();
        }

        internal static void Destroy(GameObject target, float delay)
        {
            if (delay > 0)
                StartCoroutine(null, Later(delay, () => destroyQueue.Add(target)));
            else
                destroyQueue.Add(target);
        }

        internal static void DestroyNow(GameObject target)
        {
            if (!target)
                return;
            foreach (var child in target.transform.children.ToArray())
                DestroyNow(child.gameObject);
            target.destroyed = true;
            foreach (var b in target.components.OfType<MonoBehaviour>().Where(b => b.awoken))
                Send(b, "OnDestroy");
            foreach (var component in target.components)
                component.destroyed = true;
            target.transform.parent?.children.Remove(target.transform);
            objects.Remove(target);
            behaviours.RemoveAll(b => b.gameObject == target);
        }

        /// <summary>One frame: Start, physics steps, Update, coroutines, LateUpdate, then destruction and a scene load.</summary>
        public static void Frame()
        {
            frame++;
            Input.NextFrame();
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            foreach (var b in behaviours.ToArray())
                if (Live(b) && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            // Each fixed step here only checks overlaps; unlike Unity, no FixedUpdate message is
            // sent to any behaviour.
            for (physicsTime += Time.deltaTime; physicsTime >= FixedStep - 1e-5f; physicsTime -= FixedStep)
            {
                Time.deltaTime = FixedStep;
                Physics();
                Time.deltaTime = FrameTime * Time.timeScale;
            }
            Broadcast("Update");
            foreach (var routine in routines.ToArray())
            {
                if (routine.frame == frame || !routines.Contains(routine))
                    continue;
                if (routine.owner != null && !routine.owner)
                    routines.Remove(routine);
                else if ((routine.wait -= Time.deltaTime) <= 1e-5f)
                    Resume(routine);
            }
            Broadcast("LateUpdate");
            foreach (var target in destroyQueue.ToArray())
                DestroyNow(target);
            destroyQueue.Clear();
            if (SceneManager.pending is { } scene)
            {
                SceneManager.pending = null;
                foreach (var o in objects.Where(o => o.transform.parent == null && !o.kept).ToArray())
                    DestroyNow(o);
                SceneManager.active = scene;
                placing = true;
                scene.place();
                placing = false;
                AwakeActive();
            }
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime) && !Application.hasQuit; i++)
                Frame();
        }

        static void Broadcast(string message)
        {
            foreach (var b in behaviours.ToArray())
                if (Live(b) && b.started)
                    Send(b, message);
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position, s = a.size + b.size;
            // Colliders are treated as axis-aligned boxes of their size centred on the transform,
            // ignoring rotation, scale and collider shape, unlike Unity's physics.
            return Math.Abs(d.x) * 2 < s.x && Math.Abs(d.y) * 2 < s.y && Math.Abs(d.z) * 2 < s.z;
        }

        /// <summary>Box overlaps where one side has a Rigidbody: trigger Enter, Stay and Exit, or one collision Enter.</summary>
        static void Physics()
        {
            var colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    // Only a Rigidbody on the collider's own object counts here, whereas Unity
                    // also uses one on a parent.
                    if (a.gameObject == b.gameObject || !a.GetComponent<Rigidbody>() && !b.GetComponent<Rigidbody>() || !Overlap(a, b))
                        continue;
                    now.Add((a, b));
                    bool first = !contacts.Contains((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (first)
                            Contact(a, b, "OnTriggerEnter");
                        Contact(a, b, "OnTriggerStay");
                    }
                    else if (first)
                    {
                        // Solid contacts get only OnCollisionEnter here; Unity also sends
                        // OnCollisionStay and OnCollisionExit.
                        SendAll(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                        SendAll(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                    }
                }
            foreach (var (a, b) in contacts.Except(now))
                if ((a.isTrigger || b.isTrigger) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                    Contact(a, b, "OnTriggerExit");
            contacts = now;
        }

        static void Contact(Collider a, Collider b, string message)
        {
            SendAll(a.gameObject, message, b);
            SendAll(b.gameObject, message, a);
        }

        static void SendAll(GameObject target, string message, object arg)
        {
            foreach (var b in target.GetComponents<MonoBehaviour>())
                if (Live(b))
                    Send(b, message, arg);
        }

        /// <summary>Clears the world for a fresh start, as a new run of the program would have it.</summary>
        public static void Reset()
        {
            foreach (var o in objects.Where(o => o.transform.parent == null).ToArray())
                DestroyNow(o);
            routines.Clear();
            destroyQueue.Clear();
            contacts.Clear();
            physicsTime = 0;
            SceneManager.pending = null;
            Time.timeScale = 1;
            Application.hasQuit = false;
        }
    }
}
