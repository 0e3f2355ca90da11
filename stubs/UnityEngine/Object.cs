// Plain stand-in for the Unity engine (not Unity's code): objects, components and their life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId = 1;
        internal int instanceId = nextId++;
        internal bool destroyed;
        string objName = "";

        public HideFlags hideFlags;

        public virtual string name
        {
            get { return objName; }
            set { objName = value; }
        }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
        public override int GetHashCode() { return instanceId; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (t > 0f) Engine.Later(t, () => Destroy(obj, 0f));
            else Engine.pendingDestroy.Add(obj);
        }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // In this stub the root of whatever hierarchy the target sits in is kept. Unity
            // honours DontDestroyOnLoad only for root GameObjects or components on them, and warns
            // otherwise.
            if (go != null) go.transform.root.gameObject.persistent = true;
        }

        public static Object Instantiate(Object original)
        {
            return Engine.Clone(original, null);
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Engine.Clone(original, null);
            Transform t = (o as GameObject)?.transform ?? (o as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return o;
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, parent); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
        }
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> list = new List<Object>();
            foreach (GameObject go in Engine.Live())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) list.Add(c);
            }
            return list.ToArray();
        }
    }

    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSave = 52, HideAndDontSave = 61 }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool isAsset;
        internal bool persistent;
        public int layer;
        string tagValue = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            isAsset = Engine.buildingAsset;
            Engine.Register(this);
            AddComponent(typeof(Transform));
            if (types != null) foreach (Type t in types) AddComponent(t);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// A tag that is not defined is accepted in this stub. Unity throws when code sets a tag
        /// that is missing from the project's tag list.
        /// </summary>
        public string tag { get { return tagValue; } set { tagValue = value; } }

        // Unity 4's shortcuts; a component that the missing art would have held is added blank.
        public Renderer renderer { get { return GetComponent<Renderer>() ?? AddComponent<MeshRenderer>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>() ?? AddComponent<ParticleSystem>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfValue) return false;
                Transform p = transform.parent;
                return p == null ? !isAsset : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            bool now = activeInHierarchy;
            if (!was && now) Engine.Activate(this);
            else if (was && !now) Engine.Deactivate(this);
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in r.types) if (GetComponent(t) == null) AddComponent(t);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (activeInHierarchy) Engine.Wake(c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (!c.destroyed && c is T t) return t;
            return default(T);
        }
        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return transform.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return transform.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return transform.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return transform.GetComponentInParent<T>(); }

        /// <summary>
        /// The options argument is ignored, so nothing is reported when no component has
        /// methodName. Unity, given RequireReceiver, logs an error that the message has no
        /// receiver.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour) Engine.Call(c, methodName, value);
        }

    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public Renderer renderer { get { return go.renderer; } }
        public Collider collider { get { return go.collider; } }

        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(transform, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            list.AddRange(t.gameObject.GetComponents<T>());
            foreach (Transform c in t) Collect(c, includeInactive, list);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }
        public T[] GetComponentsInParent<T>()
        {
            List<T> list = new List<T>();
            for (Transform t = transform; t != null; t = t.parent) list.AddRange(t.gameObject.GetComponents<T>());
            return list.ToArray();
        }

    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        internal bool awoken;
        internal bool started;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (go != null && go.activeInHierarchy && awoken)
                    Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
            }
        }
        internal void SetEnabledSilently(bool value) { enabledValue = value; }
    }

    public class MonoBehaviour : Behaviour
    {

        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName);
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
        }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal float waitUntil;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
