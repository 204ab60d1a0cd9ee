// Stands in for Unity's engine API: the player loop around the scripts, with the host side (scenes, frames, input) named in README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// Host side of the Unity stand-in: what the Unity player does around the scripts.
    public static class PlayerLoop
    {
        class Inv { public MonoBehaviour mb; public string name; public double due; public float period; public bool off; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> comps = new List<Component>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static readonly List<Coroutine> cos = new List<Coroutine>();
        static readonly List<Inv> invokes = new List<Inv>();
        static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        static readonly List<KeyValuePair<Action, int>> next = new List<KeyValuePair<Action, int>>();
        static readonly List<KeyValuePair<AsyncOperation, string>> loads = new List<KeyValuePair<AsyncOperation, string>>();
        internal static int building, frame;
        internal static double time, unscaled;
        internal static float dt, udt;
        internal static bool inFixed;
        static double fixedAcc;

        public static Action<string> Log = Console.WriteLine;
        public static event Action<float> TweenUpdate;
        public static string ActiveScene { get; private set; }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// Immediate switch: destroys all not kept, builds the scene, then Awake/OnEnable in creation order.
        public static void LoadScene(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: not registered");
                return;
            }
            // Unity's SceneManager.LoadScene finishes in the next frame, but here the old objects
            // are destroyed and the new scene is built before this call returns.
            foreach (GameObject g in objects.ToArray())
                if (!g.dead && !g.prefab && !g.keep && g.tr.p == null) Kill(g, true);
            Purge();
            ActiveScene = name;
            building++;
            try { build(); }
            catch (Exception e) { Fail(e); }
            finally { building--; }
            Wake(FindAll<MonoBehaviour>());
        }

        internal static void LoadLater(string name, AsyncOperation op) { loads.Add(new KeyValuePair<AsyncOperation, string>(op, name)); }

        public static void NextFrame(Action action) { next.Add(new KeyValuePair<Action, int>(action, frame)); }

        public static void Run(float seconds)
        {
            for (double t = 0; t < seconds - 1e-6; t += 1 / 60f) Step(1 / 60f);
        }

        /// One frame of dt unscaled seconds.
        public static void Step(float dt)
        {
            frame++;
            Input.BeginFrame();
            udt = dt;
            unscaled += dt;
            float sdt = dt * Time.timeScale;
            PlayerLoop.dt = sdt;
            time += sdt;
            foreach (MonoBehaviour mb in FindAll<MonoBehaviour>()) StartOnce(mb);
            for (fixedAcc += sdt; fixedAcc >= Time.fixedDeltaTime - 1e-7; fixedAcc -= Time.fixedDeltaTime)
            {
                inFixed = true;
                foreach (MonoBehaviour mb in FindAll<MonoBehaviour>()) if (StartOnce(mb)) Call(mb, "FixedUpdate");
                inFixed = false;
                Contacts2D.Step();
            }
            // No LateUpdate is called anywhere in this loop, unlike Unity, which calls it on every
            // enabled script after all Update calls.
            foreach (MonoBehaviour mb in FindAll<MonoBehaviour>()) if (StartOnce(mb)) Call(mb, "Update");
            foreach (Coroutine c in cos.ToArray())
                if (!c.stopped && !c.done && Ready(c)) Advance(c);
            cos.RemoveAll(c => c.stopped || c.done);
            foreach (Inv v in invokes.ToArray())
            {
                if (v.off || Time.timeScale <= 0 || time + 1e-6 < v.due) continue;
                if (v.period > 0) v.due += v.period; else v.off = true;
                if (v.mb.dead) v.off = true;
                else if (Method(v.mb.GetType(), v.name) == null) Debug.LogError("Trying to Invoke method: " + v.mb.GetType().Name + "." + v.name + " couldn't be called.");
                else Call(v.mb, v.name);
            }
            invokes.RemoveAll(v => v.off);
            if (TweenUpdate != null)
            {
                try { TweenUpdate(sdt); }
                catch (Exception e) { Fail(e); }
            }
            Animator.Tick();
            foreach (KeyValuePair<Action, int> a in next.ToArray())
            {
                if (a.Value >= frame) continue;
                next.Remove(a);
                try { a.Key(); }
                catch (Exception e) { Fail(e); }
            }
            GUI.Labels.Clear();
            // OnGUI runs once per frame here, while Unity calls it at least twice per frame, once
            // for layout and once for repaint, plus once per input event.
            foreach (MonoBehaviour mb in FindAll<MonoBehaviour>()) if (mb.on) Call(mb, "OnGUI");
            DestroyDue();
            foreach (KeyValuePair<AsyncOperation, string> l in loads.ToArray())
            {
                // Progress rises by a fixed 0.3 per frame up to 0.9, unlike Unity, where it
                // follows the real loading work; from 0 it reads 0.3, 0.6 and 0.9 after three
                // frames, and the scene loads on the fourth.
                if (l.Key.progress < 0.9f)
                {
                    l.Key.progress = Math.Min(0.9f, l.Key.progress + 0.3f);
                    continue;
                }
                loads.Remove(l);
                LoadScene(l.Value);
                l.Key.progress = 1f;
                l.Key.isDone = true;
            }
            DestroyDue();
            Input.EndFrame();
            Purge();
        }

        /// Logs an exception from a script on one line (type, message, where it was thrown).
        static void Fail(Exception e)
        {
            string at = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
            Debug.LogError(e.GetType().Name + ": " + e.Message + (at == "" ? "" : " (" + at + ")"));
        }

        static void DestroyDue()
        {
            List<KeyValuePair<Object, double>> due = doomed.FindAll(d => time + 1e-6 >= d.Value);
            doomed.RemoveAll(d => time + 1e-6 >= d.Value);
            foreach (KeyValuePair<Object, double> d in due) Kill(d.Key, true);
        }

        static bool StartOnce(MonoBehaviour mb)
        {
            if (mb.dead || !mb.on) return false;
            if (!mb.started)
            {
                mb.started = true;
                Call(mb, "Start");
            }
            return !mb.dead && mb.on;
        }

        static void Purge()
        {
            objects.RemoveAll(g => g.dead);
            comps.RemoveAll(c => c.dead);
        }

        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) Kill(g, false);
            Purge();
            cos.Clear(); invokes.Clear(); doomed.Clear(); next.Clear(); loads.Clear();
            ActiveScene = null;
            Time.timeScale = 1f;
            time = unscaled = fixedAcc = 0;
            dt = udt = 0;
            frame = 0;
            Input.Clear();
            TweenUpdate = null;
            GUI.Labels.Clear();
            Animator.Clear();
            Contacts2D.Clear();
            PlayerPrefs.Forget();
        }

        public static void Quit()
        {
            foreach (MonoBehaviour mb in FindAll<MonoBehaviour>()) if (mb.awoken && mb.go.activeInHierarchy) Call(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// The app goes to the background (true) or comes back (false).
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in FindAll<MonoBehaviour>()) if (mb.awoken && mb.go.activeInHierarchy) Call(mb, "OnApplicationPause", paused);
        }

        public static List<T> FindAll<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in comps)
                if (!c.dead && !c.go.prefab && c is T) found.Add((T)(object)c);
            return found;
        }

        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            foreach (Transform k in go.tr.kids) Prefab(k.go);
            return go;
        }

        // ---- messages ----

        /// The most-derived declaration of that method name (private included), searched below MonoBehaviour.
        internal static MethodInfo Method(Type type, string name)
        {
            Dictionary<string, MethodInfo> d;
            if (!methods.TryGetValue(type, out d)) methods[type] = d = new Dictionary<string, MethodInfo>();
            MethodInfo m;
            if (d.TryGetValue(name, out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && !x.IsGenericMethodDefinition && x.GetParameters().Length <= 1);
            return d[name] = m;
        }

        internal static void Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m != null) Invoke(mb, m, args, true);
        }

        /// Calls that method on every live script of g.
        internal static void Send(GameObject g, string name, params object[] args)
        {
            foreach (Component c in g.comps.ToArray())
                if (c is MonoBehaviour && !c.dead) Call((MonoBehaviour)c, name, args);
        }

        /// Calls m, logging an exception; an IEnumerator result runs as a coroutine when asked.
        internal static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args, bool asCoroutine)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] a = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
                a[i] = args != null && i < args.Length ? args[i] : ps[i].HasDefaultValue ? ps[i].DefaultValue
                    : ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
            try
            {
                object r = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, a, null);
                if (asCoroutine && r is IEnumerator) mb.StartCoroutine((IEnumerator)r);
                return r;
            }
            catch (Exception e)
            {
                Fail(e);
                return null;
            }
        }

        // ---- activation ----

        internal static void Sync(GameObject root)
        {
            if (building > 0 || root.prefab || root.dead) return;
            Wake(root.GetComponentsInChildren<MonoBehaviour>(true));
        }

        /// First Awake for scripts on active objects, then OnEnable/OnDisable where the state changed.
        static void Wake(IList<MonoBehaviour> list)
        {
            foreach (MonoBehaviour mb in list)
            {
                if (mb.dead || mb.go.prefab || mb.awoken || !mb.go.activeInHierarchy) continue;
                mb.awoken = true;
                Call(mb, "Awake");
            }
            foreach (MonoBehaviour mb in list) Enable(mb);
        }

        internal static void Enable(MonoBehaviour mb)
        {
            if (mb.dead || mb.go.prefab) return;
            bool act = mb.go.activeInHierarchy, want = act && mb.en && mb.awoken;
            if (!act) StopCos(mb, null);
            if (want == mb.on) return;
            mb.on = want;
            Call(mb, want ? "OnEnable" : "OnDisable");
        }

        // ---- coroutines and invokes ----

        internal static Coroutine StartCo(MonoBehaviour mb, IEnumerator it)
        {
            if (it == null) return null;
            if (mb.dead || !mb.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { mb = mb, it = it };
            cos.Add(c);
            Advance(c);
            return c;
        }

        static bool Ready(Coroutine c)
        {
            if (c.frame >= frame) return false;
            if (c.wait is WaitForSeconds) return time + 1e-6 >= c.until;
            if (c.wait is Coroutine) return ((Coroutine)c.wait).done;
            if (c.wait is AsyncOperation) return ((AsyncOperation)c.wait).isDone;
            // Any other yielded value resumes on the next frame here, whereas in Unity
            // WaitForEndOfFrame resumes later in the same frame and WaitForFixedUpdate after the
            // next fixed step.
            return true;
        }

        /// Runs one step of the iterator and records what it waits for.
        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.it.MoveNext(); }
            catch (Exception e)
            {
                Fail(e);
                more = false;
            }
            if (c.stopped) return;
            if (!more)
            {
                c.done = true;
                return;
            }
            c.frame = frame;
            c.wait = c.it.Current;
            if (c.wait is WaitForSeconds) c.until = time + ((WaitForSeconds)c.wait).t;
            else if (c.wait is IEnumerator) c.wait = StartCo(c.mb, (IEnumerator)c.wait);
        }

        internal static void StopCos(MonoBehaviour mb, IEnumerator it)
        {
            foreach (Coroutine c in cos)
                if (c.mb == (object)mb && (it == null || c.it == it)) c.stopped = true;
        }

        internal static void AddInvoke(MonoBehaviour mb, string name, float delay, float period)
        {
            invokes.Add(new Inv { mb = mb, name = name, due = time + delay, period = period });
        }

        /// Cancels the invokes of mb with that name (any name when null).
        internal static void CancelInvokes(MonoBehaviour mb, string name)
        {
            foreach (Inv v in invokes)
                if (v.mb == (object)mb && (name == null || v.name == name)) v.off = true;
        }

        // ---- destroy ----

        internal static void DestroyLater(Object o, float t)
        {
            if ((object)o != null) doomed.Add(new KeyValuePair<Object, double>(o, time + t));
        }

        internal static void Kill(Object o, bool messages)
        {
            if ((object)o == null || o.dead) return;
            GameObject g = o as GameObject;
            if (g != null)
            {
                foreach (Transform k in g.tr.kids.ToArray()) Kill(k.go, messages);
                foreach (Component c in g.comps.ToArray()) KillComp(c, messages);
                g.dead = true;
                if (g.tr.p != null) g.tr.p.kids.Remove(g.tr);
            }
            else if (o is Transform) Kill(((Transform)o).go, messages);
            else if (o is Component)
            {
                KillComp((Component)o, messages);
                ((Component)o).go.comps.Remove((Component)o);
            }
            else o.dead = true;
        }

        static void KillComp(Component c, bool messages)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (messages && mb.on) Call(mb, "OnDisable");
                if (messages && mb.awoken) Call(mb, "OnDestroy");
                mb.on = false;
                StopCos(mb, null);
                CancelInvokes(mb, null);
            }
            c.dead = true;
        }

        // ---- instantiate ----

        internal static Object Clone(Object original, Transform parent, Vector3? pos, Quaternion? rot)
        {
            if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original is Component ? ((Component)original).go : (GameObject)original;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            building++;
            try
            {
                root = CloneTree(src, parent, map);
                foreach (KeyValuePair<object, object> kv in map.ToArray())
                    if (kv.Key is Component) CopyFields(kv.Key, kv.Value, map, 0);
            }
            finally { building--; }
            root.name = src.name + "(Clone)";
            if (pos.HasValue) root.tr.position = pos.Value;
            if (rot.HasValue) root.tr.rotation = rot.Value;
            Sync(root);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject s, Transform parent, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(s.name) { tag = s.tag, layer = s.layer };
            g.self = s.self;
            if (s.tr is RectTransform) g.ToRect();
            map[s] = g;
            map[s.tr] = g.tr;
            if (parent != null)
            {
                g.tr.p = parent;
                parent.kids.Add(g.tr);
            }
            foreach (Component c in s.comps)
            {
                if (c.dead || c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(n);
                map[c] = n;
            }
            foreach (Transform k in s.tr.kids)
                if (!k.dead) CloneTree(k.go, g.tr, map);
            return g;
        }

        /// Copies serialized fields (public or [SerializeField]; every field of engine types), remapping references.
        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))))) continue;
                    bool keep;
                    object v = Copy(f.GetValue(src), map, depth, out keep);
                    if (keep || engine) f.SetValue(dst, v);
                }
            }
        }

        static object Copy(object v, Dictionary<object, object> map, int depth, out bool keep)
        {
            keep = true;
            // A null class field stays null in the clone, while Unity's serializer replaces null
            // fields of [Serializable] classes with new instances.
            if (v == null || v is string || v.GetType().IsValueType) return v;
            object n;
            if (v is Object) return map.TryGetValue(v, out n) ? n : v;
            Type t = v.GetType();
            keep = false;
            if (depth > 7) return v;
            if (v is Array && ((Array)v).Rank == 1)
            {
                Array a = (Array)v, r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), map, depth + 1, out keep), i);
                keep = true;
                return r;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) l.Add(Copy(e, map, depth + 1, out keep));
                keep = true;
                return l;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && t.Assembly != typeof(object).Assembly)
            {
                try { n = Activator.CreateInstance(t, true); }
                catch (MissingMethodException) { n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
                CopyFields(v, n, map, depth + 1);
                keep = true;
                return n;
            }
            return v;
        }
    }
}
