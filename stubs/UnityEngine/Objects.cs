// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and RectTransform, with Unity's anchor and pivot rule for positions.
// The frame loop and life cycle live in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    /// <summary>
    /// Unity's RequireComponent makes AddComponent add the named component as well; here the
    /// constructor ignores the type, so nothing is added.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type t) { } }

    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o == null);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is GameObject go) return (T)(Object)Host.Clone(go);
            if (original is Component c) return (T)(Object)Host.Clone(c.gameObject).GetComponent(c.GetType());
            // Unity also clones other objects, such as assets; here anything that is neither a
            // game object nor a component throws.
            throw new NotSupportedException();
        }
        public static void Destroy(Object o)
        {
            if (!(o is null) && !o.destroyed) Host.destroyQueue.Add(o);
        }
        public static void DestroyImmediate(Object o) => Host.DestroyNow(o);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool prefab;
        public string tag = "Untagged";

        public GameObject() : this("GameObject") { }
        public GameObject(string name)
        {
            this.name = name;
            // Unity gives a new game object a plain Transform; here every object gets a
            // RectTransform as its first component, which the transform property reads.
            var rt = new RectTransform();
            rt.gameObject = this;
            components.Add(rt);
            Host.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null ? !prefab : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value && activeInHierarchy) Host.AwakeTree(this);
        }

        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy && !Host.dormant) Host.AwakeOne(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type t) => components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponent<T>() => (T)(object)components.FirstOrDefault(c => c is T && !c.destroyed);

        public static GameObject Find(string name) =>
            Host.objects.FirstOrDefault(o => !o.destroyed && o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type t) => gameObject.GetComponent(t);
        public string tag => gameObject.tag;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string method, float time) => Host.AddInvoke(this, method, time, -1);
        public void InvokeRepeating(string method, float time, float rate) => Host.AddInvoke(this, method, time, rate);
        public void CancelInvoke() => Host.invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string method) => Host.invokes.RemoveAll(i => i.owner == this && i.method == method);
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this };
            c.stack.Push(routine);
            Host.coroutines.Add(c);
            Host.StepCoroutine(c);
            return c;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;
        float angleZ;

        public Transform parent { get => parentT; set => SetParent(value); }
        public int childCount => children.Count(c => !c.destroyed);
        public Transform GetChild(int i) => children.Where(c => !c.destroyed).ElementAt(i);
        /// <summary>
        /// Unity's Transform.Find also follows paths with slashes through grandchildren; this one
        /// matches only the name of a direct child.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => !c.destroyed && c.gameObject.name == n);
        public IEnumerator GetEnumerator() => children.Where(c => !c.destroyed).ToList().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
            if (p != null && p.gameObject.activeInHierarchy && gameObject.activeInHierarchy && !Host.dormant) Host.AwakeTree(gameObject);
        }
        public void SetAsFirstSibling() { if (parentT != null) { parentT.children.Remove(this); parentT.children.Insert(0, this); } }
        public void SetAsLastSibling() { if (parentT != null) { parentT.children.Remove(this); parentT.children.Add(this); } }
        public int GetSiblingIndex() => parentT == null ? 0 : parentT.children.IndexOf(this);

        public virtual Vector3 localPosition { get; set; }

        public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);

        public Vector3 position
        {
            // Unlike Unity, rotation plays no part here: world position comes only from the
            // parents' positions and scales.
            get => parentT == null ? localPosition : parentT.position + Vector3.Scale(parentT.lossyScale, localPosition);
            set
            {
                if (parentT == null) { localPosition = value; return; }
                Vector3 s = parentT.lossyScale, d = value - parentT.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public Vector3 eulerAngles
        {
            get => new Vector3(0, 0, angleZ);
            // Unity keeps all three angles; here x and y are dropped, and z is wrapped into the
            // range 0 to 360.
            set { angleZ = value.z % 360f; if (angleZ < 0) angleZ += 360f; }
        }
    }

    public class RectTransform : Transform
    {
        public Vector3 anchoredPosition3D;
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get => anchoredPosition3D;
            set => anchoredPosition3D = new Vector3(value.x, value.y, anchoredPosition3D.z);
        }

        Vector2 ParentSize => parentT is RectTransform p ? p.Size : Vector2.zero;
        Vector2 Size => sizeDelta + Vector2.Scale(anchorMax - anchorMin, ParentSize);

        public Rect rect
        {
            get { var s = Size; return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y); }
        }

        // Where the anchor reference point lies in the parent's local space (relative to its pivot).
        Vector3 AnchorPoint
        {
            get
            {
                if (!(parentT is RectTransform p)) return Vector3.zero;
                Vector2 ps = p.Size;
                float ax = anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x;
                float ay = anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y;
                return new Vector3((ax - p.pivot.x) * ps.x, (ay - p.pivot.y) * ps.y, 0);
            }
        }

        public override Vector3 localPosition
        {
            get => AnchorPoint + anchoredPosition3D;
            set => anchoredPosition3D = value - AnchorPoint;
        }

        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(sizeDelta, pivot);
            set
            {
                Vector2 change = value - offsetMin;
                sizeDelta -= change;
                anchoredPosition += Vector2.Scale(change, Vector2.one - pivot);
            }
        }
        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot);
            set
            {
                Vector2 change = value - offsetMax;
                sizeDelta += change;
                anchoredPosition += Vector2.Scale(change, pivot);
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
    }
}
