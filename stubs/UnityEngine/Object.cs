// Stand-in for the Unity engine (not Unity): object model (Object with fake null, GameObject, Component, Transform, Behaviour, MonoBehaviour).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    public sealed class SerializeField : Attribute { }
    public class UnityException : Exception { public UnityException(string message) : base(message) { } }
    public class MissingReferenceException : Exception { public MissingReferenceException(string message) : base(message) { } }

    public class Object
    {
        static int s_NextId;
        [NonSerialized] internal int m_InstanceID = Interlocked.Increment(ref s_NextId);
        [NonSerialized] internal volatile bool m_Destroyed;
        [NonSerialized] string m_Name = "";

        public virtual string name { get => m_Name; set => m_Name = value ?? ""; }
        public int GetInstanceID() => m_InstanceID;
        internal virtual Object CloneAsset() { var c = (Object)MemberwiseClone(); c.m_InstanceID = Interlocked.Increment(ref s_NextId); c.m_Destroyed = false; return c; }
        internal static bool Alive(Object o) => (object)o != null && !o.m_Destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xa = Alive(x), ya = Alive(y);
            if (!xa || !ya) return xa == ya;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => Alive(exists);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);
        public override int GetHashCode() => m_InstanceID;
        public override string ToString() => Alive(this) ? name + " (" + GetType().FullName + ")" : "null";

        public static void Destroy(Object obj) => Engine.ScheduleDestroy(obj, 0f);
        public static void DontDestroyOnLoad(Object target) => Engine.MarkDontDestroy(target);

        public static Object Instantiate(Object original) => Engine.Clone(original, null, false, null, null);
        public static Object Instantiate(Object original, Transform parent) => Engine.Clone(original, parent, false, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, null, true, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);

        public static T FindObjectOfType<T>() where T : Object { var a = FindObjectsOfType<T>(); return a.Length > 0 ? a[0] : null; }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var r = new List<T>();
            foreach (var go in Engine.AllObjects())
                if (go.activeInHierarchy) { if (go is T g) r.Add(g); foreach (var c in go.Comps()) if (c is T t) r.Add(t); }
            return r.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal Transform m_Transform;
        [NonSerialized] internal bool m_ActiveSelf = true;
        [NonSerialized] internal bool m_DontDestroy;
        [NonSerialized] string m_Tag = "Untagged";

        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true) { foreach (var t in components) AddComponent(t); }
        internal GameObject(string name, bool register)
        {
            this.name = name ?? "New Game Object";
            // Every GameObject gets a RectTransform as its transform, so
            // GetComponent<RectTransform>() finds one on any object; in Unity a plain GameObject
            // has a Transform and only UI objects carry a RectTransform.
            m_Transform = new RectTransform { m_GameObject = this };
            m_Components.Add(m_Transform);
            Engine.Register(this);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any int is stored, while Unity accepts only layers 0 to 31 and reports an error for
        /// others.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any non-empty string is accepted as a tag, while Unity throws a UnityException when a
        /// tag missing from its tag list is assigned.
        /// </summary>
        public string tag { get => m_Tag; set => m_Tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy
        {
            get { for (var t = m_Transform; t != null; t = t.m_Parent) if (!t.m_GameObject.m_ActiveSelf || t.m_GameObject.m_Destroyed) return false; return true; }
        }
        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            bool now = activeInHierarchy;
            if (was != now) { if (now) Engine.Activate(this); else Engine.Deactivate(this); }
        }

        internal Component[] Comps() { lock (Engine.Gate) return m_Components.ToArray(); }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType) => Engine.AddComponent(this, componentType);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            lock (Engine.Gate) foreach (var c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }
        /// <summary>Calls the method named methodName on every script of this object that has one.</summary>
        public void SendMessage(string methodName) { foreach (var b in GetComponents<MonoBehaviour>()) Engine.Send(b, methodName); }
        public T[] GetComponents<T>() { var r = new List<T>(); foreach (var c in Comps()) if (c is T t && !c.m_Destroyed) r.Add(t); return r.ToArray(); }
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) { var a = Collect<T>(includeInactive, true); return a.Count > 0 ? a[0] : default(T); }
        public T[] GetComponentsInChildren<T>() => Collect<T>(false, false).ToArray();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Collect<T>(includeInactive, false).ToArray();
        List<T> Collect<T>(bool includeInactive, bool firstOnly)
        {
            var r = new List<T>();
            void Walk(GameObject g)
            {
                if (!includeInactive && !g.activeInHierarchy) return;
                foreach (var c in g.Comps()) if (c is T t && !c.m_Destroyed) { r.Add(t); if (firstOnly) return; }
                foreach (var ch in g.m_Transform.Children()) { Walk(ch.m_GameObject); if (firstOnly && r.Count > 0) return; }
            }
            Walk(this);
            return r;
        }

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.IndexOf('/') >= 0)
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (var go in Engine.AllObjects())
                    if (go.m_Transform.m_Parent == null && go.name == parts[0] && go.activeInHierarchy)
                    {
                        if (parts.Length == 1) return go;
                        var t = go.m_Transform.Find(parts[1]);
                        if (t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
                    }
                return null;
            }
            foreach (var go in Engine.AllObjects()) if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An undefined tag simply finds nothing here, where Unity throws a UnityException.
            foreach (var go in Engine.AllObjects()) if (go.m_Tag == tag && go.activeInHierarchy) return go;
            return null;
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;
        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.m_Transform;
        public override string name { get => m_GameObject != null ? m_GameObject.name : base.name; set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; } }
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>(false);
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        internal virtual void AfterClone() { }
    }

    public enum Space { World = 0, Self = 1 }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal readonly List<Transform> m_Children = new List<Transform>();
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;

        internal Transform[] Children() { lock (Engine.Gate) return m_Children.ToArray(); }

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => m_LocalRotation = Quaternion.Euler(value); }
        public Vector3 position
        {
            get => m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
            set => m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }
        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var s = lossyScale; var v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
        public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            var q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) m_LocalRotation = m_LocalRotation * q; else rotation = q * rotation;
        }

        public Transform parent { get => m_Parent; set => SetParent(value, true); }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays) => Engine.Reparent(this, p, worldPositionStays, -1);
        public int childCount { get { lock (Engine.Gate) return m_Children.Count; } }
        public Transform GetChild(int index)
        {
            lock (Engine.Gate)
            {
                if (index < 0 || index >= m_Children.Count) throw new UnityException("Transform child out of bounds");
                return m_Children[index];
            }
        }
        public Transform Find(string n)
        {
            if (n == null) return null;
            Transform cur = this;
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform hit = null;
                foreach (var c in cur.Children()) if (c.m_GameObject.name == part) { hit = c; break; }
                if (hit == null) return null;
                cur = hit;
            }
            return cur;
        }
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.m_Parent) if (t == p) return true; return false; }
        public void SetSiblingIndex(int index)
        {
            // A root transform is left where it is, while in Unity SetSiblingIndex on a root also
            // reorders it among the scene's roots.
            if (m_Parent == null) return;
            lock (Engine.Gate)
            {
                var l = m_Parent.m_Children; l.Remove(this);
                l.Insert(Math.Max(0, Math.Min(index, l.Count)), this);
            }
        }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public IEnumerator GetEnumerator() => Children().GetEnumerator();
    }

    public sealed class RectTransform : Transform
    {
        [SerializeField] Vector2 m_SizeDelta = new Vector2(100, 100);
        [SerializeField] Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get => m_SizeDelta; set { if (m_SizeDelta == value) return; m_SizeDelta = value; Engine.DimensionsChanged(this); } }
        /// <summary>
        /// The rect comes from pivot and sizeDelta alone, as if both anchors sat at one point:
        /// pivot (0.5, 0.5) with size (100, 100) gives x = -50, y = -50, width 100, height 100;
        /// Unity also widens it by the parent's size between separated anchors.
        /// </summary>
        public Rect rect => new Rect(-m_Pivot.x * m_SizeDelta.x, -m_Pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y);
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled == value) return; m_Enabled = value; Engine.EnabledChanged(this); }
        }
        public bool isActiveAndEnabled => m_Enabled && !m_Destroyed && m_GameObject != null && m_GameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Awoken, m_Started, m_EnableSent;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value) => Engine.StartCoroutineByName(this, methodName, value);
        public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, c => c.m_Method == methodName);
        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
        public bool IsInvoking(string methodName) => Engine.IsInvoking(this, methodName);
        public static void print(object message) => Debug.Log(message);
    }
}
