// Stand-in for Unity's engine, written from this project's calls (see the README's "Unity stand-in"); not Unity's code.
// The host side: the part of Unity that the example and the tests play (frames, input, prefabs, reset),
// and the frame loop that sends the scripts their messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        static readonly List<Invoke> invokes = new List<Invoke>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static int? pendingScene;
        internal static int activeScene;

        class Invoke
        {
            public MonoBehaviour behaviour;
            public string method;
            public float next, rate;
            public bool cancelled;
        }

        /// <summary>True once Application.Quit has been called.</summary>
        public static bool HasQuit { get; private set; }

        /// <summary>Clears the scene, prefabs, time, input, scene index, quit flag and random seed. PlayerPrefs
        /// are emptied too, unless keepPlayerPrefs: then they are read again from their file, as by a new run.</summary>
        public static void Reset(bool keepPlayerPrefs = false)
        {
            foreach (GameObject g in objects) MarkDestroyed(g);
            objects.Clear(); live.Clear(); invokes.Clear(); pendingDestroy.Clear(); touching.Clear();
            Resources.loaded.Clear();
            pendingScene = null; activeScene = 0; HasQuit = false;
            Time.deltaTime = 0; Time.time = 0; Time.timeScale = 1;
            Input.held.Clear(); Input.down.Clear(); Input.up.Clear(); Input.axes.Clear(); Input.mousePosition = Vector3.zero;
            Screen.width = 1920; Screen.height = 1080;
            RenderSettings.skybox = null;
            Random.InitState(0);
            PlayerPrefs.Forget();
            if (!keepPlayerPrefs) System.IO.File.Delete(PlayerPrefs.FilePath);
        }

        /// <summary>A prefab: a GameObject outside the scene that Instantiate copies into it.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        public static void Press(KeyCode key) => Press(Input.Key(key));
        public static void Press(string key) { key = Input.Key(key); Input.held.Add(key); Input.down.Add(key); }
        public static void Release(KeyCode key) => Release(Input.Key(key));
        public static void Release(string key) { key = Input.Key(key); Input.held.Remove(key); Input.up.Add(key); }
        public static void PressMouse(int button) => Press("mouse " + button);
        public static void ReleaseMouse(int button) => Release("mouse " + button);
        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;
        public static void SetMousePosition(Vector3 position) => Input.mousePosition = position;

        /// <summary>Runs frames of the given length until the given time has passed.</summary>
        public static void Run(float seconds, float frame = 1 / 60f)
        {
            int frames = (int)Math.Round(seconds / frame);
            for (int i = 0; i < frames; i++) Step(frame);
        }

        /// <summary>One frame: Start, FixedUpdate, the physics step, Update, due invokes, LateUpdate,
        /// then pending destroys, a pending scene load and the end of key edges.</summary>
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in live.Where(b => Runs(b) && !b.started).ToList())
            {
                b.started = true;
                Send(b, "Start");
            }
            // FixedUpdate runs exactly once per frame, and Time.deltaTime holds the frame's length
            // while it runs; Unity runs it zero or more times per frame at a fixed step and
            // reports that step as deltaTime inside it.
            SendAll("FixedUpdate");
            PhysicsStep();
            SendAll("Update");
            foreach (Invoke i in invokes.ToList())
                while (!i.cancelled && Object.Alive(i.behaviour) && i.next <= Time.time)
                {
                    i.next += i.rate;
                    Send(i.behaviour, i.method);
                }
            invokes.RemoveAll(i => i.cancelled || !Object.Alive(i.behaviour));
            SendAll("LateUpdate");
            EndOfFrame();
        }

        static bool Runs(MonoBehaviour b) => Object.Alive(b) && b.enabled && b.owner.inScene && b.owner.activeInHierarchy;

        static void SendAll(string message)
        {
            foreach (MonoBehaviour b in live.Where(b => b.started).ToList())
                if (Runs(b)) Send(b, message);
        }

        // Calls the message by name, private ones included, if the script has it.
        internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            var key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = behaviour.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                messages[key] = method;
            }
            // Exceptions from a script's message pass out of Step to its caller, where Unity logs
            // them and goes on calling the other scripts.
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void AddInvoke(MonoBehaviour behaviour, string method, float time, float rate) =>
            invokes.Add(new Invoke { behaviour = behaviour, method = method, next = Time.time + time, rate = rate });

        internal static void CancelInvoke(MonoBehaviour behaviour, string method)
        {
            foreach (Invoke i in invokes.Where(i => i.behaviour == behaviour && i.method == method)) i.cancelled = true;
        }

        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => g.inScene && g.activeInHierarchy).ToList();

        // The object and its descendants, leaving out inactive ones when activeOnly.
        internal static IEnumerable<GameObject> Tree(GameObject g, bool activeOnly) =>
            new[] { g }.Concat(g.transform.children.Select(c => c.gameObject).Where(c => !activeOnly || c.activeSelf).SelectMany(c => Tree(c, activeOnly)));

        internal static void Attach(GameObject g, Component c)
        {
            c.owner = g;
            g.components.Add(c);
        }

        // Awake, then OnEnable, for the scripts of an object that has become active in the scene.
        internal static void Wake(GameObject g)
        {
            if (!g.inScene || !g.activeInHierarchy) return;
            foreach (MonoBehaviour b in Tree(g, true).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList()) Wake(b);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                live.Add(b);
                Send(b, "Awake");
            }
            if (b.enabled) Send(b, "OnEnable");
        }

        // Trigger messages for each pair of live colliders, one a trigger, whose spheres overlap.
        static void PhysicsStep()
        {
            List<Collider> colliders = Object.FindObjectsOfType<Collider>().Where(c => c.Live).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Trigger messages here need no Rigidbody, only a distance under the two
                    // radii; Unity sends them only when one collider of the pair has a Rigidbody.
                    if ((a.isTrigger || b.isTrigger) && a.owner != b.owner
                        && Vector3.Distance(a.transform.position, b.transform.position) < a.WorldRadius + b.WorldRadius)
                        now.Add((a, b));
                }
            foreach (var (a, b) in now)
            {
                if (!touching.Contains((a, b))) Trigger(a, b, "OnTriggerEnter");
                Trigger(a, b, "OnTriggerStay");
            }
            foreach (var (a, b) in touching.Where(p => !now.Contains(p) && p.Item1.Live && p.Item2.Live).ToList())
                Trigger(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Trigger(Collider a, Collider b, string message)
        {
            foreach (MonoBehaviour m in a.owner.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList()) Send(m, message, b);
            foreach (MonoBehaviour m in b.owner.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList()) Send(m, message, a);
        }

        internal static void Destroy(Object obj)
        {
            if (Object.Alive(obj) && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        static void EndOfFrame()
        {
            while (pendingDestroy.Count > 0)
            {
                List<Object> batch = pendingDestroy.ToList();
                pendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            if (pendingScene is int scene)
            {
                pendingScene = null;
                foreach (GameObject g in objects.Where(g => g.inScene && g.transform.parent is null).ToList()) DestroyNow(g);
                activeScene = scene;
            }
            Input.down.Clear();
            Input.up.Clear();
        }

        // OnDestroy on every script of the object and its children, then they are gone.
        static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj)) return;
            if (!(obj is GameObject g))
            {
                // A destroyed component is only marked dead: no OnDestroy or OnDisable reaches it,
                // where Unity calls OnDestroy on a destroyed script that has woken.
                obj.destroyed = true;
                return;
            }
            List<GameObject> tree = Tree(g, false).ToList();
            // No OnDisable is sent before OnDestroy, which Unity sends first to enabled scripts on
            // active objects.
            foreach (MonoBehaviour m in tree.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(m => m.awoken).ToList()) Send(m, "OnDestroy");
            g.transform.parent = null;
            foreach (GameObject o in tree)
            {
                MarkDestroyed(o);
                objects.Remove(o);
            }
            live.RemoveAll(b => !Object.Alive(b));
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
        }

        internal static void Quit()
        {
            foreach (MonoBehaviour b in live.Where(b => Object.Alive(b) && b.owner.inScene).ToList()) Send(b, "OnApplicationQuit");
            HasQuit = true;
        }

        // Copies a GameObject and its hierarchy into the scene; references into the original point at the copy.
        internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            // Only GameObjects can be copied: a Component given to Instantiate throws an
            // InvalidCastException, where Unity copies the component's object and returns the
            // copy's matching component.
            var source = (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            // Every instance field but NonSerialized ones is copied, private ones without
            // SerializeField included, and a List is shared with the original; Unity copies only
            // serialized fields and gives a copied List its own contents.
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsDefined(typeof(NonSerializedAttribute))))
                        f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Wake(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                var c2 = (Component)Activator.CreateInstance(c.GetType());
                Attach(copy, c2);
                map[c] = c2;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform childCopy = CopyTree(child.gameObject, map).transform;
                childCopy.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object counterpart)) return counterpart;
            if (!(value is Array array)) return value;
            var copy = (Array)array.Clone();
            for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
            return copy;
        }
    }
}
