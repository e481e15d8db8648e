// Part of the Unity engine stand-in: UnityEngine.Advertisements (Unity Ads). Always ready; a video
// "plays" to its end at once; banners show nothing.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode = false) { isInitialized = true; }
        internal static void Reset() { isInitialized = false; Banner.isShowing = false; }

        public static bool IsReady(string placementId = null) => true;

        public static void Show() => Show("video");
        public static void Show(string placementId) => Show(placementId, null);
        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("[ads] rewarded video " + placementId + " played");
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }

        public static class Banner
        {
            public static bool isShowing { get; internal set; }

            public static void Show(string placementId) { isShowing = true; }
            public static void Hide() { isShowing = false; }
        }
    }
}
