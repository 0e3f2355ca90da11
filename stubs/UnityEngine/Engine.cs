// Plain stand-in for the Unity engine (not Unity's code): the frame loop, messages, invokes,
// coroutines, cloning and scene loading that Unity keeps inside the engine. The frame's physics
// step (bodies, triggers, collisions) is in Physics.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static bool buildingAsset;
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string sceneToLoad;
        internal static string loadedScene = "";
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();

        internal static AsyncOperation LoadAsync(string name)
        {
            AsyncOperation op = new AsyncOperation { scene = name, framesLeft = EngineHost.LoadFrames };
            loads.Add(op);
            return op;
        }

        class Invocation
        {
            public MonoBehaviour owner; public string method; public Action action;
            public float due;
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static IEnumerable<GameObject> Live()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && !go.isAsset && !go.transform.root.gameObject.isAsset) yield return go;
        }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
            {
                foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (c.Name == name && c.GetParameters().Length <= 1) { m = c; if (c.GetParameters().Length == 0) break; }
            }
            methods[key] = m;
            return m;
        }

        internal static object Call(Component target, string name, object arg)
        {
            if (target == null || target.destroyed) return null;
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return null;
            try
            {
                object r = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e, name);
                return r;
            }
            catch (TargetInvocationException ex)
            {
                Report(ex.InnerException);
            }
            return null;
        }

        internal static void Report(Exception ex)
        {
            EngineHost.Errors.Add(ex);
            Debug.LogException(ex);
        }

        // ---- activation ----
        internal static void Wake(Component c)
        {
            Behaviour b = c as Behaviour;
            if (!(c is MonoBehaviour) || b.destroyed) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null);
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) if (go.activeInHierarchy) Wake(c);
            foreach (Transform t in go.transform) Activate(t.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null) continue;
                StopCoroutines(b, x => true);
                if (b.awoken && b.enabled) Call(b, "OnDisable", null);
            }
            foreach (Transform t in go.transform)
                if (t.gameObject.activeSelf) Deactivate(t.gameObject);
        }

        // ---- destroy ----
        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                bool active = go.activeInHierarchy;
                foreach (Transform t in go.transform) DestroyNow(t.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c, active);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                if (comp is Transform) { DestroyNow(comp.gameObject); return; }
                DestroyComponent(comp, comp.gameObject.activeInHierarchy);
                comp.gameObject.components.Remove(comp);
                return;
            }
            obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && !b.destroyed)
            {
                if (active && b.awoken && b.enabled) Call(b, "OnDisable", null);
                if (b.awoken) Call(b, "OnDestroy", null);
                CancelInvoke(b, null);
                StopCoroutines(b, x => true);
            }
            c.destroyed = true;
        }

        // ---- invokes and coroutines ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + time });
        }
        internal static void Later(float time, Action action)
        {
            invokes.Add(new Invocation { action = action, due = Time.time + time });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = name };
            if (routine == null) { c.done = true; return c; }
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }
        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner == (object)owner && match(c)) { c.done = true; coroutines.Remove(c); }
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Report(ex); more = false; c.stack.Clear(); }
                if (!more)
                {
                    if (c.stack.Count > 0) c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; coroutines.Remove(c); return; }
                    continue;
                }
                object y = e.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waiting = y;
                if (y is WaitForSeconds w) c.waitUntil = Time.time + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine c)
        {
            if (c.waiting is WaitForSeconds) return Time.time >= c.waitUntil;
            if (c.waiting is Coroutine other) return other.done;
            if (c.waiting is AsyncOperation op) return op.isDone;
            return true;
        }

        // ---- the frame ----
        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (GameObject go in Live())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && !b.destroyed && b.enabled && b.awoken && go.activeInHierarchy) yield return b;
                }
            }
        }

        internal static void Frame()
        {
            Time.Advance();
            Input.BeginFrame();
            RunStarts();
            PhysicsWorld.Step(Time.deltaTime);
            foreach (MonoBehaviour b in Behaviours()) if (b.started && b.enabled) Call(b, "Update", null);
            RunInvokes();
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.owner == null || c.owner.destroyed) { coroutines.Remove(c); continue; }
                if (c.waiting is WaitForEndOfFrame) continue;
                if (Ready(c)) Step(c);
            }
            foreach (MonoBehaviour b in Behaviours()) if (b.started && b.enabled) Call(b, "LateUpdate", null);
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.waiting is WaitForEndOfFrame) Step(c);
            FlushDestroy();
            Input.EndFrame();
            foreach (AsyncOperation op in loads.ToArray())
                if (--op.framesLeft <= 0) { loads.Remove(op); sceneToLoad = op.scene; op.isDone = true; }
            if (sceneToLoad != null) LoadPending();
        }

        internal static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour b in Behaviours())
                    if (!b.started) { b.started = true; any = true; Call(b, "Start", null); }
            }
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.time < i.due) continue;
                invokes.Remove(i);
                if (i.action != null) { try { i.action(); } catch (Exception ex) { Report(ex); } continue; }
                if (i.owner == null || i.owner.destroyed) { invokes.Remove(i); continue; }
                Call(i.owner, i.method, null);
            }
        }

        internal static void FlushDestroy()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
        }

        internal static void LoadPending()
        {
            string name = sceneToLoad;
            sceneToLoad = null;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && !go.isAsset && go.transform.parent == null && !go.persistent) DestroyNow(go);
            invokes.RemoveAll(i => i.owner == null);
            loadedScene = name;
            loads.Clear();
            Action build;
            if (scenes.TryGetValue(name, out build)) build();
            else Debug.LogError("Scene '" + name + "' couldn't be loaded");
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Transform parent)
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return original;
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = CloneTree(src, map);
            copy.name = src.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
            {
                if (pair.Key is Transform || pair.Key is GameObject) continue;
                Serializer.CopyFields(pair.Key, pair.Value, map);
            }
            copy.transform.SetParent(parent, false);
            if (parent == null) { copy.transform.localPosition = src.transform.position; copy.transform.localRotation = src.transform.rotation; }
            bool active = src.activeSelf;
            copy.activeSelfValue = false;
            copy.SetActive(active);
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            bool asset = buildingAsset;
            buildingAsset = false;
            GameObject go = new GameObject(src.name);
            buildingAsset = asset;
            go.activeSelfValue = false;
            go.tag = src.tag;
            go.layer = src.layer;
            go.isAsset = buildingAsset;
            map[src] = go;
            Transform st = src.transform, t = go.transform;
            map[st] = t;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = go;
                go.components.Add(n);
                if (c is Behaviour b) ((Behaviour)n).SetEnabledSilently(b.enabled);
                map[c] = n;
            }
            foreach (Transform child in st)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.SetParent(t, false);
                cc.activeSelfValue = child.gameObject.activeSelf;
            }
            return go;
        }
    }
}
