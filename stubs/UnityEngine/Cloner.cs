// Part of the engine stand-in: what Object.Instantiate does (deep copy of a GameObject tree with its
// components and serialized field values; references inside the copied tree point to the copies).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Type[] infra = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(object) };

        internal static bool Serialized(FieldInfo f) =>
            (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly;

        // Fields the engine copies: every field of an engine type, the serialized fields of game types.
        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var cached)) return cached;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && !infra.Contains(t); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => (t.Assembly == typeof(Object).Assembly ? !f.IsInitOnly : Serialized(f)) && Copyable(f.FieldType)));
            return fieldCache[type] = list.ToArray();
        }

        /// <summary>
        /// This also accepts nested collections (an array or List whose elements are arrays or
        /// Lists) and any struct, with or without [Serializable]; Unity serializes neither, so
        /// there Instantiate leaves such fields at their defaults.
        /// </summary>
        static bool Copyable(Type t) =>
            t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || (t.IsArray && Copyable(t.GetElementType()))
            || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Copyable(t.GetGenericArguments()[0]))
            || (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !t.FullName.StartsWith("System.") && !typeof(Delegate).IsAssignableFrom(t));

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                // A null field stays null, whereas Unity's serialized copy gives a null array,
                // List or [Serializable] class field a new empty or default instance.
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList list:
                    var copy = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in list) copy.Add(CopyValue(e, map));
                    return copy;
            }
            if (v.GetType().IsValueType) return v;
            var n = Activator.CreateInstance(v.GetType(), true);
            CopyFields(v, n, map);
            return n;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        internal static Object Clone(Object original, Transform parent, bool worldStays)
        {
            var srcGo = (original as Component)?.gameObject ?? original as GameObject;
            if (srcGo == null) return original.Copy();
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Runtime.Deferred(() =>
            {
                var root = CopyTree(srcGo, null, map);
                root.name = srcGo.name + "(Clone)";
                root.tr.position = srcGo.tr.position;
                root.tr.rotation = srcGo.tr.rotation;
                root.tr.SetParent(parent, worldStays);
                foreach (var pair in map)
                    if (pair.Key is Component c) CopyFields(c, pair.Value, map);
                foreach (var c in map.Values.OfType<Component>()) Runtime.Added(c);
            });
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, parent, src.placeholder) { self = src.self, tag = src.tag };
            map[src] = g;
            map[src.tr] = g.tr;
            g.tr.localPosition = src.tr.localPosition;
            g.tr.localRotation = src.tr.localRotation;
            g.tr.localScale = src.tr.localScale;
            foreach (var c in src.comps.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
                g.Attach(n);
                map[c] = n;
            }
            foreach (var child in src.tr.children) CopyTree(child.go, g.tr, map);
            return g;
        }
    }
}
