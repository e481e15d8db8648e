// Part of the engine stand-in: UnityEngine.Screen, sized by UnityHost.Host.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width => UnityHost.Host.ScreenWidth;
        public static int height => UnityHost.Host.ScreenHeight;
    }
}
