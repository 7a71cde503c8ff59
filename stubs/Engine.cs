// Stand-in for Unity (UnityEngine): the frame loop that calls the scripts' messages, runs their
// coroutines and steps the physics. The host loads scenes and runs frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Length of one frame in seconds, before Time.timeScale.</summary>
        public const float FrameLength = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string activeScene;
        internal static string sceneToLoad;
        private static bool building;
        private static HashSet<(int, int)> touching = new HashSet<(int, int)>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public static int frameCount { get; private set; }

        /// <summary>The scene's objects that are active, themselves and through their parents.</summary>
        public static IEnumerable<GameObject> Shown()
        {
            return objects.Where(o => o.activeInHierarchy);
        }

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// Builds the scene at once: its objects wake after the builder returns, then start.
        /// </summary>
        public static void Load(string name)
        {
            foreach (GameObject gameObject in objects)
            {
                gameObject.removed = true;
            }
            objects.Clear();
            destroyed.Clear();
            coroutines.Clear();
            touching.Clear();
            activeScene = name;
            building = true;
            scenes[name]();
            building = false;
            foreach (GameObject gameObject in objects.ToList())
            {
                Awaken(gameObject);
            }
            StartAll();
        }

        internal static void Awaken(GameObject gameObject)
        {
            if (building || !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
            }
        }

        /// <summary>
        /// Starts each shown script that has not started yet, as at the end of a frame; the host
        /// calls it after each click too.
        /// </summary>
        public static void StartAll()
        {
            List<GameObject> shown;
            while ((shown = Shown().Where(o => o.components.OfType<MonoBehaviour>().Any(b => !b.started)).ToList()).Count > 0)
            {
                foreach (GameObject gameObject in shown)
                {
                    foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
                    {
                        Begin(behaviour);
                    }
                }
            }
        }

        private static void Begin(MonoBehaviour behaviour)
        {
            Awaken(behaviour.gameObject);
            if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
        }

        /// <summary>
        /// One frame: FixedUpdate and the physics step (not while time stands still), Update,
        /// coroutines, LateUpdate; then destroyed objects go and a scene asked for is loaded.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            Input.BeginFrame();
            Rewired.ReInput.players.BeginFrame();
            StartAll();
            if (Time.timeScale > 0)
            {
                Broadcast("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime * Time.timeScale);
            }
            Broadcast("Update");
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutine.owner.gameObject.removed)
                {
                    coroutines.Remove(coroutine);
                }
                else if (coroutine.Due() && !coroutine.Step())
                {
                    coroutines.Remove(coroutine);
                }
            }
            Broadcast("LateUpdate");
            foreach (GameObject gameObject in destroyed)
            {
                gameObject.removed = true;
                objects.Remove(gameObject);
            }
            destroyed.Clear();
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                Load(name);
            }
            StartAll();
        }

        private static void Broadcast(string message)
        {
            foreach (GameObject gameObject in objects.ToList())
            {
                foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (behaviour.enabled && gameObject.activeInHierarchy && Method(behaviour.GetType(), message) != null)
                    {
                        Begin(behaviour);
                        Send(behaviour, message);
                    }
                }
            }
        }

        private static MethodInfo Method(Type type, string message)
        {
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(type, message)] = method;
            }
            return method;
        }

        /// <summary>
        /// Calls the message by name if the script has it. An exception is written to the console
        /// and the frame goes on, as in Unity.
        /// </summary>
        internal static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            MethodInfo method = Method(behaviour.GetType(), message);
            try
            {
                method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : arguments);
            }
            catch (TargetInvocationException exception)
            {
                Console.Error.WriteLine($"{exception.InnerException.GetType().Name} in {behaviour.GetType().Name}.{message}: {exception.InnerException.Message}");
            }
        }

        /// <summary>
        /// Bodies move (a MovePosition target, else velocity slowed by drag), then each pair of
        /// colliders of two objects that begin to overlap tells both objects' scripts, the touched
        /// object before the trigger's.
        /// </summary>
        private static class Physics
        {
            public static void Step(float step)
            {
                foreach (Rigidbody2D body in Shown().SelectMany(o => o.components).OfType<Rigidbody2D>().ToList())
                {
                    body.Step(step);
                }
                List<Collider2D> colliders = Shown().SelectMany(o => o.components).OfType<Collider2D>().Where(c => c.enabled).ToList();
                var now = new HashSet<(int, int)>();
                var begun = new List<(Collider2D, Collider2D)>();
                for (int i = 0; i < colliders.Count; i++)
                {
                    for (int j = i + 1; j < colliders.Count; j++)
                    {
                        Collider2D a = colliders[i], b = colliders[j];
                        if (a.gameObject != b.gameObject && a.Overlaps(b))
                        {
                            var pair = (Math.Min(a.id, b.id), Math.Max(a.id, b.id));
                            now.Add(pair);
                            if (!touching.Contains(pair))
                            {
                                begun.Add((a, b));
                            }
                        }
                    }
                }
                touching = now;
                foreach ((Collider2D a, Collider2D b) in begun)
                {
                    // A collider that a trigger touches hears it before the trigger's own object.
                    (Collider2D first, Collider2D second) = a.isTrigger && !b.isTrigger ? (b, a) : (a, b);
                    Touch(first, second);
                    Touch(second, first);
                }
            }

            private static void Touch(Collider2D self, Collider2D other)
            {
                bool trigger = self.isTrigger || other.isTrigger;
                foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (trigger)
                    {
                        Send(behaviour, "OnTriggerEnter2D", other);
                    }
                    else
                    {
                        Send(behaviour, "OnCollisionEnter2D", new Collision2D(other));
                    }
                }
            }
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        private float wait;
        private int frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>Runs to the next yield; false once the routine is over.</summary>
        internal bool Step()
        {
            if (!routine.MoveNext())
            {
                return false;
            }
            frame = Engine.frameCount;
            wait = routine.Current is WaitForSeconds seconds ? seconds.seconds : 0;
            return true;
        }

        /// <summary>
        /// Not in the frame it yielded, nor while its object is hidden; a wait counts down in
        /// scaled time.
        /// </summary>
        internal bool Due()
        {
            if (frame == Engine.frameCount || !owner.gameObject.activeInHierarchy)
            {
                return false;
            }
            wait -= Time.deltaTime;
            return wait <= 1e-4f;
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
