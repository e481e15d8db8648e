// Part of the Unity engine stand-in: puts the services (PlayerPrefs, Random, Social, Application, ads)
// back to their start state; Host.Reset calls it.
using UnityEngine.Advertisements;

namespace UnityEngine
{
    internal static class ServicesState
    {
        public static void Reset()
        {
            PlayerPrefs.Unload();
            Random.InitState(0);
            Social.SignOut();
            Application.platform = Application.DefaultPlatform;
            Advertisement.Reset();
        }
    }
}
