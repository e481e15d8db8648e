// Part of the Unity engine stand-in: UnityEngine.Advertisements (Unity Ads). Always ready; a video
// "plays" to its end at once; banners show nothing.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Finished = 2 }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        internal static void Reset() { Banner.isShowing = false; }

        public static bool IsReady(string placementId = null) => true;

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("[ads] rewarded video " + placementId + " played");
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }

        public static class Banner
        {
            public static bool isShowing { get; internal set; }

            public static void Hide() { isShowing = false; }
        }
    }
}
