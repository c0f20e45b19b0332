// Stand-in for the Unity engine: Object.Instantiate. Copies an object, its children and its components;
// fields are copied by reflection and references to objects inside the copied tree point at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Assembly s_engineAssembly = typeof(Object).Assembly;

        internal static Object Clone(Object original) { return Clone(original, Vector3.zero, Quaternion.identity, false); }

        internal static Object Clone(Object original, Vector3 position, Quaternion rotation, bool place)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            if (go != null) return CloneGameObject(go, position, rotation, place);
            Component comp = original as Component;
            if (comp != null)
            {
                GameObject copy = CloneGameObject(comp.m_gameObject, position, rotation, place);
                int index = comp.m_gameObject.m_components.IndexOf(comp);
                return index >= 0 && index < copy.m_components.Count ? copy.m_components[index] : null;
            }
            // Assets (textures, materials, ...): a member-wise copy.
            Object o = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
            Dictionary<object, object> none = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            CopyFields(original, o, original.GetType(), typeof(object), none, true);
            o.m_destroyed = false;
            typeof(Object).GetField("m_id", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, NextId());
            o.name = original.name + "(Clone)";
            return o;
        }

        static int s_cloneIds = int.MaxValue / 2;
        static int NextId() { return System.Threading.Interlocked.Increment(ref s_cloneIds); }

        static GameObject CloneGameObject(GameObject src, Vector3 position, Quaternion rotation, bool place)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = Build(src, null, map);
            root.name = src.name + "(Clone)";
            if (place) { root.m_transform.localPosition = position; root.m_transform.localRotation = rotation; }
            foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
            {
                Component sc = kv.Key as Component;
                if (sc == null || sc is Transform) continue;
                CopyFields(sc, kv.Value, sc.GetType(), typeof(Component), map, IsEngineSide(sc.GetType()));
            }
            // The copy was built inactive: now it takes the source's state, and Awake etc. run.
            if (src.m_activeSelf) root.SetActive(true);
            return root;
        }

        static GameObject Build(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(src.name);
            g.m_activeSelf = parent == null ? false : src.m_activeSelf;
            g.m_placeholder = src.m_placeholder || (parent == null && src.IsPlaceholderTree);
            g.layer = src.layer;
            g.tag = src.tag;
            map[src] = g;
            map[src.m_transform] = g.m_transform;
            if (parent != null) g.m_transform.SetParent(parent, false);
            g.m_transform.localPosition = src.m_transform.localPosition;
            g.m_transform.localRotation = src.m_transform.localRotation;
            g.m_transform.localScale = src.m_transform.localScale;
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                Component copy = EngineLoop.CreateComponent(c.GetType(), g);
                if (copy == null) continue;
                Behaviour sb = c as Behaviour;
                if (sb != null) ((Behaviour)copy).m_enabled = sb.m_enabled;
                g.m_components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform ch in src.m_transform.m_children)
                if (!ch.m_destroyed) Build(ch.m_gameObject, g.m_transform, map);
            return g;
        }

        // The stand-ins' own components (engine, UI toolkit, ...) keep their whole state; the game's scripts
        // copy what Unity would serialize (public or [SerializeField] fields, not [NonSerialized]).
        static bool IsEngineSide(Type t)
        {
            for (; t != null; t = t.BaseType)
                if (t.Assembly != s_engineAssembly && t != typeof(object)) return false;
            return true;
        }

        static void CopyFields(object src, object dst, Type type, Type stopAt, Dictionary<object, object> map, bool allFields)
        {
            for (Type t = type; t != null && t != stopAt && t != typeof(Component) && t != typeof(Behaviour)
                 && t != typeof(MonoBehaviour) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engineType = t.Assembly == s_engineAssembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!(allFields || engineType))
                    {
                        if (f.IsInitOnly || f.IsNotSerialized) continue;
                        if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                        if (!Serializable(f.FieldType)) continue;
                    }
                    f.SetValue(dst, CloneValue(f.GetValue(src), map, 0));
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(IDictionary).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object CloneValue(object v, Dictionary<object, object> map, int depth)
        {
            // Null stays null here; Unity's serializer gives a null field of a plain serializable
            // class type a fresh default instance instead.
            if (v == null) return null;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || t.IsValueType || v is string) return v;
            Object uo = v as Object;
            if (uo != null)
            {
                object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : v;
            }
            if (depth > 8) return v;
            Array arr = v as Array;
            if (arr != null && arr.Rank == 1)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CloneValue(arr.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) list.Add(CloneValue(e, map, depth + 1));
                return list;
            }
            // A dictionary or non-serializable object nested in a copied value is shared with the
            // source here; Unity's serializer does not carry it, so the copy keeps its own initial
            // value.
            if (!t.IsSerializable || v is IDictionary || v is Delegate) return v;   // held as it is (the stand-ins' own state)
            object obj;
            try { obj = Activator.CreateInstance(t, true); }
            catch (Exception) { obj = RuntimeHelpers.GetUninitializedObject(t); }
            // Every field not marked [NonSerialized] is copied, private ones included; Unity
            // copies only public or [SerializeField] fields of a nested serializable class.
            for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        f.SetValue(obj, CloneValue(f.GetValue(v), map, depth + 1));
            return obj;
        }
    }
}
