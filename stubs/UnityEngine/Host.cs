// Stand-in for the Unity engine: the frame loop, messages, coroutines, scene loading, and the
// host API that a program or a test uses to drive it (load, step, keys, clicks, triggers).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal object waitFor;
        internal int yieldFrame;
        internal double resumeTime;
    }

    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static long nextOrder;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
        static bool loading, inFrame;
        static int pendingLevel = -1;

        static int frame;
        public static int loadedLevel { get; private set; } = -1;
        public static readonly List<Exception> Errors = new List<Exception>();

        public static void Reset()
        {
            foreach (GameObject o in Live()) Kill(o);
            coroutines.Clear(); doomed.Clear(); levels.Clear(); Errors.Clear();
            frame = 0; loadedLevel = pendingLevel = -1; loading = inFrame = false;
            Time.Reset(); Input.Reset(); GUI.Reset(); PlayerPrefs.Reset();
        }

        public static void RegisterLevel(int level, Action builder) { levels[level] = builder; }

        internal static IEnumerable<GameObject> Live() { return objects.ToList(); }

        // Every live scene object, for a host that prints the screen.
        public static IEnumerable<T> Components<T>() where T : Component
        {
            return Live().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        // A template object outside the scene: no calls, not found.
        public static void Prefab(GameObject go)
        {
            foreach (GameObject o in Tree(go)) { o.prefab = true; objects.Remove(o); }
        }

        static List<GameObject> Tree(GameObject go)
        {
            List<GameObject> all = new List<GameObject> { go };
            foreach (Transform child in go.transform.children) all.AddRange(Tree(child.gameObject));
            return all;
        }

        // Builds objects as one more scene: Awake, then Main, for all that it made.
        public static void Load(Action builder)
        {
            loading = true;
            try { builder(); } finally { loading = false; }
            Wake(objects.ToList());
            Flush();
        }

        public static void LoadLevel(int level)
        {
            if (inFrame) { pendingLevel = level; return; }
            List<GameObject> survivors = Live().Where(o => Root(o).persistent).ToList();
            foreach (GameObject o in Live().Except(survivors)) Kill(o);
            loadedLevel = level;
            Load(levels[level]);
            foreach (GameObject o in survivors.Where(s => !s.destroyed))
                foreach (Component c in o.components.ToList()) Call(c, "OnLevelWasLoaded", level, true);
        }

        static GameObject Root(GameObject o)
        {
            return o.transform.parent == null ? o : Root(o.transform.parent.gameObject);
        }

        static void Wake(List<GameObject> candidates)
        {
            if (loading) return;
            List<GameObject> waking = candidates.Where(o => !o.awoken && !o.prefab && o.activeInHierarchy).ToList();
            waking.ForEach(o => o.awoken = true);
            List<Component> comps = waking.SelectMany(o => o.components).OrderBy(c => c.order).ToList();
            // Only Awake and Main are sent here; this stub never sends OnEnable, nor OnDisable
            // when an object is deactivated, both of which Unity sends.
            foreach (Component c in comps) if (c.gameObject.activeInHierarchy) Call(c, "Awake", null, false);
            foreach (Component c in comps) if (c.gameObject.activeInHierarchy) Call(c, "Main", null, false);
        }

        internal static void SetActive(GameObject go, bool value, bool recursive)
        {
            List<GameObject> tree = Tree(go);
            Dictionary<GameObject, bool> was = tree.ToDictionary(o => o, o => o.activeInHierarchy);
            foreach (GameObject o in recursive ? tree : new List<GameObject> { go }) o.activeFlag = value;
            foreach (Coroutine co in coroutines)
                if (was.ContainsKey(co.owner.gameObject) && !co.owner.gameObject.activeInHierarchy) co.done = true;
            Wake(tree);
        }

        internal static void Destroy(Object obj) { doomed.Add(obj); }

        static void Flush()
        {
            List<Object> now = doomed.ToList();
            doomed.Clear();
            foreach (Object obj in now)
            {
                if (obj is GameObject go) Kill(go);
                else if (obj is Component c && c.gameObject != null) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
            coroutines.RemoveAll(co => co.done || co.owner.destroyed || co.owner.gameObject.destroyed);
        }

        static void Kill(GameObject go)
        {
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            foreach (GameObject o in Tree(go))
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
                objects.Remove(o);
            }
        }

        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Copy(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Object o in map.Values.ToList())
                if (o is Component c) Remap(c, map);
            bool was = loading;
            loading = false;
            Wake(Tree(copy));
            loading = was;
            return map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, activeFlag = source.activeFlag };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = c.CloneFor(copy);
            foreach (Transform child in source.transform.children) Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        // References inside the copied hierarchy point at the copies; arrays are copied.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (value is Array array)
                    {
                        Array copied = (Array)array.Clone();
                        for (int i = 0; i < copied.Length; i++)
                            if (copied.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copied.SetValue(m, i);
                        f.SetValue(c, copied);
                    }
                }
        }

        static MethodInfo[] Find(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo[] found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && list.Count == 0; t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1));
                methods[(type, name)] = found = list.OrderByDescending(m => m.GetParameters().Length).ToArray();
            }
            return found;
        }

        // Calls the method of that name with 0 or 1 parameter; an IEnumerator starts as a coroutine.
        static bool Call(Component c, string name, object arg, bool hasArg)
        {
            foreach (MethodInfo m in Find(c.GetType(), name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && (!hasArg || (arg != null && !ps[0].ParameterType.IsInstanceOfType(arg)))) continue;
                object result = null;
                try { result = m.Invoke(c, ps.Length == 1 ? new[] { arg } : null); }
                catch (TargetInvocationException e) { Report(e.InnerException); }
                if (result is IEnumerator routine) StartCoroutine((MonoBehaviour)c, routine);
                return true;
            }
            return false;
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Console.WriteLine("Exception: " + e);
        }

        internal static void Send(GameObject go, string name, object arg, bool hasArg, bool require)
        {
            bool received = false;
            foreach (Component c in go.components.ToList()) received |= Call(c, name, arg, hasArg);
            if (!received && require) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // Trigger entries come from the host: it names the object touched and the collider.
        public static void Trigger(GameObject target, Collider other) { Send(target, "OnTriggerEnter", other, true, false); }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            bool more = false;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Report(e); }
            if (!more) { co.done = true; return; }
            co.waitFor = co.routine.Current;
            co.yieldFrame = frame;
            if (co.waitFor is WaitForSeconds w) co.resumeTime = Time.now + w.seconds - 1e-5;
        }

        static bool Ready(Coroutine co)
        {
            if (co.yieldFrame == frame) return false;
            if (co.waitFor is WaitForSeconds) return Time.now >= co.resumeTime;
            if (co.waitFor is Coroutine other) return other.done;
            return true;
        }

        static bool Runs(Component c)
        {
            return !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
        }

        static void Each(string name, List<Component> comps)
        {
            foreach (Component c in comps)
                if (Runs(c) && Find(c.GetType(), name).Length > 0) Call(c, name, null, false);
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        // Runs frames for that many seconds of frame time (0.02 s a frame, whatever the time scale).
        public static void Run(float seconds) { Step((int)Math.Ceiling(seconds / 0.02f - 0.001)); }

        static void Frame()
        {
            inFrame = true;
            frame++;
            Time.Advance();
            Input.BeginFrame();
            List<Component> comps = Live().Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
            // Bodies move once per frame by the frame time, before Start and Update; Unity moves
            // them in its physics step on a fixed timestep, apart from Update.
            foreach (Rigidbody body in comps.OfType<Rigidbody>()) if (Runs(body)) body.Move();
            foreach (MonoBehaviour m in comps.OfType<MonoBehaviour>())
                if (Runs(m) && !m.started) { m.started = true; Call(m, "Start", null, false); }
            Each("Update", comps);
            Each("LateUpdate", comps);
            // Coroutines resume here, after LateUpdate, while Unity resumes a yield of null or
            // WaitForSeconds after Update and before LateUpdate.
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
                else if (Ready(co)) Advance(co);
            }
            GUI.BeginFrame();
            foreach (Component c in comps)
                if (Runs(c) && Find(c.GetType(), "OnGUI").Length > 0) { GUI.BeginCall(); Call(c, "OnGUI", null, false); }
            GUI.EndFrame();
            Flush();
            inFrame = false;
            if (pendingLevel >= 0) { int level = pendingLevel; pendingLevel = -1; LoadLevel(level); }
        }

        public static void Press(string key) { Input.pressed.Add(key); }
        public static void Hold(string key) { Input.pressed.Add(key); Input.held.Add(key); }
        public static void Release(string key) { Input.held.Remove(key); }

        // Clicks the button of that text in the next frame; false when no such button took it.
        public static bool Click(string text)
        {
            GUI.pendingClick = text;
            Step();
            bool taken = GUI.pendingClick == null;
            GUI.pendingClick = null;
            return taken;
        }

        public static void Type(string text)
        {
            GUI.pendingText = text;
            Step();
            GUI.pendingText = null;
        }
    }
}
