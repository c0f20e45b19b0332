// Stand-in for the Unity engine: the player loop. Sends the MonoBehaviour messages found by reflection,
// runs invokes, coroutines, deferred destroys and scene loads, and steps time by a fixed 1/30 s a frame.
// The Host program and the tests drive it through the public members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>
        /// Time advances by this fixed step (times timeScale) each frame, whatever the wall clock
        /// does; Unity measures the real length of each frame, so its frame times vary.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        [ThreadStatic] internal static GameObject t_constructingFor;

        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_live = new List<MonoBehaviour>();
        static readonly HashSet<MonoBehaviour> s_inLive = new HashSet<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_startQueue = new List<MonoBehaviour>();
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly SortedDictionary<int, List<KeyValuePair<string, Type>>> s_scenes = new SortedDictionary<int, List<KeyValuePair<string, Type>>>();
        static int s_pendingLevel = -1;
        internal static int s_holdAwake;   // > 0 while a scene's objects are being made
        static bool s_inFrame;
        static long s_tick;

        internal static int s_frameCount;
        internal static float s_time;
        internal static float s_realtime;
        internal static float s_timeScale = 1f;
        internal static int s_loadedLevel;

        /// <summary>Set by Application.Quit(); the host stops its loop when it sees it.</summary>
        public static bool quitRequested;

        /// <summary>True while Frame() runs.</summary>
        public static bool inFrame { get { return s_inFrame; } }

        sealed class InvokeEntry
        {
            public MonoBehaviour target;
            public string name;
            public float due;
            public float repeat;   // < 0: once
            public bool cancelled;
        }

        // ================= control API (Host, tests) =================

        /// <summary>Scene <paramref name="index"/> creates a GameObject <paramref name="objectName"/> with
        /// <paramref name="component"/>; several calls with one name give that object several components.</summary>
        public static void RegisterScene(int index, string objectName, Type component)
        {
            List<KeyValuePair<string, Type>> list;
            if (!s_scenes.TryGetValue(index, out list)) s_scenes[index] = list = new List<KeyValuePair<string, Type>>();
            list.Add(new KeyValuePair<string, Type>(objectName, component));
        }

        static readonly Dictionary<string, List<KeyValuePair<string, Type>>> s_prefabs = new Dictionary<string, List<KeyValuePair<string, Type>>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The unwritten prefab <paramref name="prefabName"/> holds a child <paramref name="objectName"/> (null: the
        /// prefab's own object) with <paramref name="component"/> (null: none): its blank placeholder, and so every
        /// copy of it, carries that child.</summary>
        public static void RegisterPrefab(string prefabName, string objectName, Type component)
        {
            List<KeyValuePair<string, Type>> list;
            if (!s_prefabs.TryGetValue(prefabName, out list)) s_prefabs[prefabName] = list = new List<KeyValuePair<string, Type>>();
            list.Add(new KeyValuePair<string, Type>(objectName, component));
        }

        internal static void FillPrefab(GameObject template)
        {
            string name = System.IO.Path.GetFileNameWithoutExtension(template.name);
            List<KeyValuePair<string, Type>> list = null;
            // An asset bundle answers a name in any case with the asset as it is named.
            foreach (KeyValuePair<string, List<KeyValuePair<string, Type>>> prefab in s_prefabs)
                if (string.Equals(prefab.Key, name, StringComparison.OrdinalIgnoreCase)) { template.name = prefab.Key; list = prefab.Value; }
            if (list == null) return;
            foreach (KeyValuePair<string, Type> entry in list)
            {
                Transform child = entry.Key == null ? template.m_transform : template.m_transform.Find(entry.Key);
                if (entry.Value != null) child.m_gameObject.AddComponent(entry.Value);
            }
        }

        /// <summary>What Application.LoadLevel(index) does: inside a frame the load happens at the end of
        /// that frame; outside a frame (host start, tests) at once.</summary>
        public static void LoadScene(int index)
        {
            if (s_inFrame) s_pendingLevel = index;
            else DoLoadScene(index);
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        /// <summary>Runs one frame: Starts, FixedUpdate, Update, invokes, coroutines, LateUpdate, end of
        /// frame, destroys, a pending scene load; then time advances by 1/30 s (scaled by timeScale).</summary>
        public static void Frame()
        {
            if (s_inFrame) throw new InvalidOperationException("EngineLoop.Frame() called from inside a frame");
            s_inFrame = true;
            try
            {
                s_frameCount++;
                s_tick++;
                RunStarts();

                s_tick++;
                // FixedUpdate runs exactly once a frame here, just before Update; Unity runs it on
                // its own fixed step (0.02 s by default), so a frame there may hold none, one or
                // several.
                CallOnLive(m => m.FixedUpdate);
                ResumeCoroutines(Phase.Fixed);

                s_tick++;
                RunStarts();
                CallOnLive(m => m.Update);

                s_tick++;
                RunInvokes();

                s_tick++;
                ResumeCoroutines(Phase.Normal);

                s_tick++;
                CallOnLive(m => m.LateUpdate);

                s_tick++;
                ResumeCoroutines(Phase.EndOfFrame);

                ProcessDestroys();
                if (s_pendingLevel >= 0)
                {
                    int level = s_pendingLevel;
                    s_pendingLevel = -1;
                    DoLoadScene(level);
                }
                Compact();
                s_time += FrameTime * s_timeScale;
                // Real time moves by the same fixed 1/30 s a frame; Unity's realtimeSinceStartup
                // follows the wall clock instead.
                s_realtime += FrameTime;
            }
            finally
            {
                s_inFrame = false;
            }
        }

        /// <summary>For tests: destroys every object, clears the registered scenes, invokes and coroutines;
        /// time back to 0, loadedLevel 0, timeScale 1.</summary>
        public static void Reset()
        {
            foreach (GameObject g in s_objects.ToArray())
                if (!g.m_destroyed && g.m_transform.m_parent == null) DestroyNow(g);
            s_objects.Clear();
            s_live.Clear();
            s_inLive.Clear();
            s_startQueue.Clear();
            s_invokes.Clear();
            s_coroutines.Clear();
            s_destroyQueue.Clear();
            s_scenes.Clear();
            s_prefabs.Clear();
            s_pendingLevel = -1;
            s_holdAwake = 0;
            s_frameCount = 0;
            s_time = 0f;
            s_realtime = 0f;
            s_timeScale = 1f;
            s_loadedLevel = 0;
            quitRequested = false;
            Resources.ClearCache();
        }

        /// <summary>Sends OnApplicationPause(paused) to every enabled behaviour of the active objects.</summary>
        public static void SendApplicationPause(bool paused)
        {
            foreach (MonoBehaviour mb in s_live.ToArray())
                if (mb.m_live && !mb.m_destroyed) Call(mb, Messages.Of(mb.GetType()).OnApplicationPause, new object[] { paused });
        }

        /// <summary>Sends OnApplicationQuit() to every behaviour of the active objects.</summary>
        public static void SendApplicationQuit()
        {
            foreach (MonoBehaviour mb in s_live.ToArray())
                if (mb.m_live && !mb.m_destroyed) Call(mb, Messages.Of(mb.GetType()).OnApplicationQuit, null);
        }

        // ================= objects =================

        internal static void Register(GameObject go) { s_objects.Add(go); }

        internal static IEnumerable<GameObject> AllObjects()
        {
            foreach (GameObject g in s_objects.ToArray())
                if (!g.m_destroyed && InScene(g)) yield return g;
        }

        // Objects under a prefab template (Resources, asset bundles) are in no scene.
        static bool InScene(GameObject g) { return !g.m_transform.root.m_gameObject.m_asset; }

        internal static List<Object> FindAll(Type type, bool includeInactive)
        {
            List<Object> r = new List<Object>();
            foreach (GameObject g in s_objects.ToArray())
            {
                if (g.m_destroyed || (!includeInactive && !g.activeInHierarchy) || !InScene(g)) continue;
                if (type.IsInstanceOfType(g)) { r.Add(g); continue; }
                foreach (Component c in g.m_components)
                    if (type.IsInstanceOfType(c) && !c.m_destroyed) r.Add(c);
            }
            return r;
        }

        internal static Component CreateComponent(Type type, GameObject go)
        {
            GameObject prev = t_constructingFor;
            t_constructingFor = go;
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e);
                return null;
            }
            catch (Exception e)
            {
                LogException(e);
                return null;
            }
            finally
            {
                t_constructingFor = prev;
            }
            c.m_gameObject = go;
            return c;
        }

        // The unwritten scene holds a few numbered objects of one name ("Slot1", "Desc_02", ...): code that
        // looks them up one by one until one is missing stops after this many.
        const int NumberedPlaceholders = 32;
        static readonly char[] Digits = "0123456789".ToCharArray();
        static readonly Dictionary<string, int> s_numbered = new Dictionary<string, int>();

        /// <summary>The unwritten scene holds <paramref name="count"/> numbered objects named <paramref name="stem"/>N
        /// under one parent (a prefab whose code counts them until one is missing).</summary>
        public static void RegisterNumbered(string stem, int count) { s_numbered[stem] = count; }

        /// <summary>A placeholder for an object of the unwritten scene; null past the numbered ones it holds.</summary>
        internal static Transform FindPlaceholder(string name, Transform parent)
        {
            string stem = name.TrimEnd(Digits);
            if (stem.Length < name.Length)
            {
                int count = 0;
                foreach (GameObject g in s_objects.ToArray())
                    if (!g.m_destroyed && g.m_placeholder && g.m_transform.m_parent == parent && g.name.Length > stem.Length && g.name.TrimEnd(Digits) == stem)
                        count++;
                int most;
                if (count >= (s_numbered.TryGetValue(stem, out most) ? most : NumberedPlaceholders)) return null;
            }
            return CreatePlaceholder(name, parent);
        }

        internal static Transform CreatePlaceholder(string name, Transform parent)
        {
            GameObject go = new GameObject(name);
            go.m_placeholder = true;
            if (parent != null)
            {
                go.layer = parent.m_gameObject.layer;
                go.m_transform.SetParent(parent, false);
            }
            return go.m_transform;
        }

        static readonly Dictionary<string, Type> s_typeByName = new Dictionary<string, Type>();

        internal static Type FindTypeByName(string name)
        {
            Type found;
            lock (s_typeByName)
            {
                if (s_typeByName.TryGetValue(name, out found)) return found;
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try { types = a.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = e.Types; }
                    foreach (Type t in types)
                        if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t)) { found = t; break; }
                    if (found != null) break;
                }
                s_typeByName[name] = found;
            }
            return found;
        }

        // GameObject.Find: an active object of that name (or "a/b" path); a name no object has gives a new
        // placeholder (the unwritten scene object), made along the path; the host's send and input (make
        // false) make none.
        public static GameObject FindGameObject(string name, bool make = true)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name[0] == '/';
            string[] parts = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            bool inactiveMatch = false;
            string last = parts[parts.Length - 1];
            foreach (GameObject g in s_objects.ToArray())
            {
                if (g.m_destroyed || g.name != last || !PathMatches(g, parts, rooted) || !InScene(g)) continue;
                if (g.activeInHierarchy) return g;
                inactiveMatch = true;
            }
            if (inactiveMatch || !make) return null;
            // A registered prefab's object is no scene object: it exists only once the code makes a copy.
            if (parts.Length == 1 && s_prefabs.ContainsKey(last)) return null;
            // Unity's GameObject.Find gives null when no active object matches; here, with make
            // true and no inactive match, each missing part of the path becomes a new placeholder
            // object. For example, "Panel/Slot1" with neither present makes a "UI Root"
            // placeholder, "Panel" under it and "Slot1" under that, and returns "Slot1".
            Transform t = null;
            for (int i = 0; i < parts.Length; i++)
            {
                Transform next = null;
                if (i == 0)
                {
                    foreach (GameObject g in s_objects.ToArray())
                        if (!g.m_destroyed && IsSceneTop(g.m_transform) && g.name == parts[0]) { next = g.m_transform; break; }
                }
                else
                {
                    foreach (Transform c in t.m_children)
                        if (!c.m_destroyed && c.m_gameObject.name == parts[i]) { next = c; break; }
                }
                // A scene object stands under the scene's (unwritten) root, as NGUI widgets stand under
                // their UI root: each found top object gets a placeholder root of its own.
                if (next == null) next = FindPlaceholder(parts[i], t != null ? t : CreatePlaceholder(PlaceholderRoot, null));
                else if (!next.m_gameObject.m_activeSelf) return null;
                if (next == null) return null;
                t = next;
            }
            return t.m_gameObject;
        }

        const string PlaceholderRoot = "UI Root";

        static bool IsSceneTop(Transform t)
        {
            return t.m_parent == null || (t.m_parent.m_parent == null && t.m_parent.m_gameObject.m_placeholder && t.m_parent.m_gameObject.name == PlaceholderRoot);
        }

        static bool PathMatches(GameObject g, string[] parts, bool rooted)
        {
            Transform t = g.m_transform;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (t == null || t.m_gameObject.name != parts[i]) return false;
                if (i > 0) t = t.m_parent;
            }
            return !rooted || t.m_parent == null;
        }

        // ================= life cycle =================

        internal static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (mb.m_destroyed) return;
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                Call(mb, Messages.Of(mb.GetType()).Awake, null);
            }
            if (mb.m_destroyed || !mb.m_gameObject.activeInHierarchy) return;
            if (mb.m_enabled && !mb.m_live) Enable(mb);
        }

        static void Enable(MonoBehaviour mb)
        {
            mb.m_live = true;
            if (s_inLive.Add(mb)) s_live.Add(mb);
            Call(mb, Messages.Of(mb.GetType()).OnEnable, null);
            if (mb.m_live && !mb.m_started && !mb.m_startQueued)
            {
                mb.m_startQueued = true;
                s_startQueue.Add(mb);
            }
        }

        static void Disable(MonoBehaviour mb, bool stopCoroutines)
        {
            mb.m_live = false;
            if (stopCoroutines) StopCoroutines(mb);
            Call(mb, Messages.Of(mb.GetType()).OnDisable, null);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.m_destroyed || !mb.m_awoken || mb.m_gameObject == null || !mb.m_gameObject.activeInHierarchy) return;
            if (mb.m_enabled && !mb.m_live) Enable(mb);
            else if (!mb.m_enabled && mb.m_live) Disable(mb, false);
        }

        internal static void HierarchyActiveChanged(GameObject go, bool nowActive)
        {
            if (nowActive) ActivateTree(go);
            else DeactivateTree(go);
        }

        static void ActivateTree(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) AwakeAndEnable(mb);
            }
            foreach (Transform ch in go.m_transform.m_children.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (ch.m_gameObject.m_activeSelf && !ch.m_destroyed) ActivateTree(ch.m_gameObject);
            }
        }

        static void DeactivateTree(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.m_live && !mb.m_destroyed) Disable(mb, true);
            }
            foreach (Transform ch in go.m_transform.m_children.ToArray())
                if (ch.m_gameObject.m_activeSelf && !ch.m_destroyed) DeactivateTree(ch.m_gameObject);
        }

        static void RunStarts()
        {
            for (int round = 0; round < 100 && s_startQueue.Count > 0; round++)
            {
                MonoBehaviour[] batch = s_startQueue.ToArray();
                s_startQueue.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    mb.m_startQueued = false;
                    if (mb.m_destroyed || mb.m_started || !mb.m_live) continue;
                    mb.m_started = true;
                    object r = Call(mb, Messages.Of(mb.GetType()).Start, null);
                    IEnumerator routine = r as IEnumerator;
                    if (routine != null) StartCoroutine(mb, routine);
                }
            }
        }

        static void CallOnLive(Func<Messages, MethodInfo> pick)
        {
            int count = s_live.Count;   // behaviours enabled during this pass wait for their Start
            for (int i = 0; i < count && i < s_live.Count; i++)
            {
                MonoBehaviour mb = s_live[i];
                if (!mb.m_live || !mb.m_started || mb.m_destroyed) continue;
                MethodInfo m = pick(Messages.Of(mb.GetType()));
                if (m != null) Call(mb, m, null);
            }
        }

        // ================= destroy =================

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            float due = s_time + (delay > 0f ? delay : 0f);
            for (int i = 0; i < s_destroyQueue.Count; i++)
            {
                if (ReferenceEquals(s_destroyQueue[i].Key, obj))
                {
                    if (due < s_destroyQueue[i].Value) s_destroyQueue[i] = new KeyValuePair<Object, float>(obj, due);
                    return;
                }
            }
            s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, due));
        }

        static void ProcessDestroys()
        {
            for (int round = 0; round < 100; round++)
            {
                List<Object> due = new List<Object>();
                for (int i = s_destroyQueue.Count - 1; i >= 0; i--)
                {
                    if (s_destroyQueue[i].Value <= s_time + 1e-6f)
                    {
                        due.Add(s_destroyQueue[i].Key);
                        s_destroyQueue.RemoveAt(i);
                    }
                }
                if (due.Count == 0) return;
                due.Reverse();
                foreach (Object o in due) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            GameObject go = obj as GameObject;
            if (go != null) { DestroyGameObject(go); return; }
            Component c = obj as Component;
            if (c != null)
            {
                if (c is Transform)
                {
                    Debug.LogError("Destroying the transform component is not allowed; destroy its GameObject instead.");
                    return;
                }
                DestroyComponent(c);
                if (c.m_gameObject != null) c.m_gameObject.m_components.Remove(c);
                return;
            }
            obj.m_destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.activeInHierarchy) DeactivateTree(go);
            SendOnDestroy(go);
            MarkDestroyed(go);
            Transform p = go.m_transform.m_parent;
            if (p != null) p.m_children.Remove(go.m_transform);
            go.m_transform.m_parent = null;
        }

        static void SendOnDestroy(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.m_awoken && !mb.m_destroyed)
                {
                    mb.m_awoken = false;
                    Call(mb, Messages.Of(mb.GetType()).OnDestroy, null);
                }
            }
            foreach (Transform ch in go.m_transform.m_children.ToArray())
                if (!ch.m_destroyed) SendOnDestroy(ch.m_gameObject);
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Transform ch in go.m_transform.m_children.ToArray()) MarkDestroyed(ch.m_gameObject);
            foreach (Component c in go.m_components)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) { mb.m_live = false; Forget(mb); }
                c.m_destroyed = true;
            }
            go.m_destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.m_live) Disable(mb, true);
                if (mb.m_awoken && !mb.m_destroyed)
                {
                    mb.m_awoken = false;
                    Call(mb, Messages.Of(mb.GetType()).OnDestroy, null);
                }
                mb.m_live = false;
                Forget(mb);
            }
            c.m_destroyed = true;
        }

        static void Forget(MonoBehaviour mb)
        {
            foreach (InvokeEntry e in s_invokes) if (ReferenceEquals(e.target, mb)) e.cancelled = true;
            StopCoroutines(mb);
        }

        static void Compact()
        {
            s_objects.RemoveAll(g => g.m_destroyed);
            s_live.RemoveAll(mb =>
            {
                if (mb.m_live && !mb.m_destroyed) return false;
                s_inLive.Remove(mb);
                return true;
            });
            s_invokes.RemoveAll(e => e.cancelled);
            s_coroutines.RemoveAll(c => c.m_done);
        }

        // ================= scenes =================

        static void DoLoadScene(int index)
        {
            foreach (GameObject g in s_objects.ToArray())
                if (!g.m_destroyed && g.m_transform.m_parent == null && !g.m_keep) DestroyNow(g);
            s_destroyQueue.RemoveAll(kv => Object.IsNull(kv.Key));
            List<GameObject> kept = new List<GameObject>();
            foreach (GameObject g in s_objects)
                if (!g.m_destroyed) kept.Add(g);
            s_loadedLevel = index;

            // All the scene's objects and components exist before any Awake, as in a loaded scene.
            List<GameObject> made = new List<GameObject>();
            List<KeyValuePair<string, Type>> entries;
            if (s_scenes.TryGetValue(index, out entries))
            {
                Dictionary<string, GameObject> byName = new Dictionary<string, GameObject>();
                s_holdAwake++;
                try
                {
                    foreach (KeyValuePair<string, Type> e in entries)
                    {
                        GameObject go;
                        if (!byName.TryGetValue(e.Key, out go))
                        {
                            go = new GameObject(e.Key);
                            byName[e.Key] = go;
                            made.Add(go);
                        }
                        if (e.Value != null) go.AddComponent(e.Value);
                    }
                }
                finally
                {
                    s_holdAwake--;
                }
            }
            foreach (GameObject go in made)
                if (!go.m_destroyed && go.activeInHierarchy) ActivateTree(go);

            foreach (GameObject g in kept)
            {
                if (g.m_destroyed || !g.activeInHierarchy) continue;
                foreach (Component c in g.m_components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.m_destroyed || !mb.m_live) continue;
                    Messages ms = Messages.Of(mb.GetType());
                    if (ms.OnLevelWasLoaded1 != null) Call(mb, ms.OnLevelWasLoaded1, new object[] { index });
                    else if (ms.OnLevelWasLoaded0 != null) Call(mb, ms.OnLevelWasLoaded0, null);
                }
            }
        }

        // ================= invokes =================

        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeat)
        {
            if (mb.m_destroyed) return;
            s_invokes.Add(new InvokeEntry { target = mb, name = name, due = s_time + Math.Max(0f, time), repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            foreach (InvokeEntry e in s_invokes)
                if (ReferenceEquals(e.target, mb) && (name == null || e.name == name)) e.cancelled = true;
        }

        internal static bool IsInvoking(MonoBehaviour mb, string name)
        {
            foreach (InvokeEntry e in s_invokes)
                if (!e.cancelled && ReferenceEquals(e.target, mb) && (name == null || e.name == name)) return true;
            return false;
        }

        static void RunInvokes()
        {
            List<InvokeEntry> due = new List<InvokeEntry>();
            foreach (InvokeEntry e in s_invokes)
                if (!e.cancelled && e.due <= s_time + 1e-6f) due.Add(e);
            due.Sort((a, b) => a.due.CompareTo(b.due));
            foreach (InvokeEntry e in due)
            {
                if (e.cancelled) continue;
                if (e.target.m_destroyed) { e.cancelled = true; continue; }
                if (e.repeat >= 0f)
                {
                    e.due += e.repeat;
                    if (e.due <= s_time + 1e-6f) e.due = s_time + Math.Max(e.repeat, 1e-4f);
                }
                else e.cancelled = true;
                MethodInfo m = Messages.FindMethod(e.target.GetType(), e.name, 0);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.name + " couldn't be called.");
                    e.cancelled = true;
                    continue;
                }
                Call(e.target, m, null);
            }
        }

        // ================= coroutines =================

        enum Phase { Fixed, Normal, EndOfFrame }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) return null;
            if (mb.m_destroyed || !mb.m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.m_owner = mb;
            co.m_stack.Add(routine);
            s_coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, string methodName)
        {
            MethodInfo m = Messages.FindMethod(mb.GetType(), methodName, 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine(mb, Call(mb, m, null) as IEnumerator);
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in s_coroutines)
                if (ReferenceEquals(c.m_owner, mb)) c.m_done = true;
        }

        static void Step(Coroutine co)
        {
            while (!co.m_done)
            {
                if (co.m_owner.m_destroyed) { co.m_done = true; return; }
                IEnumerator top = co.m_stack[co.m_stack.Count - 1];
                bool more;
                object cur = null;
                try
                {
                    more = top.MoveNext();
                    if (more) cur = top.Current;
                }
                catch (Exception e)
                {
                    LogException(e);
                    co.m_done = true;
                    return;
                }
                if (!more)
                {
                    co.m_stack.RemoveAt(co.m_stack.Count - 1);
                    if (co.m_stack.Count == 0) co.m_done = true;
                    continue;
                }
                IEnumerator nested = cur as IEnumerator;
                if (nested != null) { co.m_stack.Add(nested); continue; }
                co.m_wait = cur;
                co.m_waitFrame = s_frameCount;
                co.m_waitTick = s_tick;
                WaitForSeconds ws = cur as WaitForSeconds;
                if (ws != null) co.m_waitUntil = s_time + ws.m_Seconds;
                return;
            }
        }

        static bool Ready(Coroutine co, Phase phase)
        {
            object w = co.m_wait;
            if (w is WaitForEndOfFrame) return phase == Phase.EndOfFrame && co.m_waitTick < s_tick;
            if (w is WaitForFixedUpdate) return phase == Phase.Fixed && co.m_waitTick < s_tick;
            if (phase != Phase.Normal) return false;
            if (w is WaitForSeconds) return co.m_waitFrame < s_frameCount && s_time + 1e-6f >= co.m_waitUntil;
            Coroutine inner = w as Coroutine;
            if (inner != null) return inner.m_done && co.m_waitTick < s_tick;
            IEngineWait ew = w as IEngineWait;
            if (ew != null) return ew.IsReady && co.m_waitTick < s_tick;
            return co.m_waitFrame < s_frameCount;
        }

        static void ResumeCoroutines(Phase phase)
        {
            Coroutine[] all = s_coroutines.ToArray();
            foreach (Coroutine co in all)
                if (!co.m_done && Ready(co, phase)) Step(co);
        }

        // ================= messages =================

        internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options)
        {
            if (go.m_destroyed) return;
            bool any = false;
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_destroyed) continue;
                MethodInfo m = Messages.FindMessageTarget(mb.GetType(), methodName, hasValue ? value : null);
                if (m == null) continue;
                any = true;
                ParameterInfo[] ps = m.GetParameters();
                object[] args = null;
                if (ps.Length == 1)
                {
                    object arg = value;
                    if (arg == null && ps[0].ParameterType.IsValueType) arg = Activator.CreateInstance(ps[0].ParameterType);
                    args = new object[] { arg };
                }
                Call(mb, m, args);
            }
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            if (m == null) return null;
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                LogException(e);
            }
            return null;
        }

        internal static void LogException(Exception e)
        {
            Debug.LogError(e.ToString());
        }

        sealed class Messages
        {
            public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy;
            public MethodInfo OnLevelWasLoaded0, OnLevelWasLoaded1, OnApplicationPause, OnApplicationQuit;

            static readonly Dictionary<Type, Messages> s_cache = new Dictionary<Type, Messages>();
            static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

            public static Messages Of(Type t)
            {
                Messages m;
                lock (s_cache)
                {
                    if (s_cache.TryGetValue(t, out m)) return m;
                }
                m = new Messages
                {
                    Awake = FindMethod(t, "Awake", 0),
                    OnEnable = FindMethod(t, "OnEnable", 0),
                    Start = FindMethod(t, "Start", 0),
                    Update = FindMethod(t, "Update", 0),
                    LateUpdate = FindMethod(t, "LateUpdate", 0),
                    FixedUpdate = FindMethod(t, "FixedUpdate", 0),
                    OnDisable = FindMethod(t, "OnDisable", 0),
                    OnDestroy = FindMethod(t, "OnDestroy", 0),
                    OnLevelWasLoaded0 = FindMethod(t, "OnLevelWasLoaded", 0),
                    OnLevelWasLoaded1 = FindMethod(t, "OnLevelWasLoaded", 1, typeof(int)),
                    OnApplicationPause = FindMethod(t, "OnApplicationPause", 1, typeof(bool)),
                    OnApplicationQuit = FindMethod(t, "OnApplicationQuit", 0),
                };
                lock (s_cache) s_cache[t] = m;
                return m;
            }

            // An instance method of that name and parameter count declared on the type or a base below
            // MonoBehaviour, private included.
            public static MethodInfo FindMethod(Type type, string name, int paramCount, Type paramType = null)
            {
                string key = type.AssemblyQualifiedName + "|" + name + "|" + paramCount + "|" + paramType;
                MethodInfo found;
                lock (s_methods)
                {
                    if (s_methods.TryGetValue(key, out found)) return found;
                }
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name != name || m.IsGenericMethodDefinition) continue;
                        ParameterInfo[] ps = m.GetParameters();
                        if (ps.Length != paramCount) continue;
                        if (paramType != null && ps[0].ParameterType != paramType) continue;
                        found = m;
                        break;
                    }
                    if (found != null) break;
                }
                lock (s_methods) s_methods[key] = found;
                return found;
            }

            // SendMessage: with a value, a one-parameter method that takes it, else a parameterless one;
            // without a value, a parameterless method, else a one-parameter one (given its default).
            public static MethodInfo FindMessageTarget(Type type, string name, object value)
            {
                MethodInfo one = null, none = null;
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name != name || m.IsGenericMethodDefinition) continue;
                        ParameterInfo[] ps = m.GetParameters();
                        if (ps.Length == 0) { if (none == null) none = m; }
                        else if (ps.Length == 1 && one == null)
                        {
                            Type pt = ps[0].ParameterType;
                            if (value == null ? true : pt.IsInstanceOfType(value)) one = m;
                        }
                    }
                }
                if (value != null) return one ?? none;
                return none ?? one;
            }
        }
    }

    internal interface IEngineWait
    {
        bool IsReady { get; }
    }
}
