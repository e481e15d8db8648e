// Part of the engine stand-in: UnityEngine.Input (keys, mouse, a single touch, axes) fed by UnityHost.Host;
// edge flags (...Down/...Up, Began/Ended) last one frame; a pressed key is held for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly bool[] buttons = new bool[3], downs = new bool[3], ups = new bool[3];
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly List<Touch> touchList = new List<Touch>();

        /// <summary>
        /// This stub always returns zero, while Unity gives the pointer position.
        /// </summary>
        public static Vector3 mousePosition { get; }
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButton(int button) => buttons[button];
        public static bool GetMouseButtonDown(int button) => downs[button];
        public static bool GetMouseButtonUp(int button) => ups[button];
        /// <summary>
        /// An unknown axis gives 0 here, whereas Unity throws an ArgumentException.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
        public static int touchCount => touchList.Count;
        public static Touch GetTouch(int index) => touchList[index];

        internal static void PressKey(KeyCode key) => keys.Add(key);
        internal static void SetAxis(string name, float value) => axes[name] = value;
        internal static void SetMouseButton(int button, bool down)
        {
            if (buttons[button] == down) return;
            buttons[button] = down;
            (down ? downs : ups)[button] = true;
        }
        /// <summary>
        /// Each call replaces the list, so touchCount is at most 1, unlike Unity.
        /// </summary>
        internal static void SetTouch(TouchPhase phase, Vector2 position)
        {
            touchList.Clear();
            touchList.Add(new Touch { phase = phase, position = position });
        }

        internal static void EndFrame()
        {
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
            buttons[0] = buttons[1] = buttons[2] = false;
            axes.Clear();
            touchList.Clear();
        }
    }
}
