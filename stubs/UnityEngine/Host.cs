// Stand-in for the Unity engine (not Unity's code): the engine's loop. The host (example/, the tests)
// registers the scenes, starts one, sets the input and runs frames of 0.02 s times Time.timeScale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static double time;
        internal static string sceneToLoad;
        internal static AsyncOperation loading;
        static int frame;
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<(double at, GameObject obj)> timedDestroys = new List<(double, GameObject)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The scenes by name: each builds its objects.</summary>
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        /// <summary>Set by Application.Quit: the host stops.</summary>
        public static bool quit;
        /// <summary>The active objects of the scene.</summary>
        public static List<GameObject> Objects => objects.Where(g => g.activeInHierarchy).ToList();

        /// <summary>Removes every object, resets time, input and the random numbers, and loads the scene.</summary>
        public static void Start(string scene)
        {
            objects.ToList().ForEach(Kill);
            coroutines.Clear();
            timedDestroys.Clear();
            touching.Clear();
            time = 0;
            Time.timeScale = 1;
            quit = false;
            loading = null;
            // Reseeds Random with 1 on every start so that runs repeat; Unity never reseeds on its
            // own.
            Random.numbers = new System.Random(1);
            Input.axes.Clear();
            Input.finger = null;
            Input.button = false;
            Input.mousePosition = Vector3.zero;
            Load(scene);
        }

        /// <summary>Keeps the object out of the scene, as a prefab: it never runs, and Instantiate copies it.</summary>
        public static GameObject Prefab(GameObject prefab)
        {
            Hierarchy(prefab).ToList().ForEach(g => objects.Remove(g));
            return prefab;
        }

        public static void Key(KeyCode key) => Input.keysDown.Add(key);
        public static void Axis(string name, float value) => Input.axes[name] = value;

        public static void Press(bool down)
        {
            Input.button = Input.buttonDown = down;
            Input.buttonUp = !down;
        }

        public static void Touch(Vector2 position) => Input.finger = new Touch
        {
            position = position,
            phase = Input.finger?.phase is null or TouchPhase.Ended ? TouchPhase.Began : TouchPhase.Moved
        };

        public static void Lift()
        {
            if (Input.finger is Touch t)
                Input.finger = t with { phase = TouchPhase.Ended };
        }

        public static void Run(float seconds)
        {
            // Counts frames, not time: "wait 0.05" gives Math.Round(2.5) = 2 frames, as halves
            // round to even.
            for (int n = (int)Math.Round(seconds / 0.02); n > 0 && !quit; n--)
                Frame();
        }

        static void Frame()
        {
            frame++;
            // Every frame lasts 0.02 s times timeScale and holds exactly one FixedUpdate, or none
            // when timeScale is 0; Unity's frames vary in length and may hold zero or several
            // fixed steps.
            Time.deltaTime = 0.02f * Time.timeScale;
            time += Time.deltaTime;
            // Awake waits for the next frame here, even for objects made by Instantiate, which in
            // Unity get Awake at once.
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started))
                if (b.isActiveAndEnabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            if (Time.deltaTime > 0)
            {
                Send("FixedUpdate");
                Physics();
            }
            Send("Update");
            foreach (var c in coroutines.ToList().Where(coroutines.Contains))
                if (!c.owner.gameObject.activeInHierarchy)
                    coroutines.Remove(c);
                else if (c.frame < frame && time + 1e-4 >= c.resumeAt && !Step(c))
                    coroutines.Remove(c);
            Send("OnGUI");

            foreach (var d in timedDestroys.Where(d => d.at <= time + 1e-4).ToList())
            {
                timedDestroys.Remove(d);
                Kill(d.obj);
            }
            objects.Where(g => g.pending).ToList().ForEach(Kill);
            Input.keysDown.Clear();
            Input.buttonDown = Input.buttonUp = false;
            if (Input.finger is Touch t)
                Input.finger = t.phase == TouchPhase.Ended ? null : t with { phase = TouchPhase.Stationary };
            if (loading != null)
            {
                if (loading.progress > 0.8f)
                {
                    loading.isDone = true;
                    sceneToLoad = loading.scene;
                    loading = null;
                }
                else
                    loading.progress += 0.3f;
            }
            if (sceneToLoad != null)
                Load(sceneToLoad);
        }

        static void Load(string scene)
        {
            sceneToLoad = null;
            objects.Where(g => !Root(g).keep).ToList().ForEach(Kill);
            Print($"Scene {scene}");
            scenes[scene]();
        }

        static GameObject Root(GameObject g) => g.transform.parent is null ? g : Root(g.transform.parent.gameObject);

        static IEnumerable<GameObject> Hierarchy(GameObject g) =>
            g.transform.children.SelectMany(c => Hierarchy(c.gameObject)).Prepend(g);

        internal static void Destroy(GameObject obj, float t)
        {
            if (t > 0)
                timedDestroys.Add((time + t, obj));
            else
                obj.pending = true;
        }

        static void Kill(GameObject g)
        {
            g.transform.parentTransform?.children.Remove(g.transform);
            foreach (var o in Hierarchy(g).ToList())
            {
                objects.Remove(o);
                o.pending = o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
        }

        internal static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var g = (GameObject)original.Clone();
            map[original] = g;
            objects.Add(g);
            g.components = original.components.Select(c =>
            {
                var k = (Component)c.Clone();
                k.gameObject = g;
                map[c] = k;
                return k;
            }).ToList();
            g.transform.children = original.transform.children.Select(t => Copy(t.gameObject, map).transform).ToList();
            g.transform.children.ForEach(t => t.parentTransform = g.transform);
            return g;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name = null)
        {
            var c = new Coroutine { owner = owner, routine = routine, name = name };
            if (Step(c))
                coroutines.Add(c);
            return c;
        }

        internal static void StopCoroutine(MonoBehaviour owner, string name) =>
            coroutines.RemoveAll(c => c.owner == owner && c.name == name);

        // Runs the coroutine to its next yield; false when it has ended.
        static bool Step(Coroutine c)
        {
            c.frame = frame;
            if (!c.routine.MoveNext())
                return false;
            c.resumeAt = time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
            return true;
        }

        static void Physics()
        {
            foreach (var rb in Object.FindObjectsOfType<Rigidbody2D>())
            {
                rb.transform.position += (Vector3)(rb.velocity * Time.deltaTime);
                if (rb.angularVelocity != 0)
                    rb.MoveRotation(rb.rotation + rb.angularVelocity * Time.deltaTime);
            }
            var colliders = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].Overlaps(colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            var entered = now.Where(p => !touching.Contains(p)).ToList();
            var parted = touching.Where(p => !now.Contains(p) && colliders.Contains(p.Item1) && colliders.Contains(p.Item2)).ToList();
            touching = now;
            // Enter messages go to any overlapping pair, with or without a Rigidbody2D, while
            // Unity needs a Rigidbody2D on at least one side; no Stay messages are sent.
            foreach (var (a, b) in entered)
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, "OnTriggerEnter2D", b);
                    Send(b, "OnTriggerEnter2D", a);
                }
                else
                {
                    Send(a, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    Send(b, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            // Only triggers get an exit message; Unity also sends OnCollisionExit2D.
            foreach (var (a, b) in parted.Where(p => p.Item1.isTrigger || p.Item2.isTrigger))
            {
                Send(a, "OnTriggerExit2D", b);
                Send(b, "OnTriggerExit2D", a);
            }
        }

        static void Send(string message)
        {
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>())
                if (b.started && b.isActiveAndEnabled)
                    Call(b, message);
        }

        static void Send(Component to, string message, object argument)
        {
            foreach (var b in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (b.isActiveAndEnabled)
                    Call(b, message, argument);
        }

        static void Call(MonoBehaviour b, string name, params object[] arguments)
        {
            if (!methods.TryGetValue((b.GetType(), name), out var m))
                methods[(b.GetType(), name)] = m = b.GetType().GetMethod(name, Members);
            // DoNotWrapExceptions lets a script's exception end the whole frame and reach the
            // host's catch, where Unity logs it and goes on with the other scripts.
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : arguments, null);
        }

        internal static void Print(FormattableString line) =>
            Console.WriteLine(FormattableString.Invariant($"{Time.time:0.00} ") + FormattableString.Invariant(line));
    }
}
