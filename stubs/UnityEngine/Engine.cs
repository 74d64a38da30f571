// Stand-in for the Unity engine: the frame loop, what Unity runs between the scripts' calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Timer { public MonoBehaviour owner; public string method; public float due; }

        /// <summary>
        /// Each frame advances 0.02 s and runs FixedUpdate exactly once, whereas Unity may run
        /// FixedUpdate zero or several times in a frame.
        /// </summary>
        public const float frameTime = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static HashSet<GameObject> destroyed = new HashSet<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Timer> timers = new List<Timer>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string nextScene;
        static bool inFrame;
        public static int frameCount;
        public static float time => frameCount * frameTime;
        public static string sceneName;
        // set by the host: builds the named scene's objects
        public static Action<string> buildScene;
        // where scene loads and errors are told
        public static Action<string> log = Console.WriteLine;

        public static IEnumerable<GameObject> sceneObjects => objects.Where(o => o.activeInHierarchy);

        // takes the object and its children out of the scene: it becomes a prefab
        public static GameObject Prefab(GameObject go)
        {
            objects.Remove(go);
            foreach (var child in go.transform.children) Prefab(child.gameObject);
            return go;
        }

        public static void LoadScene(string name)
        {
            if (inFrame) { nextScene = name; return; }
            objects.Clear(); destroyed.Clear(); coroutines.Clear(); timers.Clear();
            sceneName = name;
            buildScene(name);
            log("scene: " + name);
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / frameTime); n > 0; n--) Frame();
        }

        public static void Frame()
        {
            inFrame = true;
            frameCount++;
            Input.NewFrame();
            bool awoke = true;
            // Awake is sent at the start of the next frame, not when the object is created as in
            // Unity; the loop repeats so that objects made during Awake are woken too.
            while (awoke)
            {
                awoke = false;
                foreach (var b in Behaviours())
                    if (!b.awoken) { b.awoken = awoke = true; Send(b, "Awake"); }
            }
            foreach (var b in Behaviours()) EnsureStarted(b);
            foreach (var b in Behaviours()) Tick(b, "FixedUpdate");
            foreach (var go in Live())
            {
                var rig = go.GetComponent<Rigidbody2D>();
                // Velocity moves the body with no gravity and no collision response, unlike a
                // Unity Rigidbody2D, which falls under gravity by default.
                if (rig != null) go.transform.position += (Vector3)(rig.velocity * frameTime);
            }
            Triggers();
            foreach (var b in Behaviours()) Tick(b, "Update");
            foreach (var c in coroutines.ToList())
            {
                if (c.frame == frameCount) continue;
                if (destroyed.Contains(c.owner.gameObject) || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
                if (c.routine.Current is WWW w && !w.isDone) continue;
                try { if (!c.routine.MoveNext()) coroutines.Remove(c); }
                catch (Exception e) { coroutines.Remove(c); log("error: " + e.Message); }
            }
            foreach (var t in timers.Where(t => t.due <= time + 1e-4f).ToList())
            {
                timers.Remove(t);
                if (!destroyed.Contains(t.owner.gameObject)) Call(t.owner, Method(t.owner.GetType(), t.method), null);
            }
            foreach (var go in destroyed.ToList()) Remove(go);
            destroyed.Clear();
            inFrame = false;
            if (nextScene != null) { var s = nextScene; nextScene = null; LoadScene(s); }
        }

        static void Remove(GameObject go)
        {
            objects.Remove(go);
            go.transform.parent = null;
            foreach (var child in go.transform.children.ToList()) Remove(child.gameObject);
            coroutines.RemoveAll(c => c.owner.gameObject == go);
            timers.RemoveAll(t => t.owner.gameObject == go);
        }

        internal static List<GameObject> Live() => objects.Where(o => o.activeInHierarchy && !destroyed.Contains(o)).ToList();

        static List<MonoBehaviour> Behaviours() => Live().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void EnsureStarted(MonoBehaviour b)
        {
            if (b.started || !b.enabled || !b.gameObject.activeInHierarchy) return;
            b.started = true;
            Send(b, "Start");
        }

        static void Tick(MonoBehaviour b, string method)
        {
            if (!b.enabled || !b.gameObject.activeInHierarchy || destroyed.Contains(b.gameObject)) return;
            EnsureStarted(b);
            Send(b, method);
        }

        // OnTriggerStay2D to every behaviour of both objects, for each pair of overlapping enabled boxes
        static void Triggers()
        {
            var boxes = Live().Select(o => o.GetComponent<Collider2D>()).Where(c => c != null && c.enabled).ToList();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Collider2D a = boxes[i], b = boxes[j];
                    Vector3 pa = a.transform.position, pb = b.transform.position;
                    // Two axis-aligned boxes overlap when their centres are closer than half their
                    // summed sizes on both axes; unlike Unity, neither a Rigidbody2D nor isTrigger
                    // is needed, and OnTriggerEnter2D and OnTriggerExit2D are never sent.
                    if (Math.Abs(pa.x - pb.x) * 2 >= a.size.x + b.size.x || Math.Abs(pa.y - pb.y) * 2 >= a.size.y + b.size.y) continue;
                    foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnTriggerStay2D", b);
                    foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnTriggerStay2D", a);
                }
        }

        static void Send(MonoBehaviour b, string method, params object[] args)
        {
            var m = Method(b.GetType(), method);
            if (m != null) Call(b, m, args.Length == 0 ? null : args);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var m))
                methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m;
        }

        // a script's exception is told and the loop goes on, as in Unity
        internal static void Call(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { log("error: " + e.InnerException.Message); }
        }
    }
}
