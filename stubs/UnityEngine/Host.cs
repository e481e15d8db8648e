// Part of the engine stand-in: the host API (namespace UnityHost). A program or test drives the engine
// stand-in through it: register scene builders, step frames, feed input, set the platform,
// the folders and the user, make placeholders and read the log.
// A frame (Step) runs: pending Start -> fixed steps (FixedUpdate, physics) -> Update -> coroutines and
// due Invokes -> LateUpdate -> WaitForEndOfFrame -> deferred Destroy -> requested scene loads -> input
// edges cleared. Time.deltaTime = FrameTime * Time.timeScale.
using System;
using System.IO;
using UnityEngine;

namespace UnityHost
{
    public static class Host
    {
        public static event Action<string> Logged;
        public static float FrameTime = 1f / 30f;
        public static RuntimePlatform Platform { get => Application.platform; set => Application.platform = value; }
        public static string DataPath { get; set; } = Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? "./save";
        public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string UserName { get; set; } = Environment.GetEnvironmentVariable("GAME_USER") ?? "Player";
        public static int ScreenWidth { get; set; } = 1280;
        public static int ScreenHeight { get; set; } = 720;
        public static string ActiveScene => Runtime.activeScene;

        // build creates the scene's roots; Awake/OnEnable of everything it adds run when it returns.
        public static void RegisterScene(string name, Action build) => Runtime.scenes[name] = build;

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Runtime.Frame(FrameTime);
        }
        public static void Run(float seconds) => Step((int)Math.Ceiling(seconds / FrameTime - 1e-4));

        public static void Reset()
        {
            Runtime.Reset();
            Time.Reset();
            Input.Reset();
            ServicesState.Reset();
        }

        public static void SetMouseButton(int button, bool down) => Input.SetMouseButton(button, down);
        public static void SetTouch(TouchPhase phase, Vector2 position = default) => Input.SetTouch(phase, position);
        public static void PressKey(KeyCode key) => Input.PressKey(key);
        public static void SetAxis(string name, float value) => Input.SetAxis(name, value);
        public static void Seed(int seed) => UnityEngine.Random.InitState(seed);

        public static GameObject CreatePlaceholder(string name, Transform parent = null) => new GameObject(name, parent, true);
        public static GameObject Find(string path)
        {
            var parts = path.Split('/', 2);
            var root = Runtime.roots.Find(r => r.name == parts[0]);
            return (parts.Length == 1 ? root : root?.Find(parts[1], false))?.gameObject;
        }

        internal static void Print(string line)
        {
            Console.WriteLine(line);
            Logged?.Invoke(line);
        }
    }
}
