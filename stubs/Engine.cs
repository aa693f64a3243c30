// Stand-in for the Unity engine's player loop: lifecycle messages called by name, Invoke and
// coroutines on scaled time, deferred Destroy, scene loading, and the host's call that runs a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class Pending
        {
            public readonly MonoBehaviour owner;
            public readonly string method;
            public double due;
            public Pending(MonoBehaviour owner, string method, double due) { this.owner = owner; this.method = method; this.due = due; }
        }

        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(double due, Object target)> destroys = new List<(double, Object)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static bool building;
        internal static double now;
        internal static string activeScene = "", pendingScene;

        /// <summary>Builds the named scene's objects; the host sets it.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Everything printed: logs, speaker output, opened pages.</summary>
        public static readonly List<string> Printed = new List<string>();
        public static bool HasQuit { get; internal set; }
        /// <summary>Every object that is not destroyed, active or not, in creation order.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        public static void Log(string line)
        {
            Printed.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>Destroys everything, clears PlayerPrefs and time, and loads a scene at once.</summary>
        public static void Start(string scene)
        {
            foreach (var go in objects.ToList()) DestroyNow(go);
            invokes.Clear(); routines.Clear(); destroys.Clear(); Printed.Clear();
            Physics.touching.Clear();
            ChartboostSDK.Chartboost.cached.Clear();
            Billing.AnswerPaid = false;
            PlayerPrefs.DeleteAll();
            now = 0; Time.time = 0; Time.timeScale = 1; Time.deltaTime = 0;
            HasQuit = false;
            pendingScene = null;
            LoadNow(scene);
        }

        /// <summary>Runs one frame of dt seconds; input runs where Unity's event system would.</summary>
        public static void Frame(float dt, Action input = null)
        {
            Time.deltaTime = dt * Time.timeScale;
            now += Time.deltaTime;
            Time.time = (float)now;
            foreach (var mb in Live().Where(m => !m.started).ToList())
                if (mb.live && !mb.started) { mb.started = true; Send(mb, "Start"); }
            // Physics moves once per frame by the frame's scaled delta, whereas Unity steps it on
            // a fixed timestep that may run several times or not at all in one frame.
            Physics.Step();
            input?.Invoke();
            // Only Update is sent each frame; unlike Unity, FixedUpdate and LateUpdate are never
            // called on any script.
            foreach (var mb in Live().Where(m => m.started).ToList())
                if (mb.live) Send(mb, "Update");
            for (Pending p; (p = invokes.Where(i => i.due <= now + 1e-6).OrderBy(i => i.due).FirstOrDefault()) != null;)
            {
                invokes.Remove(p);
                if (p.owner) Send(p.owner, p.method);
            }
            foreach (var r in routines.ToList())
                if (routines.Contains(r) && r.due <= now + 1e-6) Step(r);
            EndOfFrame();
        }

        static IEnumerable<MonoBehaviour> Live() => objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.live);

        static void EndOfFrame()
        {
            foreach (var d in destroys.Where(d => d.due <= now + 1e-6).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
            if (pendingScene != null)
            {
                var scene = pendingScene;
                pendingScene = null;
                LoadNow(scene);
            }
        }

        static void LoadNow(string scene)
        {
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.persistent).ToList()) DestroyNow(go);
            activeScene = scene;
            building = true;
            try { SceneBuilder?.Invoke(scene); }
            finally { building = false; }
            foreach (var go in objects.ToList())
                if (go.activeInHierarchy) WakeAll(go);
            EndOfFrame();
        }

        internal static void Quit()
        {
            foreach (var mb in Live().ToList()) Send(mb, "OnApplicationQuit");
            HasQuit = true;
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.enabled && !mb.live && !mb.destroyed && mb.gameObject.activeInHierarchy) { mb.live = true; Send(mb, "OnEnable"); }
        }

        internal static void WakeAll(GameObject go) => go.components.OfType<MonoBehaviour>().ToList().ForEach(Wake);

        internal static void Sleep(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (mb.live) { mb.live = false; Send(mb, "OnDisable"); }
            routines.RemoveAll(r => r.owner.gameObject == go);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (building || !mb.awoken || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled) Wake(mb);
            else if (mb.live) { mb.live = false; Send(mb, "OnDisable"); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
            // The returned Coroutine is not tied to the routine, so yielding it waits one frame
            // and nothing can stop the routine through it, unlike Unity, where yielding it waits
            // for that coroutine to finish.
            return new Coroutine();
        }

        internal static void StopCoroutines(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

        static void Step(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { routines.Remove(r); return; }
            // Any yielded value other than WaitForSeconds, including a nested IEnumerator, resumes
            // next frame; Unity would run a yielded coroutine to its end first.
            r.due = now + (r.body.Current is WaitForSeconds w ? w.seconds : 1e-9);
        }

        internal static void Destroy(Object target, float delay)
        {
            if (target is not null) destroys.Add((now + delay, target));
        }

        static void DestroyNow(Object target)
        {
            if (target is null || target.destroyed) return;
            if (target is GameObject go)
            {
                var tree = go.transform.Tree().Select(t => t.gameObject).ToList();
                foreach (var g in tree) Sleep(g);
                foreach (var mb in tree.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.awoken).ToList()) Send(mb, "OnDestroy");
                go.transform.SetParent(null, false);
                foreach (var g in tree)
                {
                    g.destroyed = true;
                    g.components.ForEach(c => c.destroyed = true);
                    objects.Remove(g);
                }
            }
            else if (target is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.live) { mb.live = false; Send(mb, "OnDisable"); }
                    if (mb.awoken) Send(mb, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            invokes.RemoveAll(p => p.owner.destroyed);
            routines.RemoveAll(r => r.owner.destroyed);
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var go = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag };
            if (!original.activeSelf) go.SetActive(false);
            bool wasBuilding = building;
            building = true;
            foreach (var c in original.components.Skip(1)) go.components.Add(c.CloneTo(go));
            original.transform.CloneTo(go);
            go.transform.SetParent(parent, false);
            foreach (var child in original.transform.children.ToList()) Clone(child.gameObject, go.transform);
            building = wasBuilding;
            if (parent == null && !building && go.activeInHierarchy)
                foreach (var g in go.transform.Tree().Select(t => t.gameObject).ToList())
                    if (g.activeInHierarchy) WakeAll(g);
            return go;
        }

        internal static GameObject Root(Object o)
        {
            var t = o is GameObject g ? g.transform : ((Component)o).transform;
            while (t.parent != null) t = t.parent;
            return t.gameObject;
        }

        /// <summary>Calls a message by name, private ones too, as Unity does; errors are logged.</summary>
        internal static void Send(MonoBehaviour mb, string method, params object[] args)
        {
            var key = (mb.GetType(), method, args.Length);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = mb.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static void Report(Exception e) => Log(e.GetType().Name + ": " + e.Message);
    }
}
