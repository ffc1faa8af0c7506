// Stand-in for the Unity engine's player loop (not to be had here): the scene's objects, Awake
// after a scene or prefab is built, one frame at a time, coroutines, trigger physics, destroys and
// scene loads. The host registers its scene builders in `scenes` and calls Step for each frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static Action[] scenes;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> destroyQueue = new List<GameObject>();
        internal static int miPendingScene = -1;
        static List<Component> mAwakeQueue = new List<Component>();
        static int miBuilding;
        static HashSet<(Collider, Collider)> mTouching = new HashSet<(Collider, Collider)>();
        static Dictionary<(Type, string), MethodInfo> mMethods = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>Runs one frame; input runs first, as the device's events do.</summary>
        public static void Step(Action input = null)
        {
            Time.frameCount++;
            // Frame time here is fixed, timeScale divided by targetFrameRate (1/60 s at 60 and a
            // scale of 1), and Time.time advances by the same amount after the frame; Unity
            // measures the real time between frames.
            Time.deltaTime = Time.timeScale / Application.targetFrameRate;
            input?.Invoke();
            // Contacts are found once per frame, before Start and Update, and only ever raise
            // OnTriggerEnter and OnTriggerExit; Unity steps physics on its own fixed clock and
            // sends collision messages for colliders that are not triggers.
            Physics();
            List<Component> live = objects.SelectMany(g => g.components).ToList();
            foreach (Component c in live)
                if (!c.mbStarted && Alive(c)) { c.mbStarted = true; Send(c, "Start"); }
            foreach (Component c in live)
                if (c.mbStarted && Alive(c)) Send(c, "Update");
            foreach (MonoBehaviour m in live.OfType<MonoBehaviour>())
                foreach (Routine r in m.routines.ToArray())
                    if (Alive(m) && r.frame < Time.frameCount && Time.time >= r.until) Resume(m, r);
            foreach (GameObject g in destroyQueue.ToArray()) Remove(g);
            destroyQueue.Clear();
            if (miPendingScene >= 0)
            {
                foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToArray()) Remove(g);
                mTouching.Clear();
                int scene = miPendingScene;
                miPendingScene = -1;
                Build(() => scenes[scene]());
            }
            Time.time += Time.deltaTime;
        }

        static bool Alive(Component c) => !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);

        internal static MethodInfo Find(Type type, string name)
        {
            if (!mMethods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType) m = t.GetMethod(name, Declared);
                mMethods[(type, name)] = m;
            }
            return m;
        }

        internal static void Send(Component c, string message, object arg = null)
        {
            MethodInfo m = c is MonoBehaviour ? Find(c.GetType(), message) : null;
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Log(c, e.InnerException); }
        }

        static void Log(Component c, Exception e) =>
            Debug.Log(e.GetType().Name + ": " + e.Message + " (" + c.GetType().Name + " on " + c.name + ")");

        internal static void Resume(MonoBehaviour m, Routine r)
        {
            r.frame = Time.frameCount;
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Log(m, e); more = false; }
            if (!more || !m.routines.Contains(r)) { m.routines.Remove(r); return; }
            // Only WaitForSeconds waits for time; any other yielded value, including a nested
            // IEnumerator or WaitForEndOfFrame, resumes on the next frame. Unity would wait for a
            // nested coroutine to finish.
            r.until = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        internal static void Added(Component c)
        {
            foreach (FieldInfo f in Fields(c.GetType()))
                if (f.GetValue(c) == null && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                    f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
            if (c.gameObject.activeInHierarchy) Activate(c);
        }

        static IEnumerable<FieldInfo> Fields(Type type) =>
            !type.IsSubclassOf(typeof(MonoBehaviour)) ? Enumerable.Empty<FieldInfo>() : Fields(type.BaseType).Concat(type.GetFields(Declared).Where(f =>
                f.FieldType.IsArray || typeof(Events.UnityEvent).IsAssignableFrom(f.FieldType)
                || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)));

        static void Activate(Component c)
        {
            if (miBuilding > 0) { mAwakeQueue.Add(c); return; }
            if (!c.mbAwake) { c.mbAwake = true; Send(c, "Awake"); }
            if (c is Behaviour b && b.enabled && !c.destroyed) Send(c, "OnEnable");
        }

        internal static void Toggle(GameObject g, bool on)
        {
            foreach (Component c in g.components.ToArray())
                if (on) Activate(c);
                else if (c.mbAwake)
                {
                    if (c is Behaviour b && b.enabled) Send(c, "OnDisable");
                    if (c is MonoBehaviour m) m.routines.Clear();
                }
            foreach (Transform t in g.transform.children.ToArray())
                if (t.gameObject.activeSelf) Toggle(t.gameObject, on);
        }

        static void Remove(GameObject g)
        {
            if (g.destroyed) return;
            if (g.activeInHierarchy) Toggle(g, false);
            g.transform.parent = null;
            Kill(g);
        }

        static void Kill(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform t in g.transform.children.ToArray()) Kill(t.gameObject);
        }

        static GameObject Build(Func<GameObject> build)
        {
            miBuilding++;
            GameObject g = build();
            if (--miBuilding == 0)
            {
                Component[] queue = mAwakeQueue.ToArray();
                mAwakeQueue.Clear();
                foreach (Component c in queue)
                    if (!c.mbAwake && !c.destroyed && c.gameObject.activeInHierarchy) Activate(c);
            }
            return g;
        }

        static void Build(Action build) => Build(() => { build(); return null; });

        internal static GameObject Copy(GameObject prefab, Action<GameObject> place) =>
            Build(() => { GameObject g = prefab.recipe(); place?.Invoke(g); return g; });

        static void Physics()
        {
            List<Collider> all = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (Rigidbody rb in all.Select(c => c.GetComponentInParent<Rigidbody>()).Where(rb => rb != null).Distinct())
            {
                Collider[] own = rb.GetComponentsInChildren<Collider>();
                foreach (Collider a in own)
                    foreach (Collider b in all.Except(own))
                        if (a.Overlaps(b)) now.Add((a, b));
            }
            foreach ((Collider a, Collider b) in now.Except(mTouching)) Contact(a, b, "OnTriggerEnter");
            foreach ((Collider a, Collider b) in mTouching.Except(now))
                if (a && b && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) Contact(a, b, "OnTriggerExit");
            mTouching = now;
        }

        static void Contact(Collider a, Collider b, string message)
        {
            foreach (Component c in a.GetComponentInParent<Rigidbody>().gameObject.components.ToArray()) Send(c, message, b);
            foreach (Component c in b.gameObject.components.ToArray()) Send(c, message, a);
        }
    }
}
