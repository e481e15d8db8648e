// Part of the engine stand-in: UnityEngine.SceneManagement (scenes are builders registered through UnityHost.Host).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Runtime.LoadScene(sceneName);
    }
}
