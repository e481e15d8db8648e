// Part of the engine stand-in: UnityEngine.GameObject (components, activity, tags, Find, SendMessage).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal readonly RectTransform tr;
        internal bool self = true, placeholder, asset, keep;

        public GameObject(string name) : this(name, null, false) { }
        internal GameObject(string name, Transform parent, bool placeholder)
        {
            this.name = name;
            this.placeholder = placeholder;
            asset = parent ? parent.gameObject.asset : Runtime.loadingAsset;
            tr = new RectTransform();
            tr.go = this;
            comps.Add(tr);
            tr.parentT = parent;
            tr.Siblings.Add(tr);
        }

        public GameObject gameObject => this;
        public Transform transform => tr;
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws for a tag that is not
        /// defined.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (tr.parentT == null || tr.parentT.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (self == value) return;
            bool was = activeInHierarchy;
            self = value;
            if (was != activeInHierarchy) Runtime.ActiveChanged(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return tr;
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (placeholder) Placeholders.Fill(c);
            Runtime.Added(c);
            return c;
        }
        internal void Attach(Component c)
        {
            c.go = this;
            comps.Add(c);
            if (!asset) Runtime.Register(c);
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        /// <summary>
        /// On a placeholder object, a missing component is made by Placeholders.Grow, whereas Unity
        /// gives null.
        /// </summary>
        public Component GetComponent(Type type) =>
            comps.FirstOrDefault(type.IsInstanceOfType) ?? (placeholder ? Placeholders.Grow(this, type) : null);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                list.AddRange(comps.OfType<T>());
                foreach (Transform child in tr) list.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            }
            return list.ToArray();
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (var c in comps.OfType<MonoBehaviour>().ToArray()) Runtime.Send(c, methodName, value);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                var parts = name.TrimStart('/').Split('/', 2);
                var root = Runtime.roots.FirstOrDefault(r => r.name == parts[0] && r.gameObject.self);
                var t = parts.Length == 1 ? root : root?.Find(parts[1]);
                return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
            }
            return Runtime.SceneObjects().FirstOrDefault(g => g.name == name);
        }
    }
}
