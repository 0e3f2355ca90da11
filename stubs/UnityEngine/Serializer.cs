// Plain stand-in for the Unity engine (not Unity's code): which fields Unity serializes, how a
// clone copies them with references inside the clone remapped, and the blank placeholders that the
// host puts in a prefab's serialized references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
    internal static class Serializer
    {
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] result;
            if (cache.TryGetValue(type, out result)) return result;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (!Serializable(f.FieldType)) continue;
                    list.Add(f);
                }
            }
            result = list.ToArray();
            cache[type] = result;
            return result;
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericType) return false;
            // Any struct passes here, while Unity serializes a custom struct only when it is
            // marked Serializable.
            return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static bool SerializableClass(Type t)
        {
            return t.IsClass && t != typeof(string) && !t.IsArray && !typeof(Object).IsAssignableFrom(t) && !t.IsGenericType;
        }

        internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Fields(src.GetType()))
                f.SetValue(dst, CopyValue(f.FieldType, f.GetValue(src), map, 0));
        }

        static object CopyValue(Type type, object value, Dictionary<object, object> map, int depth)
        {
            if (value == null)
            {
                if (depth < 7 && SerializableClass(type) && type.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(type);
                if (type == typeof(string)) return "";
                if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
                return null;
            }
            if (value is Object)
            {
                object mapped;
                return map.TryGetValue(value, out mapped) ? mapped : value;
            }
            if (value is string || type.IsValueType) return value;
            if (value is Array arr)
            {
                Type et = type.GetElementType();
                Array copy = Array.CreateInstance(et, arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(et, arr.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (value is IList list)
            {
                Type et = type.GetGenericArguments()[0];
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object o in list) copy.Add(CopyValue(et, o, map, depth + 1));
                return copy;
            }
            // Plain objects nested seven or more levels deep become null in this stub, while
            // Unity's serialization depth limit is ten levels.
            if (depth >= 7) return null;
            object result = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(value.GetType()) : FormatterServices.GetUninitializedObject(value.GetType());
            foreach (FieldInfo f in Fields(value.GetType()))
                f.SetValue(result, CopyValue(f.FieldType, f.GetValue(value), map, depth + 1));
            return result;
        }

        /// <summary>Fills the empty serialized references of a component with blank placeholders.</summary>
        internal static void Fill(Component c, int depth, List<Type> path)
        {
            path.Add(c.GetType());
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                if (f.IsDefined(typeof(HideInInspector), true)) continue; // set by the code, not in the scene
                object value = f.GetValue(c);
                if (value != null && !(value is Object o && !o)) { if (SerializableClass(f.FieldType) && !(value is Object)) FillPlain(value, c, depth, path); continue; }
                object filled = Placeholder(f.FieldType, f.Name, c.transform, depth, path);
                if (filled != null) f.SetValue(c, filled);
            }
            path.RemoveAt(path.Count - 1);
        }

        static void FillPlain(object value, Component owner, int depth, List<Type> path)
        {
            if (depth > 4) return;
            foreach (FieldInfo f in Fields(value.GetType()))
            {
                object v = f.GetValue(value);
                if (v != null) continue;
                object filled = Placeholder(f.FieldType, f.Name, owner.transform, depth + 1, path);
                if (filled != null) f.SetValue(value, filled);
            }
        }

        static object Placeholder(Type type, string name, Transform parent, int depth, List<Type> path)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract || depth > 3 || path.Contains(type)) return null;
                GameObject go = new GameObject(name);
                go.transform.SetParent(parent, false);
                if (type == typeof(GameObject)) return go;
                if (type == typeof(Transform)) return go.transform;
                Component c = go.AddComponent(type);
                Fill(c, depth + 1, path);
                return c;
            }
            if (typeof(Object).IsAssignableFrom(type))
                return type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null ? null : Activator.CreateInstance(type);
            if (SerializableClass(type) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                object v = Activator.CreateInstance(type);
                return v;
            }
            return null;
        }
    }
}
