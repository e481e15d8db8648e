// Part of the Unity engine stand-in: UnityEngine.Application (platform set by the host, no network,
// OpenURL and Quit only print), RuntimePlatform and NetworkReachability.
using System;
using UnityHost;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
        Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        internal const RuntimePlatform DefaultPlatform = RuntimePlatform.LinuxPlayer;

        public static RuntimePlatform platform { get; internal set; } = DefaultPlatform;
        public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
        public static bool isPlaying => true;
        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability => NetworkReachability.NotReachable;
        public static string persistentDataPath => Host.DataPath;
        public static string dataPath => AppContext.BaseDirectory;

        public static void OpenURL(string url) { Debug.Log("[url] " + url); }
        public static void Quit() { Debug.Log("[app] quit"); }
    }
}
