// Part of the engine stand-in: UnityEngine.Resources and TextAsset (files under Host.ResourcesPath:
// .json/.txt as TextAsset, .prefab JSON as prefab assets), and the blank placeholders that stand for
// missing art and scene content.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance)
        {
            var key = systemTypeInstance.FullName + ":" + path;
            if (!cache.TryGetValue(key, out var asset) || !asset) cache[key] = asset = Read(path, systemTypeInstance);
            return asset;
        }

        static Object Read(string path, Type type)
        {
            var file = Path.Combine(UnityHost.Host.ResourcesPath, path);
            var name = path.Split('/').Last();
            bool wantsObject = type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type);
            if (wantsObject && File.Exists(file + ".prefab")) return Pick(Prefabs.Load(file + ".prefab"), type);
            if (type.IsAssignableFrom(typeof(TextAsset)))
                foreach (var ext in new[] { ".json", ".txt", ".bytes" })
                    if (File.Exists(file + ext)) return new TextAsset(File.ReadAllText(file + ext)) { name = name };
            // With no prefab file, this stub builds an empty GameObject and picks from it, where
            // Unity's Resources.Load returns null for a path it can't find.
            if (wantsObject)
            {
                Runtime.loadingAsset = true;
                var g = new GameObject(name, null, true);
                Runtime.loadingAsset = false;
                return Pick(g, type);
            }
            if (type == typeof(TextAsset)) return null;
            // Any other type with no file gets a blank instance named after the last path segment,
            // where Unity would return null.
            var blank = (Object)Activator.CreateInstance(type, true);
            blank.name = name;
            return blank;
        }

        static Object Pick(GameObject g, Type type) => typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : g;
    }

    // Prefab files: JSON { name, tag, active, placeholder, position, euler, scale, components: [ { type, fields } ], children }.
    internal static class Prefabs
    {
        internal static GameObject Load(string file)
        {
            var late = new List<(Component c, JsonElement fields)>();
            var marked = new List<GameObject>();
            GameObject root;
            Runtime.loadingAsset = true;
            try
            {
                using var doc = JsonDocument.Parse(File.ReadAllText(file));
                root = Build(doc.RootElement, null, late, marked);
                foreach (var (c, fields) in late)
                    foreach (var p in fields.EnumerateObject())
                        Set(c, p.Name, p.Value, root);
            }
            finally { Runtime.loadingAsset = false; }
            foreach (var g in marked)
            {
                g.placeholder = true;
                foreach (var c in g.comps.ToArray()) Placeholders.Fill(c);
            }
            return root;
        }

        static GameObject Build(JsonElement e, Transform parent, List<(Component, JsonElement)> late, List<GameObject> marked)
        {
            var g = new GameObject(e.TryGetProperty("name", out var n) ? n.GetString() : "GameObject", parent, false);
            if (e.TryGetProperty("tag", out var tag)) g.tag = tag.GetString();
            if (e.TryGetProperty("active", out var active)) g.self = active.GetBoolean();
            if (e.TryGetProperty("placeholder", out var ph) && ph.GetBoolean()) marked.Add(g);
            if (e.TryGetProperty("position", out var pos)) g.tr.localPosition = (Vector3)Convert(pos, typeof(Vector3), g);
            if (e.TryGetProperty("euler", out var euler)) g.tr.localEulerAngles = (Vector3)Convert(euler, typeof(Vector3), g);
            if (e.TryGetProperty("scale", out var scale)) g.tr.localScale = (Vector3)Convert(scale, typeof(Vector3), g);
            if (e.TryGetProperty("components", out var comps))
                foreach (var c in comps.EnumerateArray())
                {
                    var type = FindType(c.GetProperty("type").GetString());
                    var comp = g.AddComponent(type);
                    if (c.TryGetProperty("fields", out var fields)) late.Add((comp, fields));
                }
            if (e.TryGetProperty("children", out var children))
                foreach (var child in children.EnumerateArray()) Build(child, g.tr, late, marked);
            return g;
        }

        static Type FindType(string name)
        {
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (var full in new[] { name, "UnityEngine." + name, "UnityEngine.UI." + name })
                    if (a.GetType(full) is Type t) return t;
            throw new ArgumentException("Prefab component type not found: " + name);
        }

        static void Set(Component c, string member, JsonElement value, GameObject root)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (var t = c.GetType(); t != null; t = t.BaseType)
            {
                if (t.GetField(member, all | BindingFlags.DeclaredOnly) is FieldInfo f) { f.SetValue(c, Convert(value, f.FieldType, root)); return; }
                if (t.GetProperty(member, all | BindingFlags.DeclaredOnly) is PropertyInfo p) { p.SetValue(c, Convert(value, p.PropertyType, root)); return; }
            }
            throw new ArgumentException("Prefab field not found: " + c.GetType().Name + "." + member);
        }

        static object Convert(JsonElement v, Type t, GameObject root)
        {
            if (v.ValueKind == JsonValueKind.Object)
            {
                var path = v.GetProperty("ref").GetString();
                var g = path == "" ? root : root.tr.Find(path, false).gameObject;
                return t == typeof(GameObject) ? g : (object)g.GetComponent(t);
            }
            if (v.ValueKind == JsonValueKind.Array)
            {
                var f = v.EnumerateArray().Select(x => x.ValueKind == JsonValueKind.Number ? x.GetSingle() : 0f).ToArray();
                if (t == typeof(Vector3)) return new Vector3(f[0], f[1], f[2]);
                if (t == typeof(Vector2)) return new Vector2(f[0], f[1]);
                if (t == typeof(Quaternion)) return Quaternion.Euler(f[0], f[1], f[2]);
                if (t == typeof(Color)) return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1f);
                var elem = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = v.EnumerateArray().Select(x => Convert(x, elem, root)).ToArray();
                var list = t.IsArray ? Array.CreateInstance(elem, items.Length) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < items.Length; i++)
                    if (list is Array a) a.SetValue(items[i], i); else list.Add(items[i]);
                return list;
            }
            if (t.IsEnum) return Enum.Parse(t, v.GetString());
            if (t == typeof(string)) return v.GetString();
            if (t == typeof(bool)) return v.GetBoolean();
            return System.Convert.ChangeType(v.GetDouble(), t);
        }
    }

    // Blank placeholders: growth of missing components and filling of engine-typed fields.
    internal static class Placeholders
    {
        static readonly Dictionary<Type, Type> defaults = new Dictionary<Type, Type>
        {
            { typeof(Collider), typeof(BoxCollider) }, { typeof(Renderer), typeof(MeshRenderer) },
            { typeof(UI.Graphic), typeof(UI.Image) }, { typeof(UI.MaskableGraphic), typeof(UI.Image) },
            { typeof(UI.Selectable), typeof(UI.Button) },
        };

        internal static Component Grow(GameObject g, Type type)
        {
            if (defaults.TryGetValue(type, out var concrete)) type = concrete;
            bool none = type.IsAbstract || !typeof(Component).IsAssignableFrom(type)
                || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour);
            return none ? null : g.AddComponent(type);
        }

        static bool Fillable(Type t) => t == typeof(GameObject) || t == typeof(AnimationCurve)
            || (typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(Object).Assembly);

        internal static void Fill(Component c)
        {
            for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Behaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Cloner.Serialized(f)) continue;
                    var ft = f.FieldType;
                    if (Fillable(ft) && f.GetValue(c) == null) f.SetValue(c, Make(ft, f.Name, c));
                    else if (ft.IsArray && Fillable(ft.GetElementType()))
                    {
                        var a = (Array)f.GetValue(c) ?? Array.CreateInstance(ft.GetElementType(), 0);
                        for (int i = 0; i < a.Length; i++)
                            if (a.GetValue(i) == null) a.SetValue(Make(ft.GetElementType(), f.Name + i, c), i);
                        f.SetValue(c, a);
                    }
                }
        }

        static object Make(Type t, string name, Component owner)
        {
            if (t == typeof(AnimationCurve)) return AnimationCurve.Linear(0f, 0f, 1f, 1f);
            var child = owner.transform.Find(name);
            return t == typeof(GameObject) ? child.gameObject : (object)child.GetComponent(t);
        }
    }
}
