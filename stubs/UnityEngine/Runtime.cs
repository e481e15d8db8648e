// Part of the engine stand-in: the engine's inner loop (scene registry, lifecycle messages,
// frame order, coroutines, Invoke, deferred Destroy, scene loading). Driven by UnityHost.Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Runtime
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }

        internal static readonly List<Transform> roots = new List<Transform>(), assetRoots = new List<Transform>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Behaviour> pendingStart = new List<Behaviour>();
        static readonly List<(Object obj, float due)> pendingDestroy = new List<(Object, float)>();
        static readonly List<Component> deferred = new List<Component>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int deferDepth;
        static bool inFrame;
        static string requestedScene;
        internal static bool loadingAsset;
        internal static string activeScene = "";

        // ---- objects ----
        // Active scene objects, depth first.
        internal static IEnumerable<GameObject> SceneObjects()
        {
            var stack = new Stack<Transform>(Enumerable.Reverse(roots));
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                if (!t.go.self) continue;
                yield return t.go;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        internal static void Register(Component c)
        {
            if (c is Behaviour b) behaviours.Add(b);
            if (c is Rigidbody r) bodies.Add(r);
            if (c is Collider k) colliders.Add(k);
        }

        // ---- lifecycle ----
        internal static void Deferred(Action build)
        {
            deferDepth++;
            try { build(); }
            finally { deferDepth--; }
            if (deferDepth > 0) return;
            while (deferred.Count > 0)
            {
                var c = deferred[0];
                deferred.RemoveAt(0);
                Wake(c);
            }
        }

        internal static void Added(Component c)
        {
            if (c.go.asset || !c.go.activeInHierarchy) return;
            if (deferDepth > 0) deferred.Add(c);
            else Wake(c);
        }

        static void Wake(Component c)
        {
            if (!(c is Behaviour b) || !b || !b.go.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            Refresh(b);
        }

        internal static void Refresh(Behaviour b)
        {
            bool on = b && b.awoken && b.enabled && b.go.activeInHierarchy;
            if (on == b.live) return;
            b.live = on;
            Send(b, on ? "OnEnable" : "OnDisable");
            if (on && !b.started) pendingStart.Add(b);
        }

        internal static void ActiveChanged(GameObject g)
        {
            if (g.asset) return;
            bool on = g.activeInHierarchy;
            foreach (var c in g.comps.ToArray())
            {
                if (on) Added(c);
                else if (c is Behaviour b)
                {
                    Refresh(b);
                    if (b is MonoBehaviour m) StopCoroutines(r => r.owner == m);
                }
            }
            foreach (var child in g.tr.children.ToArray())
                if (child.go.self) ActiveChanged(child.go);
        }

        // ---- messages ----
        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        internal static void Send(Component c, string name, object arg = null)
        {
            var m = Method(c.GetType(), name);
            if (m == null) return;
            try
            {
                var result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        // ---- coroutines ----
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(Predicate<Coroutine> which)
        {
            foreach (var c in coroutines.Where(x => which(x))) c.done = true;
            coroutines.RemoveAll(which);
        }

        static void Advance(Coroutine c)
        {
            c.wait = null;
            while (!c.done)
            {
                object current;
                try
                {
                    if (!c.stack.Peek().MoveNext())
                    {
                        c.stack.Pop();
                        if (c.stack.Count == 0) c.done = true;
                        continue;
                    }
                    current = c.stack.Peek().Current;
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.done = true;
                    break;
                }
                if (current is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = current;
                c.frame = Time.frameCount;
                c.until = current is WaitForSeconds w ? Time.time + w.seconds : 0f;
                return;
            }
            coroutines.Remove(c);
        }

        static bool Ready(Coroutine c) => c.wait switch
        {
            WaitForSeconds _ => Time.time >= c.until,
            WaitForEndOfFrame _ => false,
            WaitForFixedUpdate _ => false,
            Coroutine other => other.done,
            CustomYieldInstruction y => Time.frameCount > c.frame && !y.keepWaiting,
            _ => Time.frameCount > c.frame,
        };

        static void RunCoroutines(Func<Coroutine, bool> ready)
        {
            foreach (var c in coroutines.ToArray())
                if (!c.done && ready(c)) Advance(c);
        }

        // ---- destroy ----
        internal static void Destroy(Object obj, float t) => pendingDestroy.Add((obj, Time.time + t));

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject g)
            {
                if (g.self && g.activeInHierarchy) { g.self = false; ActiveChanged(g); }
                foreach (var c in g.comps.ToArray()) DestroyNow(c);
                foreach (var child in g.tr.children.ToArray()) DestroyNow(child.go);
                g.tr.Siblings.Remove(g.tr);
                g.tr.destroyed = true;
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is Behaviour b)
                {
                    b.enabled = false;
                    if (b.awoken) Send(b, "OnDestroy");
                    behaviours.Remove(b);
                    if (b is MonoBehaviour m) { StopCoroutines(r => r.owner == m); invokes.RemoveAll(i => i.owner == m); }
                }
                if (c is Rigidbody r) bodies.Remove(r);
                if (c is Collider k) colliders.Remove(k);
                c.go.comps.Remove(c);
            }
            obj.destroyed = true;
        }

        // ---- scenes ----
        internal static void LoadScene(string name)
        {
            // Outside a frame the scene loads at once, and inside one at that frame's end; Unity's
            // SceneManager.LoadScene finishes loading in the next frame.
            if (inFrame) { requestedScene = name; return; }
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
                return;
            }
            foreach (var r in roots.ToArray())
                if (!r.go.keep) DestroyNow(r.go);
            activeScene = name;
            Deferred(build);
        }

        // ---- the frame ----
        internal static void Frame(float frameTime)
        {
            inFrame = true;
            Time.BeginFrame(frameTime);
            for (int i = 0; i < pendingStart.Count; i++)
            {
                var b = pendingStart[i];
                if (b && !b.live) continue;
                pendingStart.RemoveAt(i--);
                if (!b || b.started) continue;
                b.started = true;
                Send(b, "Start");
            }
            while (Time.FixedStep())
            {
                Call("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                RunCoroutines(c => c.wait is WaitForFixedUpdate);
            }
            Time.inFixed = false;
            Call("Update");
            RunCoroutines(Ready);
            foreach (var inv in invokes.ToArray())
            {
                if (inv.due > Time.time || !invokes.Contains(inv)) continue;
                if (inv.repeat > 0f) inv.due += inv.repeat; else invokes.Remove(inv);
                Send(inv.owner, inv.method);
            }
            Call("LateUpdate");
            RunCoroutines(c => c.wait is WaitForEndOfFrame);
            foreach (var d in pendingDestroy.ToArray())
                if (d.due <= Time.time) { pendingDestroy.Remove(d); DestroyNow(d.obj); }
            inFrame = false;
            if (requestedScene != null)
            {
                var name = requestedScene;
                requestedScene = null;
                LoadScene(name);
            }
            Input.EndFrame();
        }

        static void Call(string message)
        {
            foreach (var b in behaviours.ToArray())
                if (b is MonoBehaviour && b.started && b.live && b) Send(b, message);
        }

        internal static void Reset()
        {
            foreach (var r in roots.ToArray()) DestroyNow(r.go);
            foreach (var r in assetRoots.ToArray()) DestroyNow(r.go);
            pendingStart.Clear(); pendingDestroy.Clear(); deferred.Clear();
            coroutines.Clear(); invokes.Clear();
            requestedScene = null;
            activeScene = "";
            Resources.cache.Clear();
        }
    }
}
