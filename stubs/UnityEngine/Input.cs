// Part of the engine stand-in: UnityEngine.Input (keys, mouse, a single touch, axes) fed by UnityHost.Host;
// edge flags (...Down/...Up, Began/Ended) last one frame; a pressed key is held for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        RightShift = 303, LeftShift, RightControl, LeftControl, Mouse0 = 323, Mouse1, Mouse2,
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        static readonly bool[] buttons = new bool[3], downs = new bool[3], ups = new bool[3];
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly List<Touch> touchList = new List<Touch>();

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetKeyUp(KeyCode key) => released.Contains(key);
        public static bool GetMouseButton(int button) => buttons[button];
        public static bool GetMouseButtonDown(int button) => downs[button];
        public static bool GetMouseButtonUp(int button) => ups[button];
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static int touchCount => touchList.Count;
        public static Touch GetTouch(int index) => touchList[index];
        public static Touch[] touches => touchList.ToArray();

        internal static void PressKey(KeyCode key) => keys.Add(key);
        internal static void SetAxis(string name, float value) => axes[name] = value;
        internal static void SetMouseButton(int button, bool down)
        {
            if (buttons[button] == down) return;
            buttons[button] = down;
            (down ? downs : ups)[button] = true;
        }
        internal static void SetTouch(TouchPhase phase, Vector2 position)
        {
            var old = touchList.Count > 0 ? touchList[0].position : position;
            touchList.Clear();
            touchList.Add(new Touch { phase = phase, position = position, deltaPosition = position - old });
        }
        internal static void ClearTouches() => touchList.Clear();

        internal static void EndFrame()
        {
            released.Clear();
            released.UnionWith(keys);
            keys.Clear();
            downs[0] = downs[1] = downs[2] = ups[0] = ups[1] = ups[2] = false;
            if (touchList.Count == 0) return;
            var t = touchList[0];
            if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) touchList.Clear();
            else if (t.phase == TouchPhase.Began) touchList[0] = new Touch { phase = TouchPhase.Stationary, position = t.position };
        }

        internal static void Reset()
        {
            EndFrame();
            released.Clear();
            buttons[0] = buttons[1] = buttons[2] = false;
            axes.Clear();
            touchList.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
