// Stand-in for the Unity engine: GameObject (components, active state, Find with scene placeholders,
// SendMessage by reflection).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_placeholder;   // stands for an unwritten scene/prefab object: GetComponent adds what is asked for
        internal bool m_keep;          // DontDestroyOnLoad
        internal bool m_holder;        // made to hold one component (GetComponentInChildren): adds no other
        internal bool m_asset;         // a loaded prefab template: outside every scene
        int m_layer;
        string m_tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            EngineLoop.Register(this);
        }

        // A prefab template (Resources, asset bundles): active itself but in no scene, so nothing of it runs
        // (its copies do); answers GetComponent like a placeholder.
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            m_asset = asset;
            m_placeholder = true;
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            if (components != null)
                foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get { return m_layer; } set { m_layer = value; } }
        public string tag { get { return m_tag; } set { m_tag = value; } }

        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                Transform t = m_transform;
                for (; ; t = t.m_parent)
                {
                    if (!t.m_gameObject.m_activeSelf) return false;
                    if (t.m_parent == null) break;
                }
                return !m_destroyed && !t.m_gameObject.m_asset;   // a prefab template never runs
            }
        }

        // The legacy property: reads as activeInHierarchy, writes as SetActive.
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (m_destroyed || m_activeSelf == value) return;
            bool before = activeInHierarchy;
            m_activeSelf = value;
            bool after = activeInHierarchy;
            if (before != after) EngineLoop.HierarchyActiveChanged(this, after);
        }

        public Collider collider { get { return GetComponent<Collider>(); } }

        internal bool IsPlaceholderTree
        {
            get
            {
                for (Transform t = m_transform; t != null; t = t.m_parent)
                    if (t.m_gameObject.m_placeholder) return true;
                return false;
            }
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (m_destroyed || componentType == null) return null;
            if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract || componentType.IsInterface)
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType);
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(componentType)) return m_transform;
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && GetComponentStrict(req) == null) AddComponent(PlaceholderType(req));
            Component c = EngineLoop.CreateComponent(componentType, this);
            if (c == null) return null;
            m_components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && activeInHierarchy && EngineLoop.s_holdAwake == 0) EngineLoop.AwakeAndEnable(mb);
            return c;
        }

        internal Component GetComponentStrict(Type type)
        {
            foreach (Component c in m_components)
                if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
            return null;
        }

        static Type PlaceholderType(Type type)
        {
            if (type == typeof(Collider)) return typeof(CapsuleCollider);
            if (type == typeof(Renderer)) return typeof(MeshRenderer);
            return type;
        }

        // On a placeholder (or under one) a missing component is added, as the unwritten scene would hold it.
        internal Component GetOrAddPlaceholder(Type type)
        {
            Component c = GetComponentStrict(type);
            if (c != null || m_destroyed || m_holder || !IsPlaceholderTree) return c;
            Type add = PlaceholderType(type);
            if (!typeof(Component).IsAssignableFrom(add) || add.IsAbstract || add.IsInterface || add.ContainsGenericParameters) return null;
            return AddComponent(add);
        }

        public Component GetComponent(Type type) { return GetOrAddPlaceholder(type); }

        public T GetComponent<T>() { return (T)(object)GetOrAddPlaceholder(typeof(T)); }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_components)
                if (c.GetType().Name == type && !c.m_destroyed) return c;
            if (!IsPlaceholderTree) return null;
            Type t = EngineLoop.FindTypeByName(type);
            return t == null ? null : GetOrAddPlaceholder(t);
        }

        public T[] GetComponents<T>()
        {
            List<T> r = new List<T>();
            foreach (Component c in m_components)
                if (c is T && !c.m_destroyed) r.Add((T)(object)c);
            return r.ToArray();
        }

        internal Component FindInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return null;
            Component c = GetComponentStrict(type);
            if (c != null) return c;
            foreach (Transform ch in m_transform.m_children.ToArray())
            {
                c = ch.m_gameObject.FindInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        public Component GetComponentInChildren(Type type)
        {
            Component c = FindInChildren(type, false);
            // One that an inactive child holds is not made up again (Unity answers null); else an unwritten
            // child named after the type holds it (a list's scroll bar hidden on its own must not hide the list).
            Transform child = c == null && activeInHierarchy && IsPlaceholderTree && FindInChildren(type, true) == null ? m_transform.Find(type.Name) : null;
            if (child != null) { c = child.m_gameObject.GetOrAddPlaceholder(type); child.m_gameObject.m_holder = true; }
            return c;
        }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

        internal void CollectInChildren(Type type, bool includeInactive, List<Component> into)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in m_components)
                if (type.IsInstanceOfType(c) && !c.m_destroyed) into.Add(c);
            foreach (Transform ch in m_transform.m_children.ToArray())
                ch.m_gameObject.CollectInChildren(type, includeInactive, into);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<Component> r = new List<Component>();
            CollectInChildren(typeof(T), includeInactive, r);
            T[] a = new T[r.Count];
            for (int i = 0; i < a.Length; i++) a[i] = (T)(object)r[i];
            return a;
        }

        // ---- messages ----
        public void SendMessage(string methodName) { EngineLoop.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { EngineLoop.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { EngineLoop.SendMessage(this, methodName, value, true, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { EngineLoop.SendMessage(this, methodName, null, false, options); }

        // ---- search ----
        public static GameObject Find(string name) { return EngineLoop.FindGameObject(name); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> r = new List<GameObject>();
            foreach (GameObject g in EngineLoop.AllObjects())
                if (g.m_tag == tag && g.activeInHierarchy) r.Add(g);
            return r.ToArray();
        }
    }
}
