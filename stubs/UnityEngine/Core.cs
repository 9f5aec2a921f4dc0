// Stand-in for the Unity engine (UnityEngine): a plain replacement so the scripts build and run outside the engine.
// Objects, game objects, components, transforms, behaviours and the attributes the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId = 1;
        internal int m_id = s_nextId++;
        internal bool m_destroyed;
        internal string m_name = "";

        /// <summary>A component's name is its GameObject's name.</summary>
        public string name
        {
            get { return this is Component c && !ReferenceEquals(c.m_gameObject, null) ? c.m_gameObject.m_name : m_name; }
            set { if (this is Component c && !ReferenceEquals(c.m_gameObject, null)) c.m_gameObject.m_name = value; else m_name = value; }
        }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && m_destroyed); }
        public override int GetHashCode() { return m_id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>Destroys at once: a GameObject takes its components and children with it; OnDestroy runs.</summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            // Unlike Unity, which completes destruction after the current frame's updates and only
            // logs an error for a Transform, this stub makes the object read as null as soon as
            // Destroy returns, and throws for a Transform.
            if (obj is GameObject go) go.DestroyObject();
            else if (obj is Component c) { if (c is Transform) throw new InvalidOperationException("A Transform cannot be destroyed; destroy its GameObject."); c.gameObject.RemoveComponent(c); }
            else obj.m_destroyed = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var c in Scene.LiveComponents(type)) return c;
            return null;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object[] FindObjectsOfType(Type type) { return new List<Object>(Scene.LiveComponents(type)).ToArray(); }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var l = new List<T>();
            foreach (var c in Scene.LiveComponents(typeof(T))) l.Add((T)(Object)c);
            return l.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        bool m_active = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            var t = new Transform();
            t.m_gameObject = this;
            m_components.Add(t);
            Scene.Objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)m_components[0]; } }
        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy
        {
            get { return !m_destroyed && m_active && (transform.m_parent == null || transform.m_parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            bool was = activeInHierarchy;
            m_active = value;
            bool now = activeInHierarchy;
            if (!was && now) Activated();
            else if (was && !now) Deactivated();
        }

        /// <summary>This object has just become active in the hierarchy: Awake (once) and OnEnable, then the children.</summary>
        internal void Activated()
        {
            foreach (var c in m_components.ToArray())
            {
                if (c.m_destroyed) continue;
                if (!c.m_awoken) { c.m_awoken = true; Scene.Call(c, "Awake"); }
                if (c is Behaviour b && b.enabled) Scene.Call(c, "OnEnable");
            }
            foreach (var child in transform.m_children.ToArray())
                if (child.gameObject.m_active) child.gameObject.Activated();
        }

        internal void Deactivated()
        {
            foreach (var c in m_components.ToArray())
                if (c is Behaviour b && b.enabled && c.m_awoken) Scene.Call(c, "OnDisable");
            foreach (var child in transform.m_children.ToArray())
                if (child.gameObject.m_active) child.gameObject.Deactivated();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (m_destroyed) throw new InvalidOperationException("The GameObject has been destroyed.");
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type) || type == typeof(Transform))
                throw new ArgumentException("Cannot add a component of type " + type);
            // The engine's order: the class's own requirements, then its base classes'; each skipped when met.
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                foreach (RequireComponent req in t.GetCustomAttributes(typeof(RequireComponent), false))
                    foreach (var r in req.Types)
                        if (r != null && GetComponent(r) == null)
                        {
                            if (r.IsAbstract) Debug.LogError(type.Name + " requires " + r.Name + ", which is abstract and missing.");
                            else AddComponent(r);
                        }
            var comp = (Component)Activator.CreateInstance(type, true);
            comp.m_gameObject = this;
            m_components.Add(comp);
            Scene.Components.Add(comp);
            // In this stub the first camera ever added becomes Camera.main whatever its tag;
            // Unity's Camera.main is the first enabled camera tagged MainCamera.
            if (comp is Camera cam && !Camera.s_main) Camera.s_main = cam;
            if (activeInHierarchy)
            {
                comp.m_awoken = true;
                Scene.Call(comp, "Awake");
                if (comp is Behaviour b && b.enabled && !comp.m_destroyed) Scene.Call(comp, "OnEnable");
            }
            return comp;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T[] GetComponents<T>()
        {
            var l = new List<T>();
            foreach (var c in m_components) if (!c.m_destroyed && c is T t) l.Add(t);
            return l.ToArray();
        }
        public T GetComponentInChildren<T>()
        {
            var l = GetComponentsInChildren<T>();
            return l.Length > 0 ? l[0] : default(T);
        }
        /// <summary>This object first, then its children depth-first; inactive objects only when asked.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            Collect(this, l, includeInactive);
            return l.ToArray();
        }
        static void Collect<T>(GameObject go, List<T> l, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (var c in go.m_components) if (!c.m_destroyed && c is T t) l.Add(t);
            foreach (var child in go.transform.m_children) Collect(child.gameObject, l, includeInactive);
        }

        internal void RemoveComponent(Component c)
        {
            if (c.m_destroyed) return;
            if (c.m_awoken) Scene.Call(c, "OnDestroy");
            c.m_destroyed = true;
            m_components.Remove(c);
            Scene.Components.Remove(c);
        }

        internal void DestroyObject()
        {
            if (m_destroyed) return;
            foreach (var child in transform.m_children.ToArray()) child.gameObject.DestroyObject();
            for (int i = m_components.Count - 1; i >= 1; i--) RemoveComponent(m_components[i]);
            m_destroyed = true;
            transform.m_destroyed = true;
            if (transform.m_parent != null) transform.m_parent.m_children.Remove(transform);
            Scene.Objects.Remove(this);
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;
        internal bool m_awoken;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (m_awoken && !m_destroyed && gameObject.activeInHierarchy) Scene.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_started;
        internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();

        /// <summary>Runs the routine to its first yield now; the host resumes it each frame after Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // There is no check for an inactive GameObject here: Unity logs an error and starts no
            // coroutine in that case, while this stub runs the routine anyway.
            var co = new Coroutine(routine);
            m_coroutines.Add(co);
            co.Step();
            return co;
        }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            Scene.Call(so, "Awake");
            Scene.Call(so, "OnEnable");
            return so;
        }
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }

    /// <summary>Parent and children, local values, and world values through the parents.</summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        Vector3 m_localPosition = Vector3.zero;
        Quaternion m_localRotation = Quaternion.identity;
        Vector3 m_localScale = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

        /// <summary>
        /// Both the parent setter and the one-argument SetParent pass worldPositionStays false
        /// here, so the local values are kept; in Unity both keep the world position and rotation
        /// instead.
        /// </summary>
        public Transform parent { get { return m_parent; } set { SetParent(value, false); } }
        public void SetParent(Transform p) { SetParent(p, false); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, null)) p = null;
            for (var t = p; t != null; t = t.m_parent)
                if (t == this) throw new InvalidOperationException("A transform cannot be its own ancestor.");
            Vector3 wp = position; Quaternion wr = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = p;
            if (p != null) p.m_children.Add(this);
            if (worldPositionStays) { position = wp; rotation = wr; }
            bool now = gameObject.activeInHierarchy;
            if (!wasActive && now) gameObject.Activated();
            else if (wasActive && !now) gameObject.Deactivated();
        }

        public int childCount { get { return m_children.Count; } }
        public Transform GetChild(int index) { return m_children[index]; }
        public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                var local = Matrix4x4.TRS(m_localPosition, m_localRotation, m_localScale);
                return m_parent == null ? local : m_parent.localToWorldMatrix * local;
            }
        }
        public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.localToWorldMatrix.MultiplyPoint3x4(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.worldToLocalMatrix.MultiplyPoint3x4(value); }
        }
        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }
        public Vector3 InverseTransformPoint(Vector3 p) { return worldToLocalMatrix.MultiplyPoint3x4(p); }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type[] Types;
        public RequireComponent(Type requiredComponent) { Types = new[] { requiredComponent }; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { Types = new[] { requiredComponent, requiredComponent2 }; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { Types = new[] { requiredComponent, requiredComponent2, requiredComponent3 }; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        /// <summary>
        /// The menu path is ignored here; in Unity it places the script in the editor's Add
        /// Component menu.
        /// </summary>
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
