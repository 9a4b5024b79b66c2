// Stand-in for the Unity engine's player loop. Host is this stand-in's own class, not Unity's: the
// example (the host) builds the scene dormant, then calls Boot and Step, and injects touches and
// keys. It wakes components, runs Start, Update, Invoke calls, coroutines and end-of-frame destroys,
// and copies objects on Instantiate the way Unity serializes them. An exception thrown by a script is
// printed and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Host
    {
        internal class Inv { public MonoBehaviour owner; public string method; public float time, rate; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Inv> invokes = new List<Inv>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static bool dormant;
        internal static List<Touch> touches = new List<Touch>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static List<string> heard = new List<string>();

        /// <summary>The sounds and animations started since the last call, in order.</summary>
        public static List<string> TakeHeard()
        {
            var list = heard;
            heard = new List<string>();
            return list;
        }
        public static bool QuitRequested { get; internal set; }
        public static int Frame { get; private set; }

        /// <summary>Forgets every object and timer: a fresh, dormant engine for a new scene.</summary>
        public static void Reset()
        {
            objects = new List<GameObject>();
            invokes = new List<Inv>();
            coroutines = new List<Coroutine>();
            destroyQueue = new List<Object>();
            touches.Clear();
            keysDown.Clear();
            heard.Clear();
            QuitRequested = false;
            Time.time = 0;
            Time.deltaTime = 0;
            Frame = 0;
            dormant = true;
        }

        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Marks an object as a prefab: kept outside the scene, never awake, never updated.</summary>
        public static GameObject MakePrefab(GameObject go) { go.prefab = true; return go; }

        /// <summary>Ends the dormant build: wakes every active component, children before parents.</summary>
        public static void Boot()
        {
            dormant = false;
            foreach (var go in objects.Where(o => o.transform.parent == null).ToList())
                if (go.activeInHierarchy) AwakeTree(go);
        }

        public static void SetTouch(Vector2 position, TouchPhase phase) =>
            touches.Add(new Touch { position = position, phase = phase });
        public static void PressKey(KeyCode key) => keysDown.Add(key);

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Step(float dt)
        {
            Frame++;
            Time.deltaTime = dt;
            Time.time += dt;
            var live = Behaviours().ToList();
            foreach (var b in live)
                if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
            foreach (var b in live)
                if (b.started && Runs(b)) Call(b, "Update");
            RunInvokes();
            foreach (var c in coroutines.ToList())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
                // Only a WWW that is still loading holds a coroutine back. Any other yielded
                // value, a WaitForSeconds included, lets the coroutine resume on the next Step,
                // unlike Unity, which waits out the seconds.
                if (c.waiting is WWW w && !w.isDone) continue;
                StepCoroutine(c);
            }
            var queue = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (var o in queue) DestroyNow(o);
            touches.Clear();
            keysDown.Clear();
        }

        static bool Runs(MonoBehaviour b) => b.awoken && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.Where(o => !o.destroyed).SelectMany(o => o.components.OfType<MonoBehaviour>());

        static void RunInvokes()
        {
            foreach (var inv in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList())
            {
                if (!invokes.Contains(inv)) continue;
                if (inv.rate >= 0) inv.time += Math.Max(inv.rate, 0.0001f); else invokes.Remove(inv);
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                Call(inv.owner, inv.method);
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) =>
            invokes.Add(new Inv { owner = owner, method = method, time = Time.time + time, rate = rate });

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Call(MonoBehaviour b, string method)
        {
            if (!methods.TryGetValue((b.GetType(), method), out var m))
            {
                for (Type t = b.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(b.GetType(), method)] = m;
            }
            if (m == null) return;
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void StepCoroutine(Coroutine c)
        {
            c.waiting = null;
            while (c.stack.Count > 0)
            {
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); break; }
                if (!more) { c.stack.Pop(); continue; }
                if (top.Current is IEnumerator inner) { c.stack.Push(inner); continue; }
                c.waiting = top.Current;
                return;
            }
            coroutines.Remove(c);
        }

        internal static void AwakeTree(GameObject go)
        {
            if (dormant || !go.activeInHierarchy) return;
            foreach (Transform child in go.transform.children.ToList())
                if (!child.destroyed) AwakeTree(child.gameObject);
            foreach (var c in go.components.ToList()) AwakeOne(c);
        }

        internal static void AwakeOne(Component c)
        {
            if (c is MonoBehaviour b && !b.awoken && !b.destroyed)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                go.transform.parentT?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
                foreach (var c in go.components) Finish(c);
            }
            else if (o is Component c)
            {
                Finish(c);
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Finish(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour b)
            {
                invokes.RemoveAll(i => i.owner == b);
                coroutines.RemoveAll(k => k.owner == b);
                if (b.awoken) Call(b, "OnDestroy");
            }
        }

        // ---- Instantiate: copy what Unity serializes ----

        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(original, null, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            if (copy.activeInHierarchy) AwakeTree(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject from, Transform parent, Dictionary<Object, Object> map)
        {
            var to = new GameObject(from.name) { tag = from.tag, active = from.active };
            map[from] = to;
            map[from.transform] = to.transform;
            if (parent != null) { to.transform.parentT = parent; parent.children.Add(to.transform); }
            foreach (var c in from.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = to;
                to.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in from.transform.children)
                if (!child.destroyed) CopyTree(child.gameObject, to.transform, map);
            return to;
        }

        static readonly string[] skipped = { "parentT", "children", "awoken", "started", "destroyed", "<gameObject>k__BackingField" };

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (skipped.Contains(f.Name)) continue;
                    if (!engine && (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField))))) continue;
                    object v = f.GetValue(from);
                    // Lists and other collections that are not arrays keep whatever the new
                    // component's constructor gave them, unlike Unity, whose Instantiate copies a
                    // serialized List<T> field.
                    if (v is ICollection && !(v is Array)) continue;
                    f.SetValue(to, Remap(v, map));
                }
            }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case UnityEventBase e: return e.CloneFor(o => (Object)Remap(o, map));
                case Array a when typeof(Object).IsAssignableFrom(a.GetType().GetElementType()):
                    var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                    return copy;
                // Any other value, such as an array of numbers or an instance of a serializable
                // class, is handed back as it is, so the copy shares it with the original. Unity's
                // Instantiate gives the copy its own.
                default: return v;
            }
        }
    }
}
