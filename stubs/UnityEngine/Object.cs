// Part of the engine stand-in: UnityEngine.Object, the base of every engine object
// (identity, destroyed-is-null, Destroy, Instantiate, DontDestroyOnLoad).
namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        int id = --lastId;
        string objName = "";
        internal bool destroyed;

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => objName;
        internal virtual void SetName(string value) => objName = value;

        internal Object Copy()
        {
            var o = (Object)MemberwiseClone();
            o.id = --lastId;
            o.objName = objName + "(Clone)";
            return o;
        }
        public override int GetHashCode() => id;
        public override bool Equals(object other) => other is Object o && this == o;
        public override string ToString() => this ? name + " (" + GetType().FullName + ")" : "null";

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Runtime.Destroy(obj, t);
        /// <summary>
        /// This stub keeps the root of any object; Unity applies DontDestroyOnLoad only to root
        /// GameObjects or their components and warns otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) =>
            ((target as Component)?.gameObject ?? (GameObject)target).transform.root.gameObject.keep = true;

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false);
    }
}
