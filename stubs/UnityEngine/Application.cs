// Part of the Unity engine stand-in: UnityEngine.Application (platform set by the host, OpenURL only
// prints) and RuntimePlatform.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android = 11, LinuxPlayer = 13
    }

    public static class Application
    {
        internal const RuntimePlatform DefaultPlatform = RuntimePlatform.LinuxPlayer;

        public static RuntimePlatform platform { get; internal set; } = DefaultPlatform;

        public static void OpenURL(string url) { Debug.Log("[url] " + url); }
    }
}
