// Part of the Unity engine stand-in: UnityEngine.Handheld; the device only reports what it would do.
namespace UnityEngine
{
    public static class Handheld
    {
        public static void Vibrate() { Debug.Log("[device] vibrate"); }
    }
}
