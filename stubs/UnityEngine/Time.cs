// Part of the engine stand-in: UnityEngine.Time, advanced by the frame loop (simulated, not wall-clock).
namespace UnityEngine
{
    public static class Time
    {
        static float frameDelta, accumulated;
        internal static bool inFixed;

        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float deltaTime => inFixed ? fixedDeltaTime : frameDelta;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void BeginFrame(float frameTime)
        {
            frameCount++;
            unscaledTime += frameTime;
            frameDelta = frameTime * timeScale;
            time += frameDelta;
            accumulated += frameDelta;
        }

        // One fixed step due (while the accumulated scaled time covers fixedDeltaTime)?
        internal static bool FixedStep()
        {
            // Unlike Unity, which caps a frame's catch-up at Time.maximumDeltaTime, this runs as
            // many fixed steps as the accumulated time covers.
            if (accumulated < fixedDeltaTime - 1e-5f) return false;
            accumulated -= fixedDeltaTime;
            inFixed = true;
            return true;
        }

        internal static void Reset()
        {
            frameDelta = accumulated = time = unscaledTime = 0f;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            inFixed = false;
        }
    }
}
