// Part of the engine stand-in: plain physics (Rigidbody as a moving point, Box/Sphere/Capsule colliders,
// collision and trigger messages).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public class Rigidbody : Component
    {
        internal readonly HashSet<Collider> touching = new HashSet<Collider>();
        bool asleep;
        Vector3 v;
        public Vector3 velocity { get => v; set { v = value; asleep = false; } }
        public float mass { get; set; } = 1f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool detectCollisions { get; set; } = true;
        public void Sleep() { asleep = true; v = Vector3.zero; }
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            float dt = Time.fixedDeltaTime;
            velocity += mode switch
            {
                ForceMode.Force => force * (dt / mass),
                ForceMode.Acceleration => force * dt,
                ForceMode.Impulse => force / mass,
                _ => force,
            };
        }

        /// <summary>
        /// The body moves as a point and stops at the first solid collider's entry with its
        /// velocity zeroed, where Unity moves its collider shapes and resolves contacts; kinematic
        /// bodies are skipped, so they get no trigger messages, unlike Unity.
        /// </summary>
        internal void Step(float dt)
        {
            if (isKinematic || asleep) return;
            if (useGravity) velocity += Physics.gravity * dt;
            var from = transform.position;
            var to = from + velocity * dt;
            var now = new HashSet<Collider>();
            if (detectCollisions)
                foreach (var (c, t) in Physics.Hits(from, to).Where(h => !h.c.transform.IsChildOf(transform)))
                {
                    now.Add(c);
                    if (!c.isTrigger) { to = Vector3.Lerp(from, to, t); break; }
                }
            transform.position = to;
            if (!detectCollisions) return;
            foreach (var c in Physics.Live.Where(c => c.isTrigger && c.Contains(to) && !c.transform.IsChildOf(transform))) now.Add(c);
            var entered = now.Where(c => !touching.Contains(c)).ToList();
            touching.Clear();
            touching.UnionWith(now);
            if (now.Any(c => !c.isTrigger)) velocity = Vector3.zero;
            var own = GetComponent<Collider>();
            // Only enter messages are sent, and a body without its own Collider still collides and
            // triggers here; in Unity such a Rigidbody touches nothing, and Stay and Exit messages
            // follow.
            foreach (var c in entered)
            {
                if (c.isTrigger)
                {
                    gameObject.SendMessage("OnTriggerEnter", c);
                    if (own) c.gameObject.SendMessage("OnTriggerEnter", own);
                    continue;
                }
                gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = c.gameObject });
                c.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = gameObject });
            }
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // Signed distance from a point in the collider's local space (negative inside).
        internal virtual float Sdf(Vector3 p) => float.MaxValue;
        internal bool Contains(Vector3 world) => Sdf(transform.InverseTransformPoint(world)) <= 0f;

        // Fraction 0..1 of the world segment a->b where it enters the collider, or -1 (sphere tracing in local space).
        internal float Enter(Vector3 worldA, Vector3 worldB)
        {
            Vector3 a = transform.InverseTransformPoint(worldA), d = transform.InverseTransformPoint(worldB) - a;
            float len = d.magnitude, s = Sdf(a);
            if (len < 1e-7f) return -1f;
            if (s <= 1e-4f) return s > -1e-4f && Sdf(a + d * (1e-4f / len)) < s ? 0f : -1f;
            float t = 0f;
            for (int i = 0; i < 200 && t <= 1f; i++, t += s / len)
                if ((s = Sdf(a + d * t)) <= 1e-5f) return t;
            return -1f;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override float Sdf(Vector3 p)
        {
            float x = Mathf.Abs(p.x - center.x) - size.x / 2, y = Mathf.Abs(p.y - center.y) - size.y / 2, z = Mathf.Abs(p.z - center.z) - size.z / 2;
            return new Vector3(Mathf.Max(x, 0f), Mathf.Max(y, 0f), Mathf.Max(z, 0f)).magnitude + Mathf.Min(Mathf.Max(x, Mathf.Max(y, z)), 0f);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override float Sdf(Vector3 p) => (p - center).magnitude - radius;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
        internal override float Sdf(Vector3 p)
        {
            var axis = Vector3.zero;
            axis[direction] = Mathf.Max(0f, height / 2 - radius);
            Vector3 a = center - axis, ab = axis * 2;
            float t = ab.sqrMagnitude < 1e-12f ? 0f : Mathf.Clamp01(Vector3.Dot(p - a, ab) / ab.sqrMagnitude);
            return (p - (a + ab * t)).magnitude - radius;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        internal static IEnumerable<Collider> Live => Runtime.colliders.Where(c => c.enabled && c.gameObject.activeInHierarchy);

        internal static void Step(float dt)
        {
            foreach (var b in Runtime.bodies.ToArray())
                if (b && b.gameObject.activeInHierarchy) b.Step(dt);
        }

        // Colliders the world segment from->to enters, nearest first, with the entry fraction.
        internal static List<(Collider c, float t)> Hits(Vector3 from, Vector3 to) =>
            Live.Select(c => (c, t: c.Enter(from, to))).Where(h => h.t >= 0f).OrderBy(h => h.t).ToList();
    }
}
